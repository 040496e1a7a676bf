// Stand-in for the game engine's immediate-mode GUI: controls drawn in OnGUI, answering taps
// and typed text, in screen pixels with y growing downward.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize;
		}
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle textArea = new GUIStyle();
		public GUIStyle button = new GUIStyle();
	}

	public static class GUI
	{
		/// <summary>
		/// A control drawn in the last OnGUI pass: its kind, its text or value, and its rect.
		/// </summary>
		public struct Control
		{
			public string kind;
			public string text;
			public Rect rect;
		}

		private static List<Control> _drawn = new List<Control>();
		private static int _drawnBefore;
		private static int _keyboardControl = -1;

		public static GUISkin skin = new GUISkin();

		public static List<Control> drawn
		{
			get { return _drawn; }
		}

		internal static void BeginFrame()
		{
			_drawnBefore = _drawn.Count;
			_drawn.Clear();
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw("Label", text, position);
		}

		/// <summary>
		/// A tap inside gives the area the keyboard; while it has it, typed text replaces its
		/// content.
		/// </summary>
		public static string TextArea(Rect position, string text, GUIStyle style)
		{
			int id = _drawn.Count;
			if (Tapped(position) != null)
			{
				_keyboardControl = id;
			}

			if (_keyboardControl == id && Input.inputString != null)
			{
				text = Input.inputString;
			}

			Draw("TextArea", text, position);
			return text;
		}

		/// <summary>
		/// A tap sets the value from the tap's position along the slider.
		/// </summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Vector2? tap = Tapped(position);
			if (tap != null)
			{
				value = leftValue + (tap.Value.x - position.x) / position.width * (rightValue - leftValue);
			}

			Draw("HorizontalSlider", value.ToString(), position);
			return value;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			bool tapped = Tapped(position) != null;
			Draw("Button", text, position);
			return tapped;
		}

		private static void Draw(string kind, string text, Rect position)
		{
			_drawn.Add(new Control { kind = kind, text = text, rect = position });
		}

		/// <summary>
		/// Where a tap fell in the rect; only a control that was already drawn when the tap began,
		/// in the frame before, can take it.
		/// </summary>
		private static Vector2? Tapped(Rect position)
		{
			if (_drawn.Count >= _drawnBefore)
			{
				return null;
			}

			foreach (Touch t in Input.touches)
			{
				Vector2 p = new Vector2(t.position.x, Screen.height - t.position.y);
				if (t.phase == TouchPhase.Began && position.Contains(p))
				{
					return p;
				}
			}
			return null;
		}
	}
}
