/*
 * A cash Spine particle that drifts horizontally at Constants.VELOCITY with the Fade animator at
 * 0.3 scale. Its single collision entry of +500 coins is the largest coin gain among these
 * particles.
 */
using UnityEngine;
using System.Collections.Generic;

using Valsaza.Lib.JParticle;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.JParticle.Animate;

namespace Valsaza.View.Particles
{
	public class Cash: GSpineParticle
	{
		public Cash(): base("cash")
		{
			Motion = new Horizontal(new Dictionary<string, float>
			{
				{"velocity",Constants.VELOCITY}
			});
			
			Animation = new Fade();
			this.SetSkin("default");
			Play("Cash_Float", true);
			scale = 0.3f;
		}

		public override Dictionary<string, float> CollisionDamage()
		{
			return new Dictionary<string, float>
			{
				{"coins",500}
			};
		}
	}
}
