/*
 * Cycles a sprite through a list of atlas elements, stepping one element on every eighth rendered
 * frame and wrapping to the first; the Spine slot overloads do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

//Does a frame animation if attached to sprite
namespace Valsaza.Lib.JParticle.Animate
{
	public class SpriteFrame : IAnimate
	{
		private int _frameIndex;
		private List<FAtlasElement> _frameElements;
		private bool _status = true;

		public SpriteFrame(List<string> b)
		{
			_frameElements = new List<FAtlasElement>(); 
			foreach (string element in b) {
				_frameElements.Add(Futile.atlasManager.GetElementWithName(element));
			}
		}

		public SpriteFrame(List<FAtlasElement> b)
		{
			_frameElements = b;
		}

		public void Animate(ref List<GSpineSlot> slots, float d)
		{}

		public FSprite Animate(FSprite s, float d)
		{
			int numFrames = 8;
			// Timing follows Time.frameCount, not d; with three elements and starting from 0, the
			// index becomes 1, 2, 0 at frames 8, 16, 24.
			if(Time.frameCount % numFrames == 0) {
				_frameIndex = (_frameIndex < _frameElements.Count - 1)
					? _frameIndex + 1 : 0;
				
				s.element = _frameElements[_frameIndex];
			}
			
			return s;
		}

		public void Reset(ref List<GSpineSlot> slots)
		{}

		public FSprite Reset(FSprite s)
		{
			// An empty element list makes this and Animate throw on indexing.
			s.element = _frameElements[0];
			_frameIndex = 0;
			
			return s;
		}

		public string AnimationName
		{
			get { return "Frame"; }
		}

		public bool Status
		{
			get { return _status; }
			set { _status = value; }
		}
	}
}
