/*
 * A rain-cloud Spine particle that drifts horizontally at Constants.VELOCITY and plays its
 * animation with the Nothing animator at half scale. A collision takes 20 fuel and 20 health.
 */
using UnityEngine;
using System.Collections.Generic;

using Valsaza.Lib.JParticle;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.JParticle.Animate;

namespace Valsaza.View.Particles
{
	public class RainyCloud: GSpineParticle
	{
		public RainyCloud(): base("rainCloud")
		{
			Motion = new Horizontal(new Dictionary<string, float>
			{
				{"velocity",Constants.VELOCITY}
			});
			
			Animation = new Nothing();
			this.SetSkin("default");
			Play("animation", true);
			scale = 0.5f;
		}


		public override Dictionary<string, float> CollisionDamage()
		{
			return new Dictionary<string, float> {
				{"fuel",-20},
                {"health",-20}
			};
		}
	}
}
