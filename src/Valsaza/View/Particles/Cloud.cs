/*
 * A cloud Spine particle whose skeleton name the caller chooses. It starts no animation, uses the
 * Nothing animator, drifts at Constants.VELOCITY and costs 5 fuel on collision.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Valsaza.Lib.JParticle;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.JParticle.Animate;

namespace Valsaza.View.Particles
{
	public class Cloud: GSpineParticle
	{
		public Cloud(String name): base(name)
		{
			Motion = new Horizontal(new Dictionary<string, float>
			{
				{"velocity",Constants.VELOCITY}
			});
			
			Animation = new Nothing();
			this.SetSkin("default");
			scale = 0.5f;
		}

		public override Dictionary<string, float> CollisionDamage()
		{
			return new Dictionary<string, float> {
				{"fuel",-5}
			};
		}
	}
}
