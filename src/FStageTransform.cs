/*
 * Bundles position, rotation and scale into a single value-type transform snapshot.
 */
using UnityEngine;

public struct FStageTransform {
  public Vector3 position;
  public Quaternion rotation;
  public Vector3 localScale;
}
