/*
 * Builds the screen shown in place of features not offered on the current platform: a static
 * landscape, decorative bars and logos, a fixed message and a back button. Everything is created
 * in LoadView and nothing is kept in fields. The only interaction is the back button, whose
 * release returns to the main menu.
 */
namespace Valsaza.View
{
    using System.Collections.Generic;
    using Valsaza.Lib.View;
    using Valsaza.Lib.View.Background;
    using Valsaza.View.Factory;
    using UnityEngine;

    public class FeatureScreenView : IView
    {
        public FeatureScreenView()
            : base("Feature Screen")
        {
        }

        public override void LoadView()
        {
            // Reads the app-wide "landscape" status, the same one GameView reads, and casts it to
            // a string dictionary to pick the backdrop.
            Landscape bg = LandscapeFactory.GetLandscape((Dictionary<string, string>)App.GetStatus(
                                                                                               "landscape"));
            // Parameters are passed as strings: the backdrop is made static and its bottom gutter
            // removed.
            bg.SetParameters(new Dictionary<string, string> { { "static", "true" }, { "gutter", "0" } });
            this.AddChild(bg);

            FSprite barB = new FSprite("button-bar");
            this.AddChild(barB);

            FSprite leftBar = new FSprite("pink-bar-left");
            // Sprites are placed by their centre, so half the width minus halfWidth puts this bar
            // flush against the left screen edge.
            leftBar.x = (leftBar.width / 2f) - Futile.screen.halfWidth;
            this.AddChild(leftBar);

            FSprite logo1 = new FSprite("gameLogo-2");
            logo1.y = (Futile.screen.halfHeight - (logo1.height / 2f)) - 10f;
            logo1.x = (logo1.width / 2f) + 10f - Futile.screen.halfWidth;
            this.AddChild(logo1);

            FSprite rightBar = new FSprite("pink-bar-right");
            // Mirror of the left bar: flush with the right edge, then pushed 2 px further out.
            rightBar.x = (Futile.screen.halfWidth - (rightBar.width / 2f)) + 2F;
            this.AddChild(rightBar);

            FSprite logo = new FSprite("gameLogo");
            logo.x = Futile.screen.halfWidth - (logo.width / 2f);
            logo.y = 20f;
            this.AddChild(logo);

            FLabel lblMsg = new FLabel("Cicle", "This feature is not available.");
            // The button bar and the message share one y: half a text height plus 5 px below the
            // lower edge of the logo, which sits at y 20.
            barB.y = lblMsg.y =
                (logo.y - (logo.height / 2f)) - lblMsg.textRect.height / 2f - 5f;
            lblMsg.x = 40f;
            this.AddChild(lblMsg);

            FButton btn = new FButton("back-normal", "back-active", "back-active", "ClickSound");
            // Places the back button 30 px in from the bottom-left corner.
            btn.x = -Futile.screen.halfWidth + 30;
            btn.y = -Futile.screen.halfHeight + 30;
            btn.SignalRelease += this.BackBtnReleased;
            this.AddChild(btn);
        }

        private void BackBtnReleased(FButton btn)
        {
            App.SetCurrentView("Main Menu");
        }
    }
}
