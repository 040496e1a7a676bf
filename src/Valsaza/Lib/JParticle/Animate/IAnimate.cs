using System.Collections.Generic;

namespace Valsaza.Lib.JParticle.Animate
{
	//animates a sprite, or the slots of a spine animation, over a time step
	public interface IAnimate
	{
		FSprite Animate(FSprite s, float d);
		void Animate(ref List<GSpineSlot> slots, float d);
		FSprite Reset(FSprite s);
		void Reset(ref List<GSpineSlot> slots);
		string AnimationName { get; }
		bool Status { get; set; }
	}
}
