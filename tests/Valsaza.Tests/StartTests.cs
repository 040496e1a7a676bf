using Xunit;

namespace Valsaza.Tests
{
	public class StartTests
	{
		[Fact]
		public void LoadingPageShowsForFiveSecondsThenTheJingleAndTheMainMenu()
		{
			using (Game game = new Game())
			{
				game.Wait(1);
				Assert.Contains("LoadingPage", game.Screen);
				Assert.NotNull(game.Find("Loading..."));
				Assert.Matches("LoadingBar frame_00[0-7]", game.Screen);
				Assert.DoesNotContain("ValsazaJingle", game.Out.ToString());

				game.Wait(4.1);
				Assert.Contains("Music: ValsazaJingle", game.Out.ToString());
				Assert.Contains("MainMenu", game.Screen);
				Assert.NotNull(game.Find("play-n"));
			}
		}
	}
}
