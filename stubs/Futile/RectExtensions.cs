// Stand-in for Futile's Rect extensions.
using UnityEngine;

public static class RectExtensions
{
	public static Rect CloneAndOffset(this Rect r, float offsetX, float offsetY)
	{
		return new Rect(r.x + offsetX, r.y + offsetY, r.width, r.height);
	}

	public static Rect CloneAndScaleThenOffset(this Rect r, float scaleX, float scaleY, float offsetX, float offsetY)
	{
		return new Rect(r.x * scaleX + offsetX, r.y * scaleY + offsetY, r.width * scaleX, r.height * scaleY);
	}

	/// <summary>
	/// True when the two rects overlap.
	/// </summary>
	public static bool CheckIntersect(this Rect r, Rect other)
	{
		return r.x < other.x + other.width && other.x < r.x + r.width
			&& r.y < other.y + other.height && other.y < r.y + r.height;
	}
}
