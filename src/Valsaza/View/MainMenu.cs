/*
 * Builds the main menu once in LoadView: a background, the First 100 corner banner, two logos and
 * five buttons. Each button's release handler either switches to another view by name or quits the
 * application. Positions use Futile screen coordinates, with the origin at the screen centre.
 */
using UnityEngine;


using Valsaza.View.Factory;
using Valsaza.View.Particles;
using Valsaza.Lib.JParticle;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.JParticle.Animate;
using Valsaza.Lib.View.Background;
using Valsaza.Lib.View;

namespace Valsaza.View
{
    public class MainMenu: IView
    {
        public MainMenu(): base("Main Menu") { }

        public override void LoadView()
        {
            FSprite bg = new FSprite("main_menu_bg");
            AddChild(bg);

            Partial.First100 f100 = new Partial.First100(this.AddChild, this.RemoveChild, "right");
            FSprite logo = new FSprite("gameLogo");
            logo.scale = 0.75f;
            // Puts the logo's left edge 20 units in from the left screen edge, since its centre is
            // half its width plus 20 past -halfWidth.
            logo.x = logo.width / 2 + 20 - Futile.screen.halfWidth;
            AddChild(logo);

            FSprite logo2 = new FSprite("gameLogo-2");
            // Puts the second logo in the bottom-right corner, with its right edge 10 units in
            // from the right and its bottom edge 10 units above the bottom.
            logo2.x = Futile.screen.halfWidth - logo2.width / 2 -10;
            logo2.y = logo2.height / 2 + 10 - Futile.screen.halfHeight;
            AddChild(logo2);

            FButton playButton = new FButton("play-n", "play-h", "play-h", "ClickSound");
            playButton.SignalRelease += HandlePlayButtonRelease;
            AddChild(playButton);

            FButton selectCity = new FButton("select-city-n", "select-city-h", "select-city-h", "ClickSound");
            selectCity.SignalRelease += HandleSelectCityButtonRelease;
            AddChild(selectCity);

            FButton quit = new FButton("quit-2-n", "quit-2-h", "quit-2-h", "ClickSound");
            quit.SignalRelease += HandleQuitButtonRelease;
            AddChild(quit);

            FButton leader = new FButton("leader-board-n", "leader-board-a", "leader-board-a", "ClickSound");
            leader.SignalRelease += HandleLeaderButtonRelease;
            AddChild(leader);

            FButton settings = new FButton("game-settings-n", "game-settings-a", "game-settings-a", "ClickSound");
            settings.SignalRelease += HandleSettingsButtonRelease;
            AddChild(settings);

            // All five buttons first share one centre x. With a halfWidth of 480 and a 200-wide
            // select-city sprite that is 280, so select-city's right edge lands at 380.
            playButton.x = settings.x = leader.x = quit.x = selectCity.x = Futile.screen.halfWidth - selectCity.sprite.width;
            // Leader and settings are then shifted so their right edges line up with
            // select-city's. A 100-wide leader gets 480 - 50 - 100 = 330, which puts its right
            // edge at 380.
            leader.x = Futile.screen.halfWidth - leader.sprite.width / 2 - selectCity.sprite.width / 2;
            settings.x = Futile.screen.halfWidth - settings.sprite.width / 2 - selectCity.sprite.width / 2;

            // The buttons stack downward from y 45 with a 10-unit gap between neighbouring edges.
            // Two 60-tall buttons give selectCity.y = 45 - 30 - 30 - 10 = -25.
            playButton.y = 45;
            selectCity.y = playButton.y-playButton.sprite.height / 2-selectCity.sprite.height / 2-10;
            quit.y = selectCity.y - selectCity.sprite.height / 2 - quit.sprite.height / 2 - 10;
            settings.y = quit.y - quit.sprite.height / 2 - settings.sprite.height / 2 - 10;
            leader.y = settings.y - settings.sprite.height / 2 - leader.sprite.height / 2 - 10;
        }

        private void HandlePlayButtonRelease(FButton button)
        {
            App.SetCurrentView("Select Level");
        }
        private void HandleSelectCityButtonRelease(FButton button)
        {
            App.SetCurrentView("Select Town");
        }
        private void HandleLeaderButtonRelease(FButton button)
        {
            App.SetCurrentView("Leader Board");
        }
        private void HandleSettingsButtonRelease(FButton button)
        {
            App.SetCurrentView("Save User");
        }
        private void HandleQuitButtonRelease(FButton button)
        {
            Application.Quit();
        }
    }    
}
