/*
 * Sets up the Mombasa landscape with all three layers named from the time-of-day suffix, so "day"
 * gives mombasa-day-bg, -mg and -fg, scrolling with the base defaults.
 */
using System.Collections.Generic;
using UnityEngine;
using Valsaza.Lib.View.Background;

namespace Valsaza.View.Background 
{
	public sealed class MombasaSkyline : Landscape 
	{
		public MombasaSkyline(string s = "day") : base(string.Empty) {
			InitSkyline(s);
		}

		public MombasaSkyline(string name, string s) : base(name) {
			InitSkyline(s);
		}

		private void InitSkyline(string s) {
			Dictionary<string, string> d = new Dictionary<string, string>();
			d.Add("background", "mombasa-" + s + "-bg");
			d.Add("middleground", "mombasa-" + s + "-mg");
			d.Add("foreground", "mombasa-" + s + "-fg");
			
			SetParameters(d);
		}
	}
}
