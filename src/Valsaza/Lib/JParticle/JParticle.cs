using System.Collections.Generic;
using UnityEngine;
using Valsaza.Lib.JParticle.Animate;
using Valsaza.Lib.JParticle.Motion;

namespace Valsaza.Lib.JParticle
{
	//a particle that moves, animates and collides, whether a sprite or a spine animation
	public interface JParticle
	{
		float x { get; set; }
		float y { get; set; }
		float width { get; }
		float height { get; }
		bool Loaded { get; }
		IMotion Motion { get; set; }
		IAnimate Animation { get; set; }
		string ParticleName { get; }

		bool CheckIntersect(Rect r);
		Dictionary<string, float> CollisionDamage();
	}
}
