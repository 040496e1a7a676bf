/*
 * Stands in as an IAnimate that changes nothing; GSpineParticle.ResetAnimation checks for the name
 * "Nothing" and returns early, so the name must stay as written.
 */
using System.Collections.Generic;

namespace Valsaza.Lib.JParticle.Animate
{
	public class Nothing : IAnimate
	{
		private bool _status;

		public Nothing()
		{}
		
		public FSprite Animate(FSprite s, float d)
		{
			return s;
		}

		public void Animate(ref List<GSpineSlot> slots, float d)
		{}

		public FSprite Reset(FSprite s)
		{
			return s;
		}

		public void Reset(ref List<GSpineSlot> slots)
		{}

		public string AnimationName
		{
			get { return "Nothing"; }
		}

		public bool Status
		{
			get { return _status; }
			set { _status = value; }
		}
	}
}
