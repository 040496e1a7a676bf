/*
 * Plays the in-game view through Game and inspects its nodes on the stage: the plane, the progress
 * bars in the order fuel, time and health, the scrolling particles, and the pause and results
 * screens. Each engine frame advances time by a fixed 1/60 s, so fuel, time and positions change
 * by predictable amounts per frame and per second of Wait.
 */
using System.Collections.Generic;
using System.Linq;
using Valsaza.Lib.JParticle;
using Valsaza.Lib.View;
using Valsaza.View;
using Valsaza.View.Particles;
using Valsaza.View.Screens;
using Xunit;

namespace Valsaza.Tests
{
	public class GameTests
	{
		[Fact]
		public void TapsFlapThePlaneFuelDrainsTimeFillsAndLevelParticlesScrollIn()
		{
			using (Game game = new Game())
			{
				game.Open("Game View");
				game.Wait(0.1);
				Plane plane = game.Nodes<Plane>().Single();
				List<ProgressBar> bars = game.Nodes<ProgressBar>().ToList();
				List<JParticle> particles = game.Nodes<JParticle>().Where(p => !(p is Plane)).ToList();
				float x = particles[0].x;

				float y = plane.y;
				game.Tap(0, 0);
				game.Wait(0.3);
				Assert.True(plane.y > y);
				y = plane.y;
				game.Wait(1);
				Assert.True(plane.y < y);

				// About 1.4 s have passed since the view opened (0.1 + 0.3 + 1), so fuel draining
				// 2 percent a second sits near 97.2, inside 96 to 98.
				Assert.InRange(bars[0].percent, 96f, 98f);
				Assert.InRange(bars[1].percent, 1f, 2f);
				// The level spawns five scenery particles, each a cloud, coin or bird; the first
				// one's x dropping shows they scroll left.
				Assert.Equal(5, particles.Count);
				Assert.All(particles, p => Assert.Contains(p.ParticleName, new[] { "dayCloud", "coin", "bird" }));
				Assert.True(particles[0].x < x);
			}
		}

		[Fact]
		public void CollisionsChangeFuelHealthAndCoinsWithSoundsAndFloatingPoints()
		{
			using (Game game = new Game())
			{
				game.Open("Game View");
				game.Wait(0.05);
				Plane plane = game.Nodes<Plane>().Single();
				List<ProgressBar> bars = game.Nodes<ProgressBar>().ToList();
				FLabel coins = game.Nodes<FLabel>().Single(l => l.text == "0");
				string[] sounds = { "Sound: Damage_4", "Sound: Coin", "Sound: Damage_2" };
				float expectedCoins = 0;

				// Each particle in turn is dropped onto the plane for exactly one frame; the
				// expected bars are the previous values plus that particle's CollisionDamage
				// entries, a missing key counting as zero.
				foreach (JParticle p in game.Nodes<JParticle>().Where(p => !(p is Plane)).ToList())
				{
					Dictionary<string, float> stats = p.CollisionDamage();
					float fuel = bars[0].percent, health = bars[2].percent;
					int labels = game.Nodes<FNode>().Count(n => n.GetType().Name == "PointsLabel");
					game.Printed();
					p.x = plane.x;
					p.y = plane.y;
					game.Frame();

					// Fuel drains 2 percent a second, which is 2/60 per frame at the fixed 1/60 s
					// frame time, on top of any fuel the collision adds or removes; values are
					// compared to three decimal places.
					float drain = 2f / 60f;
					Assert.Equal(fuel - drain + (stats.ContainsKey("fuel") ? stats["fuel"] : 0), bars[0].percent, 3);
					Assert.Equal(health + (stats.ContainsKey("health") ? stats["health"] : 0), bars[2].percent, 3);
					expectedCoins += stats.ContainsKey("coins") ? stats["coins"] : 0;
					// Coins are shown with N0 under the invariant culture Game sets, so 1200 would
					// read 1,200.
					Assert.Equal(expectedCoins.ToString("N0"), coins.text);
					Assert.Equal(labels + 1, game.Nodes<FNode>().Count(n => n.GetType().Name == "PointsLabel"));
					// The sound is picked by the particle's index in the name list: a cloud gives
					// Damage_4, a coin Coin and a bird Damage_2, each at the configured volume.
					string sound = sounds[new[] { "dayCloud", "coin", "bird" }.ToList().IndexOf(p.ParticleName)];
					Assert.Contains(sound + " (volume " + Constants.VOLUME + ")", game.Printed());

					// A second frame with the particle still on the plane must leave health
					// unchanged, so a collision counts once rather than on every overlapping
					// frame; moving it to x = 1000 clears it before the next particle.
					game.Frame();
					Assert.Equal(health + (stats.ContainsKey("health") ? stats["health"] : 0), bars[2].percent, 3);
					p.x = 1000;
				}
			}
		}

