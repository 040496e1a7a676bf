/*
 * A meteor Spine particle that moves horizontally at Constants.VELOCITY with the Nothing animator,
 * plays Meteor at time scale 0.3 and at half scale. Hitting it costs 100 health, the largest
 * single health loss among these particles.
 */
using UnityEngine;
using System.Collections.Generic;

using Valsaza.Lib.JParticle;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.JParticle.Animate;

namespace Valsaza.View.Particles
{
	public class Meteor: GSpineParticle
	{
		public Meteor(): base("meteor")
		{
			Motion = new Horizontal(new Dictionary<string, float>
			{
				{"velocity",Constants.VELOCITY}
			});
			
			Animation = new Nothing();
			this.SetSkin("default");
			Play("Meteor", true);
			scale = 0.5f;
			this.SetAnimationTimeScale(0.3f);
		}

		public override Dictionary<string, float> CollisionDamage()
		{
			return new Dictionary<string, float> {
                {"health",-100}
			};
		}
	}
}
