/*
 * Sets up the Nairobi landscape with background, middleground and foreground all named from the
 * time-of-day suffix, such as nairobi-day-bg for "day", scrolling with the base defaults.
 */
using System.Collections.Generic;
using UnityEngine;
using Valsaza.Lib.View.Background;

namespace Valsaza.View.Background 
{
	public sealed class NairobiSkyline : Landscape 
	{
		public NairobiSkyline(string s = "day") : base(string.Empty) {
			InitSkyline(s);
		}

		public NairobiSkyline(string name, string s) : base(name) {
			InitSkyline(s);
		}

		private void InitSkyline(string s) {
			Dictionary<string, string> d = new Dictionary<string, string>();
			d.Add("background", "nairobi-" + s + "-bg");
			d.Add("middleground", "nairobi-" + s + "-mg");
			d.Add("foreground", "nairobi-" + s + "-fg");
			
			SetParameters(d);
		}
	}
}
