/*
 * Moves a point along X at a velocity that, when an acceleration is given, changes each step until
 * it reaches maxVelocity and then stays there.
 */
using System.Collections.Generic;
using UnityEngine;

//Does a horizontal motion based on constant acceleration with terminal velocity
namespace Valsaza.Lib.JParticle.Motion
{
	public class Horizontal : IMotion
	{
		private float _accel;
		private float _maxVelocity;
		private float _velocity = 10.0f;
		private bool _status = true;

		public Horizontal()
		{}

		public Horizontal(Dictionary<string, float> d)
		{
			if(d.ContainsKey("velocity") && d["velocity"] != 0)
				_velocity = d["velocity"];
			
			if(d.ContainsKey("acceleration") && d["acceleration"] != 0) {
				_accel = d["acceleration"];
				// An acceleration entry requires a maxVelocity entry in the same dictionary, or
				// the lookup throws.
				_maxVelocity = d["maxVelocity"];
			}
		}
		
		public Vector2 Move(Vector2 s, float dt)
		{
			if(_status) {
				if(_accel != 0 && _velocity != _maxVelocity) {
					_velocity += dt * _accel;

					//check terminal velocity
					if((_accel > 0 && _velocity > _maxVelocity)
					   || (_accel < 0 && _velocity < _maxVelocity))
						_velocity = _maxVelocity;
				}
				
				//adjust position via velocity
				s.x += _velocity * dt;
			}
			
			return s;
		}

		public string MotionName
		{
			get { return "Horizontal"; }
		}

		public bool Status
		{
			get { return _status; }
			set { _status = value; }
		}
	}
}
