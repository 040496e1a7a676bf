/*
 * Picks the landscape subclass for a city name and time-of-day suffix, passing the name on as the
 * landscape's Name; an unknown name gives null.
 */
using System.Collections.Generic;
using UnityEngine;
using Valsaza.Lib.View.Background;

//Factory method to find a corresponding landscape
namespace Valsaza.View.Factory
{
	public class LandscapeFactory 
	{
		public LandscapeFactory()
		{}

		public static Landscape GetLandscape(Dictionary<string, string> d) {
			// The dictionary must hold both name and time keys, or the lookup throws.
			return GetLandscape(d["name"], d["time"]);
		}

		public static Landscape GetLandscape(string s, string d = "day") {
			if(s == "nairobi") {
				return new View.Background.NairobiSkyline(s, d);
			}
			else if (s == "mombasa") {
				return new View.Background.MombasaSkyline(s, d);
			}
			else if (s == "kisumu") {
				return new View.Background.KisumuSkyline(s, d);
			}
			else if (s == "eldoret") {
				return new View.Background.EldoretSkyline(s, d);
			}

			return null;
		}
	}
}
