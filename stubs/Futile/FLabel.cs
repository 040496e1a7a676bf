// Stand-in for Futile's text labels: every glyph of a font has one fixed size.
using System;
using UnityEngine;

public class FLetterQuad
{
}

public class FLabel : FNode
{
	internal const float GlyphWidth = 8f;
	internal const float GlyphHeight = 16f;

	private string _text;

	/// <summary>
	/// The font must have been loaded.
	/// </summary>
	public FLabel(string fontName, string text)
	{
		if (!Futile.atlasManager.HasFont(fontName))
		{
			throw new Exception("Couldn't find font named '" + fontName + "'");
		}
		_text = text;
	}

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

	public Color color { get; set; } = Color.white;

	/// <summary>
	/// The text's rect, centred on the node.
	/// </summary>
	public Rect textRect
	{
		get
		{
			float w = _text.Length * GlyphWidth;
			return new Rect(-w / 2f, -GlyphHeight / 2f, w, GlyphHeight);
		}
	}
}
