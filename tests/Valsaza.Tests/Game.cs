using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Player;
using UnityEngine;
using Valsaza;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Valsaza.Tests
{
	/// <summary>
	/// A game run by the console player in a new data folder, with what it prints kept.
	/// </summary>
	public class Game : IDisposable
	{
		// Nothing listens on this port, so requests fail at once.
		public const string NoServer = "http://127.0.0.1:9/json/";

		public readonly string Data;
		public readonly StringWriter Out = new StringWriter();
		private readonly TextWriter _console = Console.Out;
		private bool _ended;

		public Game(RuntimePlatform platform = RuntimePlatform.LinuxPlayer, string server = NoServer, string data = null)
		{
			Data = data ?? Directory.CreateTempSubdirectory("valsaza").FullName;
			Console.SetOut(Out);
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			App.f100Run = null;
			Valsaza.View.Partial.First100.respData = null;
			ConsolePlayer.Start(platform, Data, server);
			Frame();
		}

		/// <summary>
		/// Shows a view as the game does, with the landscape it reads.
		/// </summary>
		public void Open(string view, string town = "mombasa", string level = "level_1", string time = "day")
		{
			SetLandscape(town, level, time);
			App.SetCurrentView(view, true);
		}

		public void SetLandscape(string town, string level, string time = "day")
		{
			App.SetStatus(new Dictionary<string, object> {
				{ "landscape", new Dictionary<string, string> { { "name", town }, { "time", time }, { "level", level } } } });
		}

		public void Frame()
		{
			Wait(1.0 / 60);
		}

		public bool Run(string command)
		{
			_ended = !ConsolePlayer.Execute(command);
			return !_ended;
		}

		public void Wait(double seconds)
		{
			Run("wait " + seconds.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// What the game printed since the last call.
		/// </summary>
		public string Printed()
		{
			string s = Out.ToString();
			Out.GetStringBuilder().Clear();
			return s;
		}

		public IEnumerable<T> Nodes<T>()
		{
			return Futile.StageNodes().OfType<T>();
		}

		public string Screen
		{
			get { return ConsolePlayer.Show(); }
		}

		/// <summary>
		/// Where the screen shows a sprite of this element name, or a label or GUI control with this text.
		/// </summary>
		public Vector2? Find(string name)
		{
			Match m = Regex.Match(Screen, "(?:\\w+ " + Regex.Escape(name) + "(?: \"[^\"]*\")?|\"" + Regex.Escape(name) + "\") at \\(([-\\d.]+), ([-\\d.]+)\\)");
			if (!m.Success)
			{
				return null;
			}
			return new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Taps what the screen shows; returns false when the game ended in that frame.
		/// </summary>
		public bool Tap(string name)
		{
			Vector2? p = Find(name);
			Assert.True(p != null, name + " is not on the screen:\n" + Screen);
			return Tap(p.Value.x, p.Value.y);
		}

		public bool Tap(float x, float y)
		{
			return Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", x, y));
		}

		public void Dispose()
		{
			if (!_ended)
			{
				Run("quit");
			}
			Console.SetOut(_console);
		}
	}
}
