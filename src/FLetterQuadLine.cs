/*
 * Groups one laid-out line of text: its bounding rectangle, its letter count and its letter quads.
 */
using UnityEngine;

public struct FLetterQuadLine {
  public Rect bounds;
  public int letterCount;
  public FLetterQuad[] quads;
}
