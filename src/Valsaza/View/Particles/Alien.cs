/*
 * An alien-craft Spine particle that moves horizontally at the shared Constants.VELOCITY, uses the
 * Fade animator and plays Fly at half scale. Hitting it costs 100 coins and 50 health.
 */
using UnityEngine;
using System.Collections.Generic;

using Valsaza.Lib.JParticle;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.JParticle.Animate;

namespace Valsaza.View.Particles
{
	public class Alien: GSpineParticle
	{
		public Alien(): base("alienCraft")
		{
			Motion = new Horizontal(new Dictionary<string, float>
                        {
                            {"velocity",Constants.VELOCITY}
                        });

			Animation = new Fade();
			this.SetSkin("default");
			Play("Fly", true);
			scale = 0.5f;
		}


		public override Dictionary<string, float> CollisionDamage()
		{
			return new Dictionary<string, float>
			{
                {"coins",-100},
                {"health",-50}
			};
		}
	}
}
