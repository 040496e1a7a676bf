/*
 * Checks the building blocks under the views on their own: the plane's vertical and horizontal
 * motion, the progress bar, landscape parameters and terminal-velocity signalling, saved status
 * and constants, number formatting, and the device id. The motion tests call Move directly and
 * compare positions with hand-worked numbers. The other tests need a Game, which supplies the
 * stage, the data folder and controlled time through Wait. Each test creates its own objects, and
 * the tests share no state.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.View;
using Valsaza.Lib.View.Background;
using Valsaza.Status;
using Xunit;

namespace Valsaza.Tests
{
	public class RuleTests
	{
		[Fact]
		public void FlappyFallsWithGravityAndStopsAtItsBoundary()
		{
			Flappy flappy = new Flappy(new Dictionary<string, float> { { "gravity", 160 }, { "boundary", 50 } });
			// With gravity 160 and a step of 0.1, velocity falls by 16 per step before the move: 0
			// - 16*0.1 = -1.6, then -1.6 - 32*0.1 = -4.8.
			Vector2 p = flappy.Move(new Vector2(0, 0), 0.1f);
			Assert.Equal(-1.6f, p.y, 4);
			p = flappy.Move(p, 0.1f);
			Assert.Equal(-4.8f, p.y, 4);

			flappy = new Flappy(new Dictionary<string, float> { { "velocity", 1000 }, { "boundary", 50 } });
			// An upward speed of 1000 would move from 40 to 140 in one step, but the boundary
			// holds y at 50. The next step starts its fall from 50.
			p = flappy.Move(new Vector2(0, 40), 0.1f);
			Assert.Equal(50f, p.y);
			p = flappy.Move(p, 0.1f);
			Assert.Equal(48.4f, p.y, 4);

			// Once Status is false, Move returns the same height.
			flappy.Status = false;
			Assert.Equal(48.4f, flappy.Move(p, 0.1f).y, 4);
		}

		[Fact]
		public void HorizontalAcceleratesToItsTerminalVelocityAndHoldsIt()
		{
			Horizontal h = new Horizontal(new Dictionary<string, float> { { "acceleration", 100 }, { "maxVelocity", 150 }, { "velocity", 100 } });
			// Velocity is raised before the move: 100 + 100*0.4 = 140, and 140*0.4 = 56. In the
			// next step, 140 + 100 = 240 is capped at 150, so x = 56 + 150 = 206.
			Vector2 p = h.Move(new Vector2(0, 0), 0.4f);
			Assert.Equal(56f, p.x, 4);
			p = h.Move(p, 1f);
			Assert.Equal(206f, p.x, 4);

			Horizontal steady = new Horizontal(new Dictionary<string, float> { { "velocity", -126 } });
			// With no acceleration, the given velocity holds: -126 * 2 = -252.
			Assert.Equal(-252f, steady.Move(new Vector2(0, 0), 2f).x, 4);
		}

		[Fact]
		public void ProgressBarClampsAndShowsItsMaskAtOrBelowThirtyPercent()
		{
			using (Game game = new Game())
			{
				ProgressBar bar = new ProgressBar();
				// Values outside 0 to 100 are clamped to that range when set.
				bar.percent = 150;
				Assert.Equal(100f, bar.percent);
				bar.percent = -5;
				Assert.Equal(0f, bar.percent);

				bar.percent = 50;
				List<string> shown = bar._childNodes.OfType<FSprite>().Select(s => s.element.name).ToList();
				Assert.Equal(new[] { "progress-bg", "progress-fg" }, shown);
				FSprite fg = (FSprite)bar._childNodes[1];
				Assert.Equal(32f, fg.width);
				Assert.Equal(-16f, fg.x);

				// At 30 percent the foreground sprite is replaced by the hg sprite, so that mask
				// shows at or below this value.
				bar.percent = 30;
				shown = bar._childNodes.OfType<FSprite>().Select(s => s.element.name).ToList();
				Assert.Equal(new[] { "progress-bg", "progress-hg" }, shown);
			}
		}

		[Fact]
		public void LandscapeParametersAreSetAndRead()
		{
			using (Game game = new Game())
			{
				Landscape l = new Landscape("town", new Dictionary<string, string> {
					{ "background", "sky" }, { "middleground", "hills" }, { "direction", "right" }, { "maxVelocity", "40" } });
				// Static falls back to false when it is not given. The maxVelocity of "40" that
				// was set reads back as "10", and keys that were never set read back as null.
				Assert.Equal("sky hills right false 10", string.Join(" ", new[] { "background", "middleground", "direction", "static", "maxVelocity" }.Select(l.GetParameter)));
				Assert.Null(l.GetParameter("foreground"));
				Assert.Null(l.GetParameter("velocity"));

				// SetParameters changes only the keys it is given, and each can be read back as
				// set.
				l.SetParameters(new Dictionary<string, string> { { "static", "true" }, { "accel", "-2" }, { "maxVelocity", "3" } });
				Assert.Equal("true -2 3", l.GetParameter("static") + " " + l.GetParameter("accel") + " " + l.GetParameter("maxVelocity"));
			}
		}

		[Fact]
		public void LandscapeSignalsOnceWhenItReachesItsTerminalVelocity()
		{
			using (Game game = new Game())
			{
				Landscape l = new Landscape("town", new Dictionary<string, string> {
					{ "middleground", "hills" }, { "foreground", "road" }, { "accel", "1" }, { "maxVelocity", "10" }, { "velocity", "0" } });
				// The landscape is added to the stage so that the waits below move its tiles.
				Futile.stage.AddChild(l);
				int signals = 0;
				l.TerminalVelocity += () => signals++;
				FSprite tile = (FSprite)l._childNodes[0];
				float x = tile.x;

				// The tile moves during the first 1.9 seconds without a signal. The signal comes
				// between 1.9 and 2.1 seconds and does not come again while speed stays at the
				// limit.
				game.Wait(1.9);
				Assert.Equal(0, signals);
				Assert.True(tile.x < x);
				game.Wait(0.2);
				Assert.Equal(1, signals);
				game.Wait(1);
				Assert.Equal(1, signals);

				// Setting static stops the scroll, so the tile's x stays fixed.
				l.SetParameters(new Dictionary<string, string> { { "static", "true" } });
				x = tile.x;
				game.Wait(0.5);
				Assert.Equal(x, tile.x);
			}
		}

		[Fact]
		public void GameStatusAndConstantsSaveAndRestore()
		{
			using (Game game = new Game())
			{
				GameStatus status = new GameStatus("test.dat");
				// A file that was never saved fails to load and does not throw.
				Assert.False(status.LoadState());
				status.Set(new Dictionary<string, object> { { "a", "1" }, { "b", new Dictionary<string, float> { { "x", 2f } } } });
				// A second Set overwrites "a" and leaves "b" in place. The reload shows "3" and
				// the nested dictionary.
				status.Set(new Dictionary<string, object> { { "a", "3" } });
				Assert.True(status.SaveState());

				GameStatus loaded = new GameStatus("test.dat");
				Assert.True(loaded.LoadState());
				Assert.Equal("3", loaded.Get("a"));
				Assert.Equal(2f, ((Dictionary<string, float>)loaded.Get("b"))["x"]);
				Assert.True(loaded.Unset("a"));
				Assert.Null(loaded.Get("a"));

				File.WriteAllText(Path.Combine(game.Data, "bad.dat"), "not a status");
				// A file that does not hold status data also fails to load.
				Assert.False(new GameStatus("bad.dat").LoadState());

				Constants.PLAYER = "Kim";
				Constants.VOLUME = 0.8f;
				// Save stores the current constants, and Set brings them back over later changes.
				// The server stays at the harness's no-server value.
				Constants.Save();
				Constants.PLAYER = "Lee";
				Constants.VOLUME = 0.1f;
				Constants.Set();
				Assert.Equal("Kim", Constants.PLAYER);
				Assert.Equal(0.8f, Constants.VOLUME);
				Assert.Equal(Game.NoServer, Constants.SERVER);

				// With the saved "constants" entry removed, Set has nothing to restore, so PLAYER
				// keeps its current value.
				App.UnsetStatus("constants");
				Constants.PLAYER = "Lee";
				Constants.Set();
				Assert.Equal("Lee", Constants.PLAYER);
			}
		}

		[Fact]
		public void NumbersAreFormattedWithGroupsAndTheDeviceIdIsKept()
		{
			using (Game game = new Game())
			{
				// With no digit count given, "1234.4" is rounded to a whole number. A count of -2
				// keeps two decimals.
				Assert.Equal("1,234", Func.NumberFormat("1234.4"));
				Assert.Equal("1,234.50", Func.NumberFormat(1234.5, -2));

				string id = Func.GetUniqueID();
				Assert.Matches("^(English|Unknown)-Android-[0-9A-F]+-[0-9A-F]+-[0-9A-F]+-[0-9A-F]+$", id);
				// Calling it twice gives the same id.
				Assert.Equal(id, Func.GetUniqueID());

				// Past int.MaxValue microseconds of game time the id and a banner still work.
				game.Wait(2150);
				// int.MaxValue microseconds is about 2147.5 seconds, so this 2150-second wait goes
				// just past it.
				Assert.Equal(id, Func.GetUniqueID());
				game.Open("Select Town");
				Assert.NotNull(game.Find("Beach Flight"));
			}
		}
	}
}
