/*
 * Sets the default tween easing and initialises Futile with one resolution level and a centred
 * origin.
 */
using UnityEngine;
using Valsaza.Lib;

namespace Valsaza.Config
{
	public class FutileConfig: IConfig
	{
		
		public void LoadConfig()
		{
			Go.defaultEaseType = EaseType.SineInOut;

			FutileParams fp = new FutileParams (true, true, false, false);

			fp.AddResolutionLevel(1024.0f,	2.0f,	2.0f,	string.Empty );

			fp.origin = new Vector2(0.5f, 0.5f);

			Futile.instance.Init (fp);
		}
	}
}
