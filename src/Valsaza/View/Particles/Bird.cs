/*
 * A bird Spine particle that drifts horizontally at Constants.VELOCITY with the Fade animator and
 * plays Flight at half scale. Colliding with it only takes 20 health.
 */
using UnityEngine;
using System.Collections.Generic;

using Valsaza.Lib.JParticle;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.JParticle.Animate;

namespace Valsaza.View.Particles
{
	public class Bird: GSpineParticle
	{
		public Bird(): base("bird")
		{
			Motion = new Horizontal(new Dictionary<string, float>
			{
				{"velocity",Constants.VELOCITY}
			});
			
			Animation = new Fade();
			this.SetSkin("default");
			Play("Flight", true);
            scale = .5f;
		}


		public override Dictionary<string, float> CollisionDamage()
		{
			return new Dictionary<string, float> {
                {"health", -20}
			};
		}
	}
}
