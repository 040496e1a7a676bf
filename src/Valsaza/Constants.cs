/*
 * Keeps game-wide settings in static fields; Save packs them into a dictionary under "constants"
 * for App.SetStatus, and Set reads that same entry back through App.GetStatus and overwrites only
 * the keys it finds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valsaza
{
    public class Constants
    {
		public static string PLAYER = "tyty";

		public static float VOLUME = 0.5f;

		private static float _velocity = -126f;

		private static string _server = "http://api.game.example/json/";

        public static float VELOCITY {
            get { return _velocity; }
        }

		public static string SERVER {
			get { return _server; }
		}

		public static void Save() {
			Dictionary<string, object> d = new Dictionary<string, object>() {{
				"constants",
				new Dictionary<string, object>() {
					{"velocity", _velocity},
					{"server", _server},
					{"player", PLAYER},
					{"volume", VOLUME}
				}
			}};
			App.SetStatus(d);
		}

		public static void Set() {
			// Returns early when nothing is stored; velocity and volume are unboxed straight to
			// float, so they must be stored as floats, as Save does.
			Dictionary<string, object> d = (Dictionary<string, object>)App.GetStatus("constants");

			if(d == null) return;

			if(d.ContainsKey("velocity"))
				_velocity = (float)d["velocity"];

			if(d.ContainsKey("volume"))
				VOLUME = (float)d["volume"];

			if(d.ContainsKey("server"))
				_server = d["server"].ToString();

			if(d.ContainsKey("player"))
				PLAYER = d["player"].ToString();
		}
    }
}
