/*
 * Builds the pause overlay: the constructor formats the fuel, coins and health entries of the
 * caller's dictionary in place, then draws the background and logos. It fills a stats panel from
 * those entries and stacks three buttons beneath it. ResultsPane returns the panel's bottom edge,
 * which PlaceBtns uses as the line the buttons hang from, so the panel must be placed first. Each
 * button raises Destroy with a target view name, which is empty for resume.
 */
using System.Collections.Generic;
using Valsaza.View.Partial;

namespace Valsaza.View.Screens {
    /// <inheritdoc />
    public class PauseScreen : FContainer
	{
		public delegate void SignalDelegate(string n);
		public event SignalDelegate Destroy;

		/// <summary>
		/// All three keys must be present, or the indexer throws KeyNotFoundException.
		/// </summary>
		public PauseScreen(Dictionary<string, string> d)
		{
			d ["fuel"] = Func.NumberFormat (d ["fuel"], 0) + "%";
			d ["coins"] = Func.NumberFormat (d ["coins"], 0);
			d ["health"] = Func.NumberFormat (d ["health"], 0) + "%";

			this.PlaceBG ();
			this.PlaceBtns (this.ResultsPane (ref d));
		}

		private void PlaceBG ()
		{
			FSprite bg = new FSprite ("main_menu_bg");
			bg.rotation = 180;
			AddChild (bg);

			new First100(this.AddChild, this.RemoveChild, "right");

			FSprite valsaza = new FSprite ("gameLogo-2");
			valsaza.x = valsaza.width / 2 + 10 - Futile.screen.halfWidth;
			valsaza.y = valsaza.height / 2 + 10 - Futile.screen.halfHeight;
			AddChild (valsaza);
			
			FSprite title = new FSprite ("gameLogo");
			title.scale = (0.65f);
			title.x = Futile.screen.halfWidth - title.width / 2 - 20;
			title.y = 0;
			AddChild (title);
		}

		private float ResultsPane (ref Dictionary<string,string> d)
		{
			//Container bg
			FSprite medal; 

			// The medal is never added to the container; only its height is used, to keep space
			// free above the panel.
			medal = new FSprite ("medal");

			FSprite sdisp = new FSprite ("stats_display");
			sdisp.x = sdisp.width / 2 + 20 - Futile.screen.halfWidth;
			sdisp.y = Futile.screen.halfHeight - medal.height - sdisp.height/2 - 15;
			AddChild (sdisp);

			//Container labels
			FLabel fuel = new FLabel ("Marvel", "Fuel: " + d ["fuel"]);
			AddChild (fuel);
			FLabel health = new FLabel ("Marvel", "Health: " + d ["health"]);
			AddChild (health);
			FLabel coins = new FLabel ("Marvel", "Coins: " + d ["coins"]);
			AddChild (coins);
			
			// Fuel's top edge meets the panel's top, and each later label sits 5 units under the
			// one before. All three are left-aligned 5 units inside the panel.
			fuel.y = sdisp.y + sdisp.height / 2 - fuel.textRect.height / 2;
			health.y = fuel.y - fuel.textRect.height / 2 - health.textRect.height/ 2 - 5;
			coins.y = health.y - health.textRect.height / 2 - coins.textRect.height/ 2 -5;
			health.x = sdisp.x - sdisp.width / 2 + health.textRect.width / 2 + 5;
			coins.x = sdisp.x - sdisp.width / 2 + coins.textRect.width / 2 + 5;
			fuel.x = sdisp.x - sdisp.width / 2 + fuel.textRect.width / 2 + 5;

			return sdisp.y - sdisp.height / 2;
		}

		private void PlaceBtns(float gutter)
		{
			FButton resume = new FButton("resume-n", "resume-a", "resume-a", "ClickSound");
			resume.SignalRelease += this.resumeBtnRelease;
			AddChild(resume);

			FButton restart = new FButton ("restart-level-n", "restart-level-a", "restart-level-a", "ClickSound");
			restart.SignalRelease += this.restartBtnRelease;
			AddChild (restart);
			
			FButton quit = new FButton ("quit-n", "quit-a", "quit-a", "ClickSound");
			quit.SignalRelease += this.menuBtnRelease;
			AddChild (quit);
			
			resume.x = resume.sprite.width / 2 + 20 - Futile.screen.halfWidth;
			// Resume hangs 5 units below the panel's bottom edge, and each later button sits 5
			// units below the previous one.
			resume.y = gutter - resume.sprite.height / 2 - 5;

			restart.x = restart.sprite.width / 2  + 20 - Futile.screen.halfWidth;
			restart.y = resume.y - resume.sprite.height / 2 - restart.sprite.height / 2 - 5;

			quit.x = quit.sprite.width / 2  + 20 - Futile.screen.halfWidth;
			quit.y = restart.y - restart.sprite.height / 2 - quit.sprite.height / 2 - 5;
		}

		private void resumeBtnRelease(FButton btn) {
			// The null check skips raising the event when nothing has subscribed.
			if (Destroy != null)
				Destroy (string.Empty);
		}

		private void restartBtnRelease (FButton btn)
		{	
			if (Destroy != null) {
				Destroy ("Game View");
			}
		}

		private void menuBtnRelease (FButton btn)
		{
			if (Destroy != null) {
				Destroy("Select Level");
			}
		}
	}
}
