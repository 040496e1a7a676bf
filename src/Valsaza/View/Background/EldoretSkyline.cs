/*
 * Sets up the Eldoret landscape: only the background follows the time-of-day suffix, while
 * middleground and foreground always use the day images; the base first builds an empty landscape,
 * then SetParameters adds the layers.
 */
using System.Collections.Generic;
using UnityEngine;
using Valsaza.Lib.View.Background;

namespace Valsaza.View.Background 
{
	public sealed class EldoretSkyline : Landscape 
	{
		public EldoretSkyline(string s = "day") : base(string.Empty) {
			InitSkyline(s);
		}

		public EldoretSkyline(string name, string s) : base(name) {
			InitSkyline(s);
		}

		private void InitSkyline(string s) {
			Dictionary<string, string> d = new Dictionary<string, string>();
			d.Add("background", "eldoret-" + s + "-bg");
			d.Add("middleground", "eldoret-day-mg");
			d.Add("foreground", "eldoret-day-fg");
			
			SetParameters(d);
		}
	}
}
