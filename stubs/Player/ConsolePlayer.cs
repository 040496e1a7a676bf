// Stand-in for the game engine's player: starts the game in a console and runs its frames,
// with taps, typed text and a listing of the screen given as commands on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using Valsaza;
using Valsaza.Status;

namespace Player
{
	public static class ConsolePlayer
	{
		private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

		public static int Main(string[] args)
		{
			RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
			string data = "data";
			string server = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--platform")
				{
					platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
				}
				else if (args[i] == "--data")
				{
					data = args[i + 1];
				}
				else if (args[i] == "--server")
				{
					server = args[i + 1];
				}
			}

			Start(platform, data, server);

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!Execute(line))
				{
					return 0;
				}
			}

			Execute("quit");
			return 0;
		}

		/// <summary>
		/// Sets the platform and the data folder, writes the server into the saved settings that
		/// the game reads at start, and creates the game.
		/// </summary>
		public static App Start(RuntimePlatform platform, string data, string server)
		{
			Application.platform = platform;
			Application.persistentDataPath = data;

			if (server != null)
			{
				GameStatus status = new GameStatus();
				status.LoadState();
				Dictionary<string, object> constants = status.Get("constants") as Dictionary<string, object>
					?? new Dictionary<string, object>();
				constants["server"] = server;
				status.Set(new Dictionary<string, object> { { "constants", constants } });
				status.SaveState();
			}

			return new App();
		}

		/// <summary>
		/// Runs one command; returns false once the game has ended.
		/// </summary>
		public static bool Execute(string line)
		{
			string[] words = line.Trim().Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : string.Empty;

			switch (words[0])
			{
				case "wait":
					int frames = (int)Math.Round(double.Parse(rest, Invariant) * 60);
					for (int i = 0; i < frames; i++)
					{
						if (!PlayerLoop.Frame())
						{
							return false;
						}
					}
					return true;
				case "tap":
					string[] xy = rest.Split(' ');
					Input.Tap(Futile.StageToScreen(new Vector2(float.Parse(xy[0], Invariant), float.Parse(xy[1], Invariant))));
					return PlayerLoop.Frame();
				case "type":
					Input.Type(rest);
					return PlayerLoop.Frame();
				case "show":
					Console.Write(Show());
					return true;
				case "quit":
					Application.Quit();
					PlayerLoop.Frame();
					return false;
				case "":
					return true;
				default:
					Console.WriteLine("Unknown command: " + line);
					return true;
			}
		}

		/// <summary>
		/// A line for each node on the stage, in drawing order and indented by depth, then one for
		/// each GUI control drawn in the last frame; positions are the stage's, which tap takes.
		/// </summary>
		public static string Show()
		{
			StringBuilder s = new StringBuilder();
			if (Futile.stage != null)
			{
				ShowNode(s, Futile.stage, 0);
			}

			foreach (GUI.Control c in GUI.drawn)
			{
				Vector2 centre = Futile.ScreenToStage(new Vector2(c.rect.x + c.rect.width / 2f, Screen.height - c.rect.y - c.rect.height / 2f));
				s.AppendLine("GUI " + c.kind + " \"" + c.text + "\" at " + Format(centre)
					+ " size " + Number(c.rect.width / Futile.displayScale) + "x" + Number(c.rect.height / Futile.displayScale));
			}
			return s.ToString();
		}

		private static void ShowNode(StringBuilder s, FNode node, int depth)
		{
			s.Append(new string(' ', depth * 2)).Append(node.GetType().Name);

			FSprite sprite = node as FSprite;
			FLabel label = node as FLabel;
			if (sprite != null)
			{
				s.Append(" " + sprite.element.name);
			}
			else if (label != null)
			{
				s.Append(" \"" + label.text + "\"");
			}

			s.Append(" at " + Format(node.LocalToGlobal(new Vector2(0f, 0f))));

			if (sprite != null)
			{
				s.Append(" size " + Size(node, new Rect(0f, 0f, sprite.element.width, sprite.element.height)));
			}
			else if (label != null)
			{
				s.Append(" size " + Size(node, label.textRect));
			}
			s.AppendLine(" alpha " + Number(node.alpha));

			FContainer container = node as FContainer;
			if (container != null)
			{
				foreach (FNode child in container._childNodes)
				{
					ShowNode(s, child, depth + 1);
				}
			}
		}

		private static string Size(FNode node, Rect r)
		{
			Vector2 min = node.LocalToGlobal(new Vector2(r.x, r.y));
			Vector2 max = node.LocalToGlobal(new Vector2(r.x + r.width, r.y + r.height));
			return Number(max.x - min.x) + "x" + Number(max.y - min.y);
		}

		private static string Format(Vector2 p)
		{
			return "(" + Number(p.x) + ", " + Number(p.y) + ")";
		}

		private static string Number(float f)
		{
			return f.ToString("0.##", Invariant);
		}
	}
}
