/*
 * Holds one touch as a plain struct with Unity-style fields: finger id, position, movement delta,
 * time delta, tap count and phase.
 */
using UnityEngine;


/// <see cref="FMultiTouchableInterface" />
/// <see cref="TouchPhase" />
public struct FTouch  {
  public int fingerId;
  public Vector2 position;
  public Vector2 deltaPosition;
  public float deltaTime;
  public int tapCount;
  public TouchPhase phase;
 }
