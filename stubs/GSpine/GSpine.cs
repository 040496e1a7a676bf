// Stand-in for the GSpine library (Spine animations in Futile): the skeletons are missing, so
// each animation is one slot holding a blank placeholder sprite, and no animation is played.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GSpineManager
{
	private static List<string> _loaded = new List<string>();

	public static void LoadSpine(string name, string skeletonPath, string atlasPath)
	{
		_loaded.Add(name);
	}

	internal static bool IsLoaded(string name)
	{
		return _loaded.Contains(name);
	}
}

public class GSpineSlot
{
	private FSprite _sprite;

	internal GSpineSlot(FSprite sprite)
	{
		_sprite = sprite;
	}

	public FSprite GSprite
	{
		get { return _sprite; }
	}

	public float x
	{
		get { return _sprite.x; }
	}

	public float y
	{
		get { return _sprite.y; }
	}

	/// <summary>
	/// The sprite's rect in the owning animation's space.
	/// </summary>
	public Rect LocalRect
	{
		get { return _sprite.localRect.CloneAndScaleThenOffset(_sprite.scale, _sprite.scale, _sprite.x, _sprite.y); }
	}

	public bool IsVisible
	{
		get { return _sprite.alpha > 0f; }
	}

	/// <summary>
	/// True once the slot's sprite has been drawn.
	/// </summary>
	public bool Loaded
	{
		get { return _sprite._renderLayer != null && _sprite._renderLayer.vertices != null; }
	}
}

public class GSpineSprite : FContainer
{
	public List<GSpineSlot> slots;

	/// <summary>
	/// The animation must have been loaded through GSpineManager.
	/// </summary>
	public GSpineSprite(string name)
	{
		if (!GSpineManager.IsLoaded(name))
		{
			throw new Exception("Spine animation '" + name + "' is not loaded");
		}

		FSprite sprite = new FSprite(name);
		AddChild(sprite);
		slots = new List<GSpineSlot> { new GSpineSlot(sprite) };
	}

	public void SetSkin(string skin)
	{
	}

	public void Play(string animation, bool loop)
	{
	}

	public void SetAnimationTimeScale(float timeScale)
	{
	}
}