		[Fact]
		public void PauseShowsStatsFreezesAndResumesRestartsOrQuits()
		{
			using (Game game = new Game())
			{
				game.Open("Game View");
				game.Wait(0.5);
				game.Tap("pause-normal");
				Assert.Single(game.Nodes<PauseScreen>());
				// After 0.5 s fuel has drained to about 99 percent (100 − 2 × 0.5), with health
				// full and no coins collected.
				Assert.NotNull(game.Find("Fuel: 99%"));
				Assert.NotNull(game.Find("Health: 100%"));
				Assert.NotNull(game.Find("Coins: 0"));
				Assert.Contains("Music stopped", game.Out.ToString());

				Plane plane = game.Nodes<Plane>().Single();
				float y = plane.y;
				game.Wait(0.5);
				// While paused, half a second of frames must not move the plane at all.
				Assert.Equal(y, plane.y);

				game.Tap("resume-n");
				Assert.Empty(game.Nodes<PauseScreen>());
				game.Wait(0.2);
				Assert.NotEqual(y, plane.y);

				GameView view = game.Nodes<GameView>().Single();
				game.Tap("pause-normal");
				game.Tap("restart-level-n");
				// Restart replaces the GameView with a new instance instead of resetting the old
				// one.
				Assert.NotSame(view, game.Nodes<GameView>().Single());

				game.Tap("pause-normal");
				// Clearing the output first ensures the jingle found afterwards is the one that
				// quitting started.
				game.Printed();
				game.Tap("quit-n");
				Assert.Single(game.Nodes<SelectLevelView>());
				Assert.Contains("Music: ValsazaJingle (volume " + Constants.VOLUME + ")", game.Printed());
			}
		}

		[Fact]
		public void ACrashEndsTheGameUnsavedAndAFullTimeBarPassesAndSavesTheLevel()
		{
			using (Listener server = new Listener((path, body) => "{\"cnt\": 0}"))
			using (Game game = new Game(server: server.Json))
			{
				game.Open("Game View");
				// Without taps the plane crashes within three seconds: the trombone plays, results
				// open, nothing is saved for the town and the run is logged with type=2.
				game.Wait(3);
				Assert.Contains("Sound: Sad_Trombone-Sample_Author", game.Out.ToString());
				Assert.Single(game.Nodes<ResultsView>());
				Assert.Null(App.GetStatus("mombasa"));
				Assert.Contains(server.Requests, r => r.Contains("&level=1&points=") && r.Contains("&city=mombasa&type=2"));

				game.Open("Game View");
				game.Frame();
				// Setting the time bar just short of 100 lets the run finish in the next frames,
				// which saves status ok under level_1 results and logs type=1.
				game.Nodes<ProgressBar>().ElementAt(1).percent = 99.99f;
				game.Wait(3);
				Assert.Single(game.Nodes<ResultsView>());
				Dictionary<string, object> town = (Dictionary<string, object>)App.GetStatus("mombasa");
				Dictionary<string, string> saved = (Dictionary<string, string>)((Dictionary<string, object>)town["level_1"])["results"];
				Assert.Equal("ok", saved["status"]);
				Assert.Contains(server.Requests, r => r.Contains("city=mombasa&type=1"));
			}
		}

		[Fact]
		public void CollisionTestScreenBoxesFollowTheParticlesAndThePlane()
		{
			using (Game game = new Game())
			{
				List<JParticle> particles = new List<JParticle> { new Coin(), new Bird() };
				Plane plane = new Plane();
				particles[1].x = 40;
				CollisionTestScreen screen = new CollisionTestScreen();
				Futile.stage.AddChild(screen);
				// InitScreen creates one box per particle and then one for the plane; UpdateScreen
				// copies current positions and sizes onto them, so the moved coin, the bird at x
				// 40 and the plane at y 60 appear in boxes 0, 1 and 2.
				screen.InitScreen(ref particles, plane);

				particles[0].x = 25;
				particles[0].y = -10;
				plane.y = 60;
				screen.UpdateScreen(ref particles, plane);

				List<FSprite> boxes = screen._childNodes.OfType<FSprite>().ToList();
				Assert.Equal(3, boxes.Count);
				Assert.Equal(new[] { 25f, -10f, particles[0].width, particles[0].height }, new[] { boxes[0].x, boxes[0].y, boxes[0].width, boxes[0].height });
				Assert.Equal(40f, boxes[1].x);
				Assert.Equal(new[] { 60f, plane.width }, new[] { boxes[2].y, boxes[2].width });

				Plane other = new Plane();
				Coin coin = new Coin(), near = new Coin();
				other.x = plane.x = coin.x = near.x = 200;
				other.y = coin.y = near.y = 60;
				// Two objects of the same kind placed on the same spot must report an
				// intersection.
				Assert.True(plane.CheckIntersect(other));
				Assert.True(coin.CheckIntersect(near));
			}
		}
	}
}
