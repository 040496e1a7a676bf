/*
 * The player's plane sprite. It is moved by Flappy motion within a vertical boundary and gets a
 * sprite-frame animator over the flight and smoke frames, whose Status is set false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Valsaza.Lib.JParticle;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.JParticle.Animate;

namespace Valsaza.View.Particles
{
	public class Plane: FSpriteParticle
	{
		public Plane(): base("PlaneFlight")
		{
            // The boundary is read before scale is set to 0.5 below. A halfHeight of 320 and a
            // 100-tall sprite give 320 - 50 - 7 = 263.
            Motion = new Flappy(new Dictionary<string, float>{
                {"boundary", Futile.screen.halfHeight-(height/2)-7}
            });
			Animation = new SpriteFrame(new List<String>{
				"PlaneFlight",
				"PlaneSmoke1",
				"PlaneSmoke2",
				"PlaneSmoke3",
				"PlaneSmoke4",
				"PlaneSmoke5",
				"PlaneSmoke6",
				"PlaneSmoke7"
			});

			Animation.Status = false;
			scale = 0.5f;
		}
	}
}
