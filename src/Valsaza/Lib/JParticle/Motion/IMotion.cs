using UnityEngine;

namespace Valsaza.Lib.JParticle.Motion
{
	//moves a particle's position over a time step
	public interface IMotion
	{
		Vector2 Move(Vector2 s, float dt);
		string MotionName { get; }
		bool Status { get; set; }
	}
}
