/*
 * Walks the menus (loading page, main menu, town and level selection, take-off, settings and
 * leader board) by tapping elements that Game finds by name or fixed stage points. Progress is
 * injected through App.SetStatus with TownProgress, and TabSprites reads a level tab's sprite
 * names to check medals, wings and locks. The last test reopens a data folder to check what
 * persists between runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Valsaza.Status;
using Valsaza.View;
using Xunit;

namespace Valsaza.Tests
{
	public class MenuTests
	{
		[Fact]
		public void StartShowsTheLoadingPageForFiveSecondsThenTheJingleAndTheMainMenu()
		{
			using (Game game = new Game())
			{
				Dictionary<string, string> landscape = (Dictionary<string, string>)App.GetStatus("landscape");
				Assert.Equal("mombasa day level_1", landscape["name"] + " " + landscape["time"] + " " + landscape["level"]);

				// At one second the loading page is still up with its bar on an early frame and no
				// jingle yet; by 5.1 s the jingle has played and the main menu is shown.
				game.Wait(1);
				Assert.NotNull(game.Find("Loading..."));
				Assert.Matches("LoadingBar frame_00[0-7]", game.Screen);
				Assert.DoesNotContain("ValsazaJingle", game.Out.ToString());

				game.Wait(4.1);
				Assert.Contains("Music: ValsazaJingle", game.Out.ToString());
				Assert.Contains("MainMenu", game.Screen);
			}
		}

		[Fact]
		public void MainMenuButtonsOpenTheirViewsAndQuitSavesTheGame()
		{
			using (Game game = new Game())
			{
				game.Wait(5.1);
				game.Tap("play-n");
				Assert.Single(game.Nodes<SelectLevelView>());
				game.Tap("back-normal");
				Assert.Single(game.Nodes<SelectTown>());
				// The town screen's way back to the main menu is tapped by its position.
				game.Tap(-226, -162);
				Assert.Single(game.Nodes<MainMenu>());

				game.Tap("select-city-n");
				Assert.Single(game.Nodes<SelectTown>());
				game.Tap(-226, -162);

				foreach (string button in new[] { "game-settings-n", "leader-board-n" })
				{
					game.Tap(button);
					Assert.NotNull(game.Find("This feature is not available."));
					game.Tap("back-normal");
					Assert.Single(game.Nodes<MainMenu>());
				}

				// The quit button ends the game, so Tap reports false and Dispose skips its own
				// quit; the saved state must then load and keep the server URL the game was
				// started with.
				Assert.False(game.Tap("quit-2-n"));
				GameStatus saved = new GameStatus();
				Assert.True(saved.LoadState());
				Assert.Equal(Game.NoServer, ((Dictionary<string, object>)saved.Get("constants"))["server"]);
			}
		}

		[Fact]
		public void SelectTownPagesThroughTheFourTownsAndPlaysTheOneShown()
		{
			using (Game game = new Game())
			{
				game.Open("Select Town");
				Assert.NotNull(game.Find("Beach Flight"));
				// The first town shows no back arrow at the left paging point.
				Assert.DoesNotContain("back-normal at (-200, 20)", game.Screen);

				foreach (string title in new[] { "Lakeside Pride", "Countryside Joyride", "City Heights" })
				{
					game.Tap(200, 20);
					Assert.NotNull(game.Find(title));
				}
				// After paging to the fourth and last town there is no forward arrow.
				Assert.Null(game.Find("front-normal"));

				// Paging back once from the last town lands on the third, whose eldoret background
				// is shown.
				game.Tap(-200, 20);
				Assert.NotNull(game.Find("Countryside Joyride"));
				Assert.NotNull(game.Find("eldoret-day-bg"));

				game.Tap("paper-plane-right-n");
				Assert.Single(game.Nodes<SelectLevelView>());
				Assert.NotNull(game.Find("eldoret-day-tab-a"));
				Assert.Equal("eldoret", ((Dictionary<string, string>)App.GetStatus("landscape"))["name"]);
			}
		}

		/// <summary>
		/// Builds status for mombasa level_1 as if it had been played, with fuel 50, health 80 and
		/// the given coins and result status.
		/// </summary>
		private static Dictionary<string, object> TownProgress(string coins, string status)
		{
			return new Dictionary<string, object> { { "mombasa", new Dictionary<string, object> { { "level_1",
				new Dictionary<string, object> { { "results", new Dictionary<string, string> {
					{ "fuel", "50" }, { "health", "80" }, { "coins", coins }, { "status", status } } } } } } } };
		}

		/// <summary>
		/// Collects the element names of the tab's own sprite and of every sprite nested in it at
		/// any depth.
		/// </summary>
		private static List<string> TabSprites(Game game, string level)
		{
			SelectLevelTab tab = game.Nodes<SelectLevelTab>().Single(t => (string)t.btnData == level);
			return Futile.StageNodes().Where(n => n == tab || IsIn(n, tab)).OfType<FSprite>().Select(s => s.element.name).ToList();
		}

		private static bool IsIn(FNode node, FContainer container)
		{
			// Walks up the parent chain; reaching a node whose container is null means the node is
			// not inside.
			return node._container != null && (node._container == container || IsIn(node._container, container));
		}

		[Fact]
		public void SelectLevelShowsBestResultsUnlocksTheNextLevelAndTakesOff()
		{
			using (Game game = new Game())
			{
				App.SetStatus(TownProgress("1200", "ok"));
				game.Open("Select Level");

				List<string> level1 = TabSprites(game, "level_1");
				Assert.Contains("medal", level1);
				// A best result of 1200 coins with status ok shows the medal, two active wings and
				// 1,200, unlocks level_2 and keeps level_3 locked.
				Assert.Equal(2, level1.Count(s => s == "wings-active"));
				Assert.NotNull(game.Find("1,200"));
				Assert.DoesNotContain("lock", TabSprites(game, "level_2"));
				Assert.Contains("lock", TabSprites(game, "level_3"));
				Assert.NotNull(game.Find("1"));
				Assert.NotNull(game.Find("3"));

				SelectLevelTab tab = game.Nodes<SelectLevelTab>().Single(t => (string)t.btnData == "level_3");
				FSprite lockSprite = tab._childNodes.OfType<FSprite>().Single(s => s.element.name == "lock");
				// The lock must keep its offset when the tab moves, so it moves with the tab as
				// its child.
				float lockBelow = tab.y - lockSprite.y;
				tab.y += 20;
				Assert.Equal(lockBelow, tab.y - lockSprite.y);

				// Tapping level_2's tab starts take-off and makes level_2 the current level.
				game.Tap(-79, 0);
				Assert.Single(game.Nodes<TakeOffView>());
				Dictionary<string, string> landscape = (Dictionary<string, string>)App.GetStatus("landscape");
				Assert.Equal("mombasa day level_2", landscape["name"] + " " + landscape["time"] + " " + landscape["level"]);

				game.Open("Select Level");
				game.Tap("back-normal");
				Assert.Single(game.Nodes<SelectTown>());
			}
		}

		[Fact]
		public void ALevelOpensTheNextOnlyAboveFiveHundredCoinsAndAFailedOneHasNoMedal()
		{
			using (Game game = new Game())
			{
				App.SetStatus(TownProgress("500", "crashed"));
				game.Open("Select Level");
				// With exactly 500 coins level_2 stays locked, and a crashed result shows an
				// inactive medal without wings.
				Assert.Contains("lock", TabSprites(game, "level_2"));
				Assert.Contains("medal-inactive", TabSprites(game, "level_1"));
				Assert.DoesNotContain("wings-active", TabSprites(game, "level_1"));

				game.Tap(0, 0);
				Assert.Single(game.Nodes<SelectLevelView>());
			}
		}

		[Fact]
		public void TakeOffSpeedsUpTheLandscapeThenThePlaneClimbsIntoTheGame()
		{
			using (Game game = new Game())
			{
				game.Open("Take Off");
				FSprite plane = game.Nodes<FSprite>().Single(s => s.element.name == "plane");
				FSprite tile = game.Nodes<FSprite>().First(s => s.element.name == "mombasa-day-mg");
				float y = plane.y, x = tile.x;

				// For the first second the plane stays put while the landscape scrolls left; by
				// three seconds it climbs, and by nine the game view runs with its music.
				game.Wait(1);
				Assert.Equal(y, plane.y);
				Assert.True(tile.x < x);

				game.Wait(2);
				Assert.True(plane.y > y);

				game.Wait(6);
				Assert.Single(game.Nodes<GameView>());
				Assert.Contains("Music: time-ago", game.Out.ToString());
			}
		}

		[Fact]
		public void OnAndroidTheSettingsFormSetsThePlayersNameAndVolume()
		{
			using (Game game = new Game(RuntimePlatform.Android))
			{
				game.Wait(5.1);
				game.Tap("game-settings-n");
				// A GUI control takes a tap only if it was drawn in the frame before, so one frame
				// is run after opening the form before tapping its controls.
				game.Frame();
				Vector2 slider = game.Find("HorizontalSlider").Value;
				game.Tap("TextArea");
				// The typed text replaces the area's content because the tap gave that area the
				// keyboard.
				game.Run("type Ann");
				Assert.NotNull(game.Find("Ann"));
				// The slider maps a tap linearly, leftValue + (tapX − rect.x) / width ×
				// (rightValue − leftValue); shifting the tap a quarter of 130.56 left of the found
				// point is expected to set the volume to 0.25.
				game.Tap(slider.x - 130.56f / 4, slider.y);
				game.Tap("Save Settings");

				Assert.Equal("Ann", Constants.PLAYER);
				Assert.Equal(0.25f, Constants.VOLUME, 2);
				Assert.Single(game.Nodes<MainMenu>());

				game.Tap("leader-board-n");
				// The leader board title uses the player name just saved.
				Assert.NotNull(game.Find("Ann's Leader Board"));
				Assert.NotNull(game.Find("Username"));
				Assert.NotNull(game.Find("Level"));
				Assert.NotNull(game.Find("Coins"));
				game.Tap("front-normal");
				Assert.Single(game.Nodes<MainMenu>());
			}
		}

		[Fact]
		public void HowToPlayAndTestViewOpenByName()
		{
			using (Game game = new Game())
			{
				App.SetCurrentView("How To Play");
				Assert.NotNull(game.Find("How To Play"));
				game.Tap("front-normal");
				Assert.Single(game.Nodes<MainMenu>());

				App.SetCurrentView("Test View");
				game.Wait(0.1);
				FSprite box = game.Nodes<FSprite>().First(s => s.element.name == "whitebackground");
				Valsaza.View.Particles.Plane plane = game.Nodes<Valsaza.View.Particles.Plane>().Single();
				// The test view draws a box sized to the plane.
				Assert.Equal(plane.width, box.width);
				Assert.Equal(plane.height, box.height);
			}
		}

		[Fact]
		public void ProgressSettingsAndTheDeviceIdSurviveARestart()
		{
			string data;
			string device;
			using (Game game = new Game())
			{
				data = game.Data;
				// The device id read here must come back unchanged after the restart.
				device = Func.GetUniqueID();
				App.SetStatus(TownProgress("900", "ok"));
				Constants.PLAYER = "Zed";
			}

			// Overwriting the name between runs shows the second game loads it from the data
			// folder instead of keeping the static value.
			Constants.PLAYER = "someone else";
			// Disposing the first game ran its quit command; this game reuses the same data
			// folder, so level_2 must still be unlocked.
			using (Game game = new Game(data: data))
			{
				Assert.Equal("Zed", Constants.PLAYER);
				Assert.Equal(device, Func.GetUniqueID());
				game.Open("Select Level");
				Assert.DoesNotContain("lock", TabSprites(game, "level_2"));
			}
		}
	}
}
