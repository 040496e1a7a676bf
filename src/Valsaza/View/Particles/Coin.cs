/*
 * A spinning coin Spine particle that drifts horizontally at Constants.VELOCITY with the Fade
 * animator at 0.35 scale. Its collision map grants 250 coins and nothing else.
 */
using UnityEngine;
using System.Collections.Generic;

using Valsaza.Lib.JParticle;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.JParticle.Animate;

namespace Valsaza.View.Particles
{
	public class Coin: GSpineParticle
	{
		public Coin(): base("coin")
		{
			Motion = new Horizontal(new Dictionary<string, float>
			{
				{"velocity",Constants.VELOCITY}
			});
			
			Animation = new Fade();
			this.SetSkin("default");
			Play("spin", true);
			scale = 0.35f;
		}

		public override Dictionary<string, float> CollisionDamage()
		{
			return new Dictionary<string, float>
			{
				{"coins",250}
			};
		}
	}
}
