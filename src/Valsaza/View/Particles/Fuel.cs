using UnityEngine;
using System.Collections.Generic;

using Valsaza.Lib.JParticle;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.JParticle.Animate;

namespace Valsaza.View.Particles
{
	/// <summary>
	/// Spine pickup that moves at the shared velocity.
	/// </summary>
	public class Fuel: GSpineParticle
	{
		public Fuel(): base("fuel")
		{
			Motion = new Horizontal(new Dictionary<string, float>
			{
				{"velocity",Constants.VELOCITY}
			});
			
			Animation = new Fade();
			this.SetSkin("default");
			Play("Fuel_Float", true);
			scale = 0.25f;
			// The float animation plays at 30% speed.
			this.SetAnimationTimeScale(0.3f);
		}

		/// <summary>
		/// Hit effect as stat name to amount. It refills fuel.
		/// </summary>
		public override Dictionary<string, float> CollisionDamage()
		{
			return new Dictionary<string, float> {
                {"fuel", 50}
			};
		}
	}
}
