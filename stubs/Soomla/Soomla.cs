// Stand-in for the Soomla profile service and the Facebook SDK (a sign-in service): signing in
// makes a local profile, kept in the player's preferences.
using System;
using System.Text.Json;
using UnityEngine;

namespace Soomla.Profile
{
	public enum Provider
	{
		FACEBOOK
	}

	public class UserProfile
	{
		public Provider Provider;
		public string ProfileId;

		public JSONObject toJSONObject()
		{
			return JSONObject.Create(JsonSerializer.Serialize(new { provider = Provider.ToString().ToLowerInvariant(), profileId = ProfileId }));
		}
	}

	public static class ProfileEvents
	{
		public static Action<UserProfile, string> OnLoginFinished = delegate { };
	}

	public static class SoomlaProfile
	{
		public static void Initialize()
		{
		}

		private static string Key(Provider provider)
		{
			return "soomla.profile." + provider;
		}

		public static bool IsLoggedIn(Provider provider)
		{
			return PlayerPrefs.HasKey(Key(provider));
		}

		public static UserProfile GetStoredUserProfile(Provider provider)
		{
			return IsLoggedIn(provider)
				? new UserProfile { Provider = provider, ProfileId = PlayerPrefs.GetString(Key(provider)) }
				: null;
		}

		/// <summary>
		/// Signs in a local profile for this device user, then raises OnLoginFinished.
		/// </summary>
		public static void Login(Provider provider, string payload = "")
		{
			PlayerPrefs.SetString(Key(provider), "local-" + Environment.UserName);
			PlayerPrefs.Save();
			ProfileEvents.OnLoginFinished(GetStoredUserProfile(provider), payload);
		}

		public static void UpdateStory(Provider provider, string message, string name, string caption, string description, string link, string pictureUrl, string payload)
		{
			Console.WriteLine("Story posted to " + provider + ": " + message + " | " + name + " | " + caption
				+ " | " + description + " | " + link + " | " + pictureUrl);
		}
	}
}

public static class FB
{
	/// <summary>
	/// The signed-in profile's id, else empty.
	/// </summary>
	public static string UserId
	{
		get
		{
			return Soomla.Profile.SoomlaProfile.IsLoggedIn(Soomla.Profile.Provider.FACEBOOK)
				? Soomla.Profile.SoomlaProfile.GetStoredUserProfile(Soomla.Profile.Provider.FACEBOOK).ProfileId
				: string.Empty;
		}
	}
}
