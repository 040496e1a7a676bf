/*
 * Moves a point vertically under constant downward gravity and stops it at an upper boundary,
 * which is 0 when none is given; assigning Status also zeroes velocity.
 */
using System.Collections.Generic;
using UnityEngine;

//Does a vertical motion based on constant acceleration with upper boundary cap
namespace Valsaza.Lib.JParticle.Motion
{
    public class Flappy : IMotion
    {
		private float _velocity;
		private float _boundary;
		private float _gravity = -160f;

		private bool _status = true;

		public Flappy()
		{}

		public Flappy(Dictionary<string, float> d)
		{
			if(d.ContainsKey("velocity") && d["velocity"] != 0)
				_velocity = d["velocity"];

			if(d.ContainsKey("gravity") && d["gravity"] != 0) {
				// Gravity is forced negative, so 160 and -160 both pull downward; zero values
				// leave the defaults.
				_gravity = (d["gravity"] > 0) ? d["gravity"] * -1 : d["gravity"];
			}

			if(d.ContainsKey("boundary") && d["boundary"] != 0)
				_boundary = d["boundary"];
		}

		public string MotionName
		{
			get { return "Flappy"; }
		}

        public bool Status
		{
			get { return _status; }
			set {
				_status = value;
				_velocity = 0f;
			}
		}

        public Vector2 Move(Vector2 s, float dt)
        {
			if(_status) {
				// Velocity updates before position: from rest with gravity -160 and dt 0.5,
				// velocity becomes -80 and y drops 40.
				_velocity += dt * _gravity;
				s.y += _velocity * dt;
				
				//check upper boundary
				if(s.y >= _boundary) {
					s.y = _boundary; _velocity = 0f;
				}
			}

            return s;
        }
    }
}
