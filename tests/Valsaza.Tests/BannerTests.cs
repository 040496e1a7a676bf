/*
 * Drives the banner views against a Listener whose answer function plays the server, then checks
 * both the requests the game posted and what the screen shows. Each test opens a view through
 * Game.Open and runs one frame so the banner's request is made and answered, then finds or taps
 * elements by name. Listener records bodies URL-decoded, so the asserts can match raw JSON, quotes
 * and braces in the posted fields.
 */
using System.Linq;
using Xunit;

namespace Valsaza.Tests
{
	public class BannerTests
	{
		[Fact]
		public void TheBannerPostsALogAndOffersLoginForACount()
		{
			using (Listener server = new Listener((path, body) => "{\"cnt\": 3}"))
			using (Game game = new Game(server: server.Json))
			{
				game.Open("Main Menu");
				game.Frame();
				// Before any login the log request carries an empty fbId.
				Assert.Contains(server.Requests, r => r.StartsWith("POST /json/log hash=YOUR_APP_HASH&fbId=&device="));
				Assert.NotNull(game.Find("Claim 3 vouchers."));
				Assert.NotNull(game.Find("Login"));
				Assert.NotNull(game.Find("facebook"));
			}
		}

		[Fact]
		public void TheBannerListsVouchersThatLinkToBookingAndClose()
		{
			// Range(3, 9) yields levels 3 through 11, so the answer lists 2 + 9 = 11 vouchers, the
			// count the banner text must show.
			string more = string.Concat(Enumerable.Range(3, 9).Select(i => ", \"nairobi level " + i + "\""));
			using (Listener server = new Listener((path, body) => "{\"vouchers\": [\"mombasa level 1\", \"kisumu level 2\"" + more + "]}"))
			using (Game game = new Game(server: server.Json))
			{
				game.Open("Select Town");
				game.Frame();
				Assert.NotNull(game.Find("You have 11 vouchers."));
				Assert.NotNull(game.Find("Show"));

				game.Tap("medal-inactive");
				Assert.NotNull(game.Find("nairobi level 11"));
				Assert.NotNull(game.Find("vouchers_display"));
				Assert.NotNull(game.Find("mombasa level 1"));
				Assert.NotNull(game.Find("kisumu level 2"));

				game.Tap("click.here");
				// The booking link goes through Application.OpenURL, which here prints "Open URL:
				// " plus the address, so the captured console output carries it.
				Assert.Contains("Open URL: http://www.booking.example/en/how-to-book/booking-online", game.Out.ToString());

				game.Tap("close");
				Assert.Null(game.Find("vouchers_display"));
				Assert.Null(game.Find("mombasa level 1"));
				Assert.Null(game.Find("nairobi level 11"));
				Assert.Null(game.Find("click.here"));
			}
		}

		[Fact]
		public void TheBannerShowsAConnectionErrorWithoutTheServer()
		{
			using (Game game = new Game())
			{
				game.Open("Select Level");
				game.Frame();
				Assert.NotNull(game.Find("Connection Error"));
			}
		}

		[Fact]
		public void LoginFromTheBannerPostsTheProfileAndLaterLogsCarryItsId()
		{
			using (Listener server = new Listener((path, body) => path.EndsWith("fb-login") ? "{\"ok\": true}" : "{\"cnt\": 0}"))
			using (Game game = new Game(server: server.Json))
			{
				game.Open("Main Menu");
				game.Frame();
				game.Tap("facebook");
				Assert.Contains(server.Requests, r => r.StartsWith("POST /json/fb-login hash=YOUR_APP_HASH&fbObj={\"provider\":\"facebook\",\"profileId\":\"local-"));

				// Opening Main Menu again makes the banner post its log again; its fbId must now
				// start with the same local- prefix as the profileId sent at login.
				game.Open("Main Menu");
				Assert.Contains(server.Requests, r => r.StartsWith("POST /json/log hash=YOUR_APP_HASH&fbId=local-"));
			}
		}
	}
}
