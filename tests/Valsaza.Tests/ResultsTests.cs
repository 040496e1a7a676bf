/*
 * Drives the results screen through the shared Game harness and checks how it behaves at the end
 * of a level. ShowResults puts a finished level's landscape, results and plane position into App
 * status and then opens the results view, as the game view would. The tests then wait, tap buttons
 * or read status back. SavedCoins and Landscape read from the same App status that the views write
 * to. Each test owns its Game in a using block, so its state ends with that block.
 */
using System.Collections.Generic;
using System.Linq;
using Valsaza.View;
using Xunit;

namespace Valsaza.Tests
{
	public class ResultsTests
	{
		/// <summary>
		/// Ends a game as the game view does: its results and the plane's place, then the results view.
		/// </summary>
		private static void ShowResults(Game game, string town, string level, string coins, string status)
		{
			game.SetLandscape(town, level);
			// Every result value is a string, including coins, which the view later shows with
			// digit groups, such as "1200" as "1,200".
			App.SetStatus(new Dictionary<string, object> {
				{ "results", new Dictionary<string, string> { { "fuel", "40" }, { "health", "80" }, { "coins", coins }, { "status", status } } },
				{ "plane_position", new Dictionary<string, float> { { "x", -192f }, { "y", 0f } } } });
			App.SetCurrentView("Results View", true);
		}

		private static string SavedCoins(string town, string level)
		{
			Dictionary<string, object> saved = (Dictionary<string, object>)App.GetStatus(town);
			// Passed levels are stored under the town's key as a dictionary of levels, each
			// holding its own results. Null means nothing was saved for that town.
			return saved == null ? null : ((Dictionary<string, string>)((Dictionary<string, object>)saved[level])["results"])["coins"];
		}

		private static string Landscape()
		{
			Dictionary<string, string> d = (Dictionary<string, string>)App.GetStatus("landscape");
			// Joins name, time and level, such as "mombasa day level_2", so a single string can be
			// compared to the expected next level.
			return d["name"] + " " + d["time"] + " " + d["level"];
		}

		[Fact]
		public void ResultsSlowTheLandscapeSlideInTheBarsAndCountUpTheStatsWithWingsAndMedal()
		{
			using (Game game = new Game())
			{
				ShowResults(game, "mombasa", "level_1", "1200", "ok");
				FSprite tile = game.Nodes<FSprite>().First(s => s.element.name == "mombasa-day-mg");
				FSprite bar = game.Nodes<FSprite>().Single(s => s.element.name == "pink-bar-left");
				// Records starting positions. The scroll speed is then compared between two
				// half-second intervals, and the bar must stay still for the first second.
				float x = tile.x, barX = bar.x;
				game.Wait(0.5);
				float early = x - tile.x;
				x = tile.x;
				game.Wait(0.5);
				// A smaller distance in the second half-second means the landscape is slowing
				// down, not stopping at once.
				Assert.True(x - tile.x < early);
				Assert.Equal(barX, bar.x);

				// After five seconds in total, the bar has reached its resting x and the stats
				// have finished counting up.
				game.Wait(4);
				Assert.Equal(-224f, bar.x);
				Assert.NotNull(game.Find("Level Passed!"));
				Assert.NotNull(game.Find("Fuel: 40%"));
				Assert.NotNull(game.Find("Health: 80%"));
				Assert.NotNull(game.Find("Coins: 1,200"));
				// A passed level with 1,200 coins shows two active wings and a medal.
				Assert.Equal(2, game.Nodes<FSprite>().Count(s => s.element.name == "wings-active"));
				Assert.NotNull(game.Find("medal"));
			}
		}

