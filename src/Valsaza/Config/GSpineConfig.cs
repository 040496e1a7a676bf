/*
 * Registers Spine animations with GSpineManager from a static table that maps each animation key
 * to its skeleton and atlas resource paths. LoadConfig iterates the table and calls LoadSpine once
 * per entry with the key and both paths, so a new animation is added by adding an entry here.
 */
using UnityEngine;
using System.Collections.Generic;
using Valsaza.Lib;

namespace Valsaza.Config
{
	public class GSpineConfig: IConfig
	{
		/// <summary>
		/// Each value must be a Dictionary&lt;string, string&gt; with skeleton and atlas keys. For
		/// example, dayCloud maps to a skeleton path ending in dayCloud_Json and an atlas path
		/// ending in dayCloud.
		/// </summary>
		private static Dictionary<string, object> _conf = new Dictionary<string, object>() {
			{
				"award",
				new Dictionary<string, string>(){ 
					{"skeleton", "Atlases/animations/award/skeleton"},
					{"atlas", "Atlases/animations/award/atlas"} 
				} 
			},
			{
				"alienCraft",
				new Dictionary<string, string>(){ 
					{"skeleton", "Atlases/animations/alienCraft/skeleton"},
					{"atlas", "Atlases/animations/alienCraft/atlas"} 
				} 
			},
			{
				"bird",
				new Dictionary<string, string>(){ 
					{"skeleton", "Atlases/animations/bird/skeleton"},
					{"atlas", "Atlases/animations/bird/atlas"} 
				} 
			},
			{
				"dayCloud",
				new Dictionary<string, string>(){ 
					{"skeleton", "Atlases/animations/clouds/day/dayCloud_Json"},
					{"atlas", "Atlases/animations/clouds/day/dayCloud"} 
				} 
			},
			{
				"twilightCloud",
				new Dictionary<string, string>(){ 
					{"skeleton", "Atlases/animations/clouds/twilight/twilightCloudJson"},
					{"atlas", "Atlases/animations/clouds/twilight/twilightCloud"} 
				} 
			},
			{
				"nightCloud",
				new Dictionary<string, string>(){ 
					{"skeleton", "Atlases/animations/clouds/night/nightCloud_Json"},
					{"atlas", "Atlases/animations/clouds/night/night_time_cloud"} 
				} 
			},
			{
				"stormCloud",
				new Dictionary<string, string>(){ 
					{"skeleton", "Atlases/animations/clouds/storm/stormCloudSkeleton"},
					{"atlas", "Atlases/animations/clouds/storm/stormCloud"} 
				} 
			},
			{
				"rainCloud",
				new Dictionary<string, string>(){ 
					{"skeleton", "Atlases/animations/clouds/rain/rainCloudSkeleton"},
					{"atlas", "Atlases/animations/clouds/rain/rainCloud"} 
				} 
			},
			{
				"coin",
				new Dictionary<string, string>(){ 
					{"skeleton", "Atlases/animations/coin/coin_Json"},
					{"atlas", "Atlases/animations/coin/coin"}
				} 
			},
			{
				"cash",
				new Dictionary<string, string>(){ 
					{"skeleton", "Atlases/animations/cash/skeleton"},
					{"atlas", "Atlases/animations/cash/atlas"} 
				} 
			},
			{
				"coinStack",
				new Dictionary<string, string>(){ 
					{"skeleton", "Atlases/animations/coinStack/coinStack_Json"},
					{"atlas", "Atlases/animations/coinStack/coinStack"} 
				} 
			},
			{
				"fuel",
				new Dictionary<string, string>(){ 
					{"skeleton", "Atlases/animations/fuel/skeleton"},
					{"atlas", "Atlases/animations/fuel/atlas"} 
				} 
			},
			{
				"meteor",
				new Dictionary<string, string>(){ 
					{"skeleton", "Atlases/animations/meteor/meteor_Json"},
					{"atlas", "Atlases/animations/meteor/meteor"} 
				} 
			}
		};

		public void LoadConfig()
		{

			// File names differ between entries (skeleton, coin_Json, nightCloud_Json), so each
			// pair is written in full rather than built from the key.
			foreach(KeyValuePair<string, object> a in _conf)
			{
				// The cast and both lookups run before LoadSpine, so a malformed entry throws,
				// stops the loop, and leaves the later entries unloaded.
				Dictionary<string, string> m = (Dictionary<string, string>)a.Value;

				GSpineManager.LoadSpine(a.Key, m["skeleton"], m["atlas"]);
			}
		}
	}
}
