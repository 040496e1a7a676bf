/*
 * Registers each font in a static table with Futile's atlas manager. LoadConfig walks the table
 * and passes each entry's name value, its key and its path, plus 0 and -4, to LoadFont.
 */
using UnityEngine;
using System.Collections.Generic;
using Valsaza.Lib;

namespace Valsaza.Config
{
	public class FontConfig: IConfig
	{
		/// <summary>
		/// Values are typed object, but LoadConfig casts each one to Dictionary&lt;string,
		/// string&gt; and reads its path and name keys, so every entry needs that type and both
		/// keys.
		/// </summary>
		private static Dictionary<string, object> _conf = new Dictionary<string, object>() {
			{
				"aller_large",
				new Dictionary<string, string>(){ 
					{"path", "Atlases/fonts/aller_large"},
					{"name", "Corbel"} 			
				} 
			},
			{
				"aller_medium",
				new Dictionary<string, string>(){ 
					{"path", "Atlases/fonts/aller_medium"},
					{"name", "Cicle"} 			
				}
			},
			{
				"aller_small",
				new Dictionary<string, string>(){ 
					{"path", "Atlases/fonts/aller_small"},
					{"name", "Marvel"} 		
				}
			},
			{
				"aller_26.bold",
				new Dictionary<string, string>(){ 
					{"path", "Atlases/fonts/aller_26.bold"},
					{"name", "Aller26"} 			
				}
			},
			{
				"aller_40.bold",
				new Dictionary<string, string>(){ 
					{"path", "Atlases/fonts/aller_40.bold"},
					{"name", "Aller40"} 			
				}
			},
			{
				"aller_31.bold",
				new Dictionary<string, string>(){ 
					{"path", "Atlases/fonts/aller_31.bold"},
					{"name", "Aller31"} 			
				}
			},
		};



		public void LoadConfig()
		{
			foreach(KeyValuePair<string, object> fc in _conf)
			{
				Dictionary<string, string> v  = (Dictionary<string, string>)fc.Value;

				Futile.atlasManager.LoadFont(v["name"], fc.Key, v["path"], 0, -4);
			}
		}
	}
}
