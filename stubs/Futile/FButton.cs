// Stand-in for Futile's FButton: a sprite that signals touches that begin and end on it.
using UnityEngine;

public class FButton : FContainer, FSingleTouchableInterface
{
	public delegate void ButtonSignalDelegate(FButton button);

	public event ButtonSignalDelegate SignalPress;
	public event ButtonSignalDelegate SignalRelease;

	private FSprite _sprite;
	private string _upElementName;
	private string _downElementName;
	private string _clickSoundName;

	public object data;

	public FButton(string upElementName, string downElementName = null, string overElementName = null, string clickSoundName = null)
	{
		_sprite = new FSprite(upElementName);
		AddChild(_sprite);
		SetElements(upElementName, downElementName, overElementName);
		_clickSoundName = clickSoundName;
	}

	public FSprite sprite
	{
		get { return _sprite; }
	}

	public int touchPriority
	{
		get { return 0; }
	}

	/// <summary>
	/// This stub ignores the over element, unlike Futile, where it shows while the mouse hovers
	/// over the button.
	/// </summary>
	public void SetElements(string upElementName, string downElementName, string overElementName)
	{
		_upElementName = upElementName;
		_downElementName = downElementName ?? upElementName;
		_sprite.element = Futile.atlasManager.GetElementWithName(_upElementName);
	}

	public bool HandleSingleTouchBegan(FTouch touch)
	{
		if (!IsInside(touch))
		{
			return false;
		}

		_sprite.element = Futile.atlasManager.GetElementWithName(_downElementName);
		if (_clickSoundName != null)
		{
			FSoundManager.PlaySound(_clickSoundName);
		}
		if (SignalPress != null)
		{
			SignalPress(this);
		}
		return true;
	}

	/// <summary>
	/// The empty body keeps the down element while a touch drags off the button, unlike Futile,
	/// which switches back to up.
	/// </summary>
	public void HandleSingleTouchMoved(FTouch touch)
	{
	}

	public void HandleSingleTouchEnded(FTouch touch)
	{
		_sprite.element = Futile.atlasManager.GetElementWithName(_upElementName);
		if (IsInside(touch) && SignalRelease != null)
		{
			SignalRelease(this);
		}
	}

	public void HandleSingleTouchCanceled(FTouch touch)
	{
		_sprite.element = Futile.atlasManager.GetElementWithName(_upElementName);
	}

	private bool IsInside(FTouch touch)
	{
		return _sprite.localRect.Contains(_sprite.GlobalToLocal(touch.position));
	}
}
