// Stand-in for Futile itself: sets up the stage for the screen, passes touches to the scene
// graph, runs node listeners each frame and draws the stage.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FutileParams
{
	internal List<float[]> resolutionLevels = new List<float[]>();

	public Vector2 origin = new Vector2(0.5f, 0.5f);

	public FutileParams(bool supportsLandscapeLeft, bool supportsLandscapeRight, bool supportsPortrait, bool supportsPortraitUpsideDown)
	{
	}

	public void AddResolutionLevel(float maxLength, float displayScale, float resourceScale, string resourceSuffix)
	{
		resolutionLevels.Add(new float[] { maxLength, displayScale });
	}
}

public class FScreen
{
	public float width;
	public float height;
	public float halfWidth;
	public float halfHeight;

	internal FScreen(float width, float height)
	{
		this.width = width;
		this.height = height;
		halfWidth = width / 2f;
		halfHeight = height / 2f;
	}
}

public class Futile : MonoBehaviour
{
	private static Futile _instance;

	public static FStage stage;
	public static FScreen screen;
	public static FAtlasManager atlasManager;
	public static float displayScale = 1f;
	internal static Vector2 origin;

	public static Futile instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Futile();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Takes the first resolution level whose length fits the screen's longer side (else the
	/// last), so the screen in points is the window in pixels over its display scale.
	/// </summary>
	public void Init(FutileParams fp)
	{
		float length = Math.Max(Screen.width, Screen.height);
		float[] level = fp.resolutionLevels[fp.resolutionLevels.Count - 1];
		foreach (float[] l in fp.resolutionLevels)
		{
			if (l[0] >= length)
			{
				level = l;
				break;
			}
		}

		displayScale = level[1];
		origin = fp.origin;
		screen = new FScreen(Screen.width / displayScale, Screen.height / displayScale);
		stage = new FStage();
		atlasManager = new FAtlasManager();
	}

	internal static Vector2 ScreenToStage(Vector2 p)
	{
		return new Vector2(p.x / displayScale - origin.x * screen.width, p.y / displayScale - origin.y * screen.height);
	}

	internal static Vector2 StageToScreen(Vector2 p)
	{
		return new Vector2((p.x + origin.x * screen.width) * displayScale, (p.y + origin.y * screen.height) * displayScale);
	}

	/// <summary>
	/// The stage's nodes in drawing order.
	/// </summary>
	internal static List<FNode> StageNodes()
	{
		List<FNode> nodes = new List<FNode>();
		AddNodes(stage, nodes);
		return nodes;
	}

	private static void AddNodes(FNode node, List<FNode> nodes)
	{
		nodes.Add(node);
		FContainer c = node as FContainer;
		if (c != null)
		{
			foreach (FNode child in c._childNodes)
			{
				AddNodes(child, nodes);
			}
		}
	}

	private void Update()
	{
		if (stage == null)
		{
			return;
		}

		if (Input.touches.Length > 0)
		{
			HandleTouches();
		}

		RunListeners(true);
	}

	private void LateUpdate()
	{
		if (stage == null)
		{
			return;
		}

		RunListeners(false);

		foreach (FNode node in StageNodes())
		{
			FSprite sprite = node as FSprite;
			if (sprite != null)
			{
				sprite.Draw();
			}
		}
	}

	private void OnDestroy()
	{
		_instance = null;
	}

	/// <summary>
	/// Each touch that begins goes to the topmost button that takes it, which also gets its end;
	/// then every multi-touchable node gets all of the frame's touches.
	/// </summary>
	private void HandleTouches()
	{
		FTouch[] touches = new FTouch[Input.touches.Length];
		for (int i = 0; i < touches.Length; i++)
		{
			Touch t = Input.touches[i];
			touches[i] = new FTouch { fingerId = t.fingerId, position = ScreenToStage(t.position), phase = t.phase };
		}

		Dictionary<int, FSingleTouchableInterface> takers = new Dictionary<int, FSingleTouchableInterface>();
		foreach (FTouch touch in touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				List<FNode> nodes = StageNodes();
				for (int i = nodes.Count - 1; i >= 0; i--)
				{
					FSingleTouchableInterface touchable = nodes[i] as FSingleTouchableInterface;
					if (touchable != null && nodes[i].isOnStage && touchable.HandleSingleTouchBegan(touch))
					{
						takers[touch.fingerId] = touchable;
						break;
					}
				}
			}
			else if (touch.phase == TouchPhase.Ended && takers.ContainsKey(touch.fingerId)
				&& ((FNode)takers[touch.fingerId]).isOnStage)
			{
				takers[touch.fingerId].HandleSingleTouchEnded(touch);
			}
		}

		foreach (FNode node in StageNodes())
		{
			FMultiTouchableInterface multi = node as FMultiTouchableInterface;
			if (node._isMultiTouchable && multi != null && node.isOnStage)
			{
				multi.HandleMultiTouch(touches);
			}
		}
	}

	private void RunListeners(bool update)
	{
		foreach (FNode node in StageNodes())
		{
			List<Action> listeners = update ? node._updateListeners : node._lateUpdateListeners;
			foreach (Action listener in listeners.ToArray())
			{
				if (node.isOnStage)
				{
					listener();
				}
			}
		}
	}
}
