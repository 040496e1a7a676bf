// Stand-in for the game engine's runtime: behaviours, the frame loop, time, the application,
// the screen, input, logging, random numbers and saved preferences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android,
		WindowsWebPlayer,
		OSXWebPlayer
	}

	public enum SystemLanguage
	{
		English,
		Unknown
	}

	public enum TouchPhase
	{
		Began,
		Ended
	}

	public class MonoBehaviour
	{
		public MonoBehaviour()
		{
			PlayerLoop.Register(this);
		}
	}

	/// <summary>
	/// The engine's player loop: one call to Frame runs one frame of every behaviour.
	/// </summary>
	public static class PlayerLoop
	{
		private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		private static List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		private static List<MonoBehaviour> _started = new List<MonoBehaviour>();
		internal static bool quitRequested;

		internal static void Register(MonoBehaviour b)
		{
			_behaviours.Add(b);
		}

		/// <summary>
		/// Runs one frame with the input queued since the last one. Returns false once the
		/// application has quit; the behaviours are then destroyed and the loop starts empty.
		/// </summary>
		public static bool Frame()
		{
			Time.deltaTime = 1f / 60f;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			Input.BeginFrame();

			foreach (MonoBehaviour b in _behaviours.ToArray())
			{
				if (!_started.Contains(b))
				{
					_started.Add(b);
					Call(b, "Start");
				}
			}

			foreach (string method in new[] { "Update", "LateUpdate" })
			{
				foreach (MonoBehaviour b in _started.ToArray())
				{
					Call(b, method);
				}
			}

			GUI.BeginFrame();
			foreach (MonoBehaviour b in _started.ToArray())
			{
				Call(b, "OnGUI");
			}

			if (!quitRequested)
			{
				return true;
			}

			foreach (MonoBehaviour b in _behaviours.ToArray())
			{
				Call(b, "OnDestroy");
			}

			_behaviours.Clear();
			_started.Clear();
			quitRequested = false;
			return false;
		}

		private static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = b.GetType().GetMethod(name, Any, null, Type.EmptyTypes, null);
			if (m == null)
			{
				return;
			}

			try
			{
				m.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log("Exception in " + b.GetType().Name + "." + name + ": " + e.InnerException);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Application
	{
		private static string _persistentDataPath = Path.GetFullPath("data");

		public static RuntimePlatform platform { get; set; }

		/// <summary>
		/// The folder the game saves to; setting it creates the folder.
		/// </summary>
		public static string persistentDataPath
		{
			get { return _persistentDataPath; }
			set
			{
				_persistentDataPath = Path.GetFullPath(value);
				Directory.CreateDirectory(_persistentDataPath);
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "en"
					? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}

		public static void Quit()
		{
			PlayerLoop.quitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
		}
	}

	/// <summary>
	/// A fixed window, in pixels.
	/// </summary>
	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// Input queued by the player for the next frame: taps (in screen pixels, y up) and typed text.
	/// </summary>
	public static class Input
	{
		private static List<Touch> _queued = new List<Touch>();
		private static string _queuedText;

		public static Touch[] touches { get; private set; } = new Touch[0];
		public static string inputString { get; private set; }

		/// <summary>
		/// A tap is a touch that begins and ends within one frame.
		/// </summary>
		public static void Tap(Vector2 position)
		{
			int id = _queued.Count / 2;
			_queued.Add(new Touch { fingerId = id, position = position, phase = TouchPhase.Began });
			_queued.Add(new Touch { fingerId = id, position = position, phase = TouchPhase.Ended });
		}

		public static void Type(string text)
		{
			_queuedText = text;
		}

		internal static void BeginFrame()
		{
			touches = _queued.ToArray();
			inputString = _queuedText;
			_queued.Clear();
			_queuedText = null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Random
	{
		private static System.Random _random = new System.Random();

		/// <summary>
		/// The maximum is exclusive; min is returned when max is not above it.
		/// </summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : _random.Next(min, max);
		}
	}

	/// <summary>
	/// Preferences kept in a file in the data folder.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> _prefs;
		private static string _loadedFrom;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		private static Dictionary<string, string> Prefs
		{
			get
			{
				if (_loadedFrom != FilePath)
				{
					_loadedFrom = FilePath;
					_prefs = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return _prefs;
			}
		}

		public static bool HasKey(string key)
		{
			return Prefs.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}

	public static class WWW
	{
		/// <summary>
		/// Form-URL encoding: spaces become '+', other reserved characters %XX.
		/// </summary>
		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}
}
