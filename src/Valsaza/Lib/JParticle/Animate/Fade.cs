/*
 * Fades a sprite, or every slot of a Spine particle, by lowering alpha 2 per second of frame time,
 * and Reset puts alpha back to 1.
 */
using System.Collections.Generic;
using UnityEngine;

//Does a fade in/out animation if attached to sprite
namespace Valsaza.Lib.JParticle.Animate
{
	public class Fade : IAnimate
	{
		private bool _status;

		public Fade()
		{}
		
		public FSprite Animate(FSprite s, float d)
		{
			// Alpha is not clamped here: at dt 0.1 it reaches 0 after five steps and keeps
			// falling.
			s.alpha -= 2.0f * d;
			return s;
		}

		public void Animate(ref List<GSpineSlot> slots, float d)
		{
			foreach (GSpineSlot slot in slots) {
				slot.GSprite.alpha -= 2.0f * d;
			}
		}

		public FSprite Reset(FSprite s)
		{
			_status = false;
			s.alpha = 1.0f;
			return s;
		}

		public void Reset(ref List<GSpineSlot> slots)
		{
			_status = false;
			foreach (GSpineSlot slot in slots) {
				slot.GSprite.alpha = 1.0f;
			}
		}

		public string AnimationName
		{
			get { return "Fade"; }
		}

		public bool Status
		{
			get { return _status; }
			set { _status = true; }
		}
	}
}
