/*
 * An award Spine particle that drifts horizontally at Constants.VELOCITY with the Fade animator
 * and spins at 0.3 scale. Its collision map grants 250 coins and 50 health.
 */
using UnityEngine;
using System.Collections.Generic;

using Valsaza.Lib.JParticle;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.JParticle.Animate;

namespace Valsaza.View.Particles
{
	public class Award: GSpineParticle
	{
		public Award(): base("award")
		{
			Motion = new Horizontal(new Dictionary<string, float>
			{
				{"velocity",Constants.VELOCITY}
			});
			
			Animation = new Fade();
			this.SetSkin("default");
			Play("Spin", true);
			scale = 0.3f;
		}

		

		public override Dictionary<string, float> CollisionDamage ()
		{
			return new Dictionary<string, float>
			{
				{"coins",250},
				{"health",50}
			};
		}
	}
}
