// Stand-in for Futile's FNode, FContainer and FStage: the 2D scene graph.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FNode
{
	protected float _x;
	protected float _y;
	protected float _scaleX = 1f;
	protected float _scaleY = 1f;
	protected float _rotation;
	protected float _alpha = 1f;
	internal FContainer _container;
	internal List<Action> _updateListeners = new List<Action>();
	internal List<Action> _lateUpdateListeners = new List<Action>();
	internal bool _isMultiTouchable;

	public virtual float x
	{
		get { return _x; }
		set { _x = value; }
	}

	public virtual float y
	{
		get { return _y; }
		set { _y = value; }
	}

	public virtual float scale
	{
		get { return _scaleX; }
		set { _scaleX = _scaleY = value; }
	}

	public virtual float rotation
	{
		get { return _rotation; }
		set { _rotation = value; }
	}

	public virtual float alpha
	{
		get { return _alpha; }
		set { _alpha = value; }
	}

	public Vector2 GetPosition()
	{
		return new Vector2(x, y);
	}

	public void SetPosition(Vector2 p)
	{
		x = p.x;
		y = p.y;
	}

	/// <summary>
	/// The listener runs in Futile's update of each frame while this node is on the stage.
	/// </summary>
	public void ListenForUpdate(Action listener)
	{
		_updateListeners.Add(listener);
	}

	/// <summary>
	/// The listener runs in Futile's late update of each frame while this node is on the stage.
	/// </summary>
	public void ListenForLateUpdate(Action listener)
	{
		_lateUpdateListeners.Add(listener);
	}

	/// <summary>
	/// While on the stage, a node that is an FMultiTouchableInterface gets every touch.
	/// </summary>
	public void EnableMultiTouch()
	{
		_isMultiTouchable = true;
	}

	public void MoveToBack()
	{
		if (_container != null)
		{
			_container._childNodes.Remove(this);
			_container._childNodes.Insert(0, this);
		}
	}

	internal bool isOnStage
	{
		get
		{
			FNode n = this;
			while (n._container != null)
			{
				n = n._container;
			}
			return n == Futile.stage;
		}
	}

	/// <summary>
	/// A point in this node's own space, in stage points.
	/// </summary>
	internal Vector2 LocalToGlobal(Vector2 p)
	{
		for (FNode n = this; n != null; n = n._container)
		{
			p = new Vector2(n._x + p.x * n._scaleX, n._y + p.y * n._scaleY);
		}
		return p;
	}

	internal Vector2 GlobalToLocal(Vector2 p)
	{
		Vector2 q = _container != null ? _container.GlobalToLocal(p) : p;
		return new Vector2((q.x - _x) / _scaleX, (q.y - _y) / _scaleY);
	}
}

public class FContainer : FNode
{
	protected internal List<FNode> _childNodes = new List<FNode>();

	/// <summary>
	/// Adds the node on top of the other children; a child already here moves to the top.
	/// </summary>
	public void AddChild(FNode node)
	{
		if (node._container != null)
		{
			node._container.RemoveChild(node);
		}
		_childNodes.Add(node);
		node._container = this;
	}

	public void RemoveChild(FNode node)
	{
		if (node._container == this)
		{
			_childNodes.Remove(node);
			node._container = null;
		}
	}

	public void RemoveAllChildren()
	{
		foreach (FNode node in _childNodes)
		{
			node._container = null;
		}
		_childNodes.Clear();
	}
}

public class FStage : FContainer
{
}
