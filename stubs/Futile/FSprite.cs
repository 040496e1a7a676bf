// Stand-in for Futile's sprites and atlases: the art is missing, so every element is a blank
// placeholder of one fixed size.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FAtlasElement
{
	public string name;
	internal float width;
	internal float height;
}

public class FFacetRenderLayer
{
	public Vector3[] vertices;
}

public class FAtlasManager
{
	internal const float PlaceholderWidth = 64f;
	internal const float PlaceholderHeight = 32f;

	private List<string> _atlases = new List<string>();
	private List<string> _fonts = new List<string>();
	private Dictionary<string, FAtlasElement> _elements = new Dictionary<string, FAtlasElement>();

	public void LoadAtlas(string atlasPath)
	{
		_atlases.Add(atlasPath);
	}

	/// <summary>
	/// The font's element must be in a loaded atlas.
	/// </summary>
	public void LoadFont(string name, string elementName, string configPath, float offsetX, float offsetY)
	{
		GetElementWithName(elementName);
		_fonts.Add(name);
	}

	internal bool HasFont(string name)
	{
		return _fonts.Contains(name);
	}

	/// <summary>
	/// Any name gives a placeholder element once an atlas is loaded; the same name gives the same
	/// element.
	/// </summary>
	public FAtlasElement GetElementWithName(string elementName)
	{
		if (_atlases.Count == 0)
		{
			throw new Exception("Couldn't find element named '" + elementName + "': no atlas is loaded");
		}

		FAtlasElement element;
		if (!_elements.TryGetValue(elementName, out element))
		{
			element = new FAtlasElement { name = elementName, width = PlaceholderWidth, height = PlaceholderHeight };
			_elements[elementName] = element;
		}
		return element;
	}
}

public class FSprite : FNode
{
	protected FAtlasElement _element;
	protected Rect _localRect;
	protected internal FFacetRenderLayer _renderLayer;

	public FSprite(string elementName)
	{
		element = Futile.atlasManager.GetElementWithName(elementName);
	}

	public FAtlasElement element
	{
		get { return _element; }
		set
		{
			_element = value;
			_localRect = new Rect(-value.width / 2f, -value.height / 2f, value.width, value.height);
		}
	}

	public float width
	{
		get { return _scaleX * _element.width; }
		set { _scaleX = value / _element.width; }
	}

	public float height
	{
		get { return _scaleY * _element.height; }
		set { _scaleY = value / _element.height; }
	}

	/// <summary>
	/// The element's rect, centred on the node, before scale.
	/// </summary>
	public virtual Rect localRect
	{
		get { return _localRect; }
	}

	/// <summary>
	/// Drawing sets the sprite's vertices: its corners on the stage.
	/// </summary>
	internal void Draw()
	{
		Vector2 min = LocalToGlobal(new Vector2(_localRect.x, _localRect.y));
		Vector2 max = LocalToGlobal(new Vector2(_localRect.x + _localRect.width, _localRect.y + _localRect.height));
		if (_renderLayer == null)
		{
			_renderLayer = new FFacetRenderLayer();
		}
		_renderLayer.vertices = new Vector3[] {
			new Vector3(min.x, min.y, 0f), new Vector3(min.x, max.y, 0f),
			new Vector3(max.x, max.y, 0f), new Vector3(max.x, min.y, 0f)
		};
	}
}