		[Fact]
		public void ResultsButtonsRestartQuitAndPlayTheNextLevel()
		{
			using (Game game = new Game())
			{
				ShowResults(game, "mombasa", "level_1", "100", "crashed");
				// A crashed level has no next-level button and shows only the inactive medal.
				Assert.Null(game.Find("next-level-i"));
				Assert.NotNull(game.Find("medal-inactive"));
				game.Tap("quit-n");
				Assert.Single(game.Nodes<SelectLevelView>());

				ShowResults(game, "mombasa", "level_1", "100", "ok");
				game.Tap("restart-level-n");
				Assert.Single(game.Nodes<GameView>());

				ShowResults(game, "mombasa", "level_1", "100", "ok");
				// The output from this call is thrown away, so the check after the tap reads what
				// the next level printed.
				game.Printed();
				game.Tap("next-level-i");
				Assert.Single(game.Nodes<GameView>());
				Assert.Equal("mombasa day level_2", Landscape());
				Assert.Contains("Music: pulse-a", game.Printed());
			}
		}

		[Fact]
		public void NextLevelRunsThroughTheFourTownsAndStopsAfterTheLastLevel()
		{
			using (Game game = new Game())
			{
				// Each row holds a town, the level just passed in it, and the landscape expected
				// after next-level. This covers the moves between towns and the changes in time of
				// day.
				string[][] steps = {
					new[] { "mombasa", "level_5", "kisumu day level_1" },
					new[] { "eldoret", "level_2", "eldoret sunset level_3" },
					new[] { "eldoret", "level_4", "eldoret night level_5" },
					new[] { "eldoret", "level_5", "nairobi day level_1" } };
				foreach (string[] step in steps)
				{
					ShowResults(game, step[0], step[1], "100", "ok");
					game.Tap("next-level-i");
					Assert.Equal(step[2], Landscape());
				}

				ShowResults(game, "nairobi", "level_5", "100", "ok");
				// Level 5 in nairobi is the last one, so the button is not shown.
				Assert.Null(game.Find("next-level-i"));
			}
		}

		[Fact]
		public void OnlyAPassedLevelIsSavedKeepingTheBestCoins()
		{
			using (Game game = new Game())
			{
				// Crashing with a high coin count saves nothing. A town that has never been passed
				// reads as null.
				ShowResults(game, "kisumu", "level_2", "900", "crashed");
				Assert.Null(SavedCoins("kisumu", "level_2"));

				ShowResults(game, "kisumu", "level_2", "600", "ok");
				Assert.Equal("600", SavedCoins("kisumu", "level_2"));

				// A lower score on a passed level keeps the earlier best of 600. A higher score of
				// 800 replaces it, and saving level_3 leaves level_2 as it was.
				ShowResults(game, "kisumu", "level_2", "300", "ok");
				Assert.Equal("600", SavedCoins("kisumu", "level_2"));

				ShowResults(game, "kisumu", "level_2", "800", "ok");
				Assert.Equal("800", SavedCoins("kisumu", "level_2"));
				ShowResults(game, "kisumu", "level_3", "50", "ok");
				Assert.Equal("800", SavedCoins("kisumu", "level_2"));
			}
		}

		[Fact]
		public void ShareSignsInFirstThenPostsTheStory()
		{
			// The stub server answers the login path with success and every other path with a zero
			// count. It records each request for the checks below.
			using (Listener server = new Listener((path, body) => path.EndsWith("fb-login") ? "{\"ok\": true}" : "{\"cnt\": 0}"))
			using (Game game = new Game(server: server.Json))
			{
				ShowResults(game, "mombasa", "level_1", "1200", "ok");
				game.Wait(5);
				game.Tap("facebook");
				// The first tap only signs in. It must send a login request that carries a profile
				// id, and no story is posted yet.
				Assert.Contains(server.Requests, r => r.StartsWith("POST /json/fb-login") && r.Contains("profileId"));
				Assert.DoesNotContain("Story posted", game.Out.ToString());

				game.Tap("facebook");
				// Once signed in, a second tap posts the story with the coins in grouped form. The
				// facebook button is then no longer at its place on the screen.
				Assert.Contains("Story posted to FACEBOOK: I just picked 1,200 coins in #ValsazaJetter", game.Out.ToString());
				Assert.DoesNotContain("facebook at (-214, 117)", game.Screen);
			}
		}
	}
}
