namespace Valsaza.Lib.JParticle.Motion
{
	//Does not do any motion! Useful for replacing physics or other 
	//motion based IMotion classes in one go
	public class Static : IMotion
	{
		public Static()
		{}
		
		public UnityEngine.Vector2 Move(UnityEngine.Vector2 s, float d)
		{
			return s;
		}

		public string MotionName
		{
			get { return "Static"; }
		}

		public bool Status
		{
			get { return false; }
			set {}
		}
	}
}
