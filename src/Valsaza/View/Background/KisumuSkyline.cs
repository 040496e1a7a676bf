/*
 * Sets up the Kisumu landscape as static, so it never scrolls; background and foreground follow
 * the time-of-day suffix while the middleground always uses the day image.
 */
using System.Collections.Generic;
using UnityEngine;
using Valsaza.Lib.View.Background;
 
namespace Valsaza.View.Background 
{
	public sealed class KisumuSkyline : Landscape 
	{
		public KisumuSkyline(string s = "day") : base(string.Empty) {
			InitSkyline(s);
		}

		public KisumuSkyline(string name, string s) : base(name) {
			InitSkyline(s);
		}

		private void InitSkyline(string s) {
			Dictionary<string, string> d = new Dictionary<string, string>();
			d.Add("background", "kisumu-" + s + "-bg");
			d.Add("middleground", "kisumu-day-mg");
			d.Add("foreground", "kisumu-" + s + "-fg");
			d.Add("static", "true");

			SetParameters(d);
		}
	}
}
