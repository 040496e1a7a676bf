/*
 * Shows the how-to-play screen: a static daytime Mombasa skyline, a title bar and a footer whose
 * next button returns to the main menu. Everything is built in LoadView, and the backdrop is the
 * only state kept.
 */
namespace Valsaza.View
{
    using System.Collections.Generic;
    using Valsaza.Lib.View;
    using Valsaza.Lib.View.Background;
    using Valsaza.View.Factory;
    using Valsaza.View.Footer;
    using UnityEngine;

    public class HowToPlay : IView
    {
        private Landscape _bg;

        public HowToPlay()
            : base("How To Play")
        {
        }

        public override void LoadView()
        {
            this._bg = new Background.MombasaSkyline("day");
            this._bg.SetParameters(new Dictionary<string, string> { { "static", "true" } });
            this.AddChild(this._bg);

            FSprite title = new FSprite("title-bg");
            title.y = Futile.screen.halfHeight - title.height;
            this.AddChild(title);

            FLabel lblTitle = new FLabel("Corbel", "How To Play");
            // Right-aligns the title 5 px from the screen's right edge.
            lblTitle.x = Futile.screen.halfWidth - 5f - (lblTitle.textRect.width / 2f);
            lblTitle.y = title.y + 3; //// yes - lables will never be sized the same as sprites.
            this.AddChild(lblTitle);

            FSprite barBg = new FSprite("button-bar");
            barBg.y = -Futile.screen.halfHeight + (barBg.height / 2f);
            this.AddChild(barBg);

            ResultsFooter footer = new ResultsFooter();
            // The footer relays its next button here; this view has no back button.
            footer.btnNextClick += this.btnNextClick;
            this.AddChild(footer);
        }

        public void btnNextClick(FButton btn)
        {
            App.SetCurrentView("Main Menu");
        }
    }
}
