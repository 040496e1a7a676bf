using System;
using System.Collections.Generic;
using UnityEngine;

//functions that don't fit within others
namespace Valsaza
{
	public class Func
	{
		//format numbers with human-parseable functions
		public static string NumberFormat(object num, int digits = 0)
		{
			// A negative digit count is turned positive, so -2 and 2 both give "N2", for example
			// 1234.5 gives "1,234.50".
			return Convert.ToDouble(num).ToString("N" + Math.Abs(digits));
		}
		
		//load game music
		public static void GamePlayMusic()
		{
			// Needs a "landscape" status holding a "level" key, or the lookup throws. Any level
			// not listed plays the jingle.
			Dictionary<string, string> bg = (Dictionary<string, string>)App.GetStatus("landscape");
			
			if(bg["level"] == "level_5")
				FSoundManager.PlayMusic("rock-star", Constants.VOLUME);
			else if(bg["level"] == "level_2")
				FSoundManager.PlayMusic("pulse-a", Constants.VOLUME);
			else if(bg["level"] == "level_3")
				FSoundManager.PlayMusic("pulse-b", Constants.VOLUME);
			else if(bg["level"] == "level_4")
				FSoundManager.PlayMusic("synth-party", Constants.VOLUME);
			else if(bg["level"] == "level_1")
				FSoundManager.PlayMusic("time-ago", Constants.VOLUME);
			else
				FSoundManager.PlayMusic("ValsazaJingle", Constants.VOLUME);
		}

		//generate a unique ID. If DeviceID key available, use that
		//as Unique ID
		public static string GetUniqueID()
		{
			// Only the first ID generated on this device is kept. Later calls build a fresh string
			// but return the stored one.
			string key = "DeviceID";
			string devName = "Android";

			//get random and epoch time to use in hash string
			System.Random rnd = new System.Random();
			// The epoch is offset by eight hours, so the first field counts seconds from
			// 1970-01-01 08:00 UTC.
			DateTime time = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
			// Convert.ToInt32 throws once this passes int.MaxValue seconds.
			double uni_time = (DateTime.UtcNow - time).TotalSeconds;

			//device unique hash string
			string unique_id = String.Format(
				"{0}-{1}-{2:X}-{3:X}-{4:X}-{5:X}",
				Application.systemLanguage,
				devName,
				Convert.ToInt32(uni_time),
				Convert.ToInt64(Time.time * 1000000),
				rnd.Next(1000000000),
				rnd.Next(1000000000)
			);

			Debug.Log("Generated Unique ID: " + unique_id);

			//if stored, return from disk, else generate and return new
			if(PlayerPrefs.HasKey(key)) {
				unique_id = PlayerPrefs.GetString(key);
			} else {
				PlayerPrefs.SetString(key, unique_id);
				PlayerPrefs.Save();
			}

			return unique_id;
		}
	}
}
