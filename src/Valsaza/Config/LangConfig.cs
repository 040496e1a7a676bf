/*
 * Holds fixed per-city display strings keyed by lower-case city name; GetSetting hands back the
 * inner string dictionary for one city.
 */
using System.Collections.Generic;
using Valsaza.Lib;

namespace Valsaza.Config {
	public class LangConfig : ISetting {
		private static Dictionary<string, object> _cityStrings = 
		new Dictionary<string, object>() {
			{"nairobi", new Dictionary<string, string>() {
				{"title", "City Heights"}
			}},
			{"mombasa", new Dictionary<string, string>() {
				{"title", "Beach Flight"}
			}},
			{"kisumu", new Dictionary<string, string>() {
				{"title", "Lakeside Pride"}
			}},
			{"eldoret", new Dictionary<string, string>() {
				{"title", "Countryside Joyride"}
			}}
		};

		public Dictionary<string, string> GetSetting(string s) {
			// Keys must match exactly, so any other name or letter case gives null; the returned
			// dictionary is the stored instance itself, so callers share it.
			return _cityStrings.ContainsKey(s)
				? (Dictionary<string, string>)_cityStrings[s]
				: null;
		}
	}
}
