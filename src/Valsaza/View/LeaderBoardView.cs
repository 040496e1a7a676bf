/*
 * Draws the leader board screen: a static daytime Nairobi skyline, a title naming the player from
 * Constants.PLAYER and a row of column headings. The footer's next button leads back to the main
 * menu. The factory creates this view only on Android; elsewhere the same name produces
 * FeatureScreenView.
 */
namespace Valsaza.View
{
    using Valsaza.Lib.View;
    using Valsaza.Lib.View.Background;
    using Valsaza.View.Background;
    using Valsaza.View.Factory;
    using Valsaza.View.Footer;

    public class LeaderBoardView : IView
    {
        public LeaderBoardView()
            : base("Leader Board")
        {
        }

        public override void LoadView()
        {
            Landscape bg = new NairobiSkyline("day");
            bg.SetParameters(new System.Collections.Generic.Dictionary<string, string> { { "static", "true" } });
            this.AddChild(bg);

            FSprite title = new FSprite("title-bg");
            title.y = Futile.screen.halfHeight - title.height;
            this.AddChild(title);

            FLabel lblTitle = new FLabel("Corbel", Constants.PLAYER + "'s Leader Board");
            lblTitle.x = Futile.screen.halfWidth - 5f - (lblTitle.textRect.width / 2f);
            lblTitle.y = title.y + 3; //// yes - lables will never be sized the same as sprites.
            this.AddChild(lblTitle);

            FSprite barBg = new FSprite("button-bar");
            barBg.y = -Futile.screen.halfHeight + (barBg.height / 2f);
            this.AddChild(barBg);

            ResultsFooter footer = new ResultsFooter();
            footer.btnNextClick += this.btnNextClick;
            this.AddChild(footer);

            // The heading row sits 5 px below the lower edge of the title bar.
            float headerY = title.y - (title.height / 2f) - 5f;
            FLabel lblUser = new FLabel("Cicle", "Username");
            FLabel lblLevel = new FLabel("Cicle", "Level");
            FLabel lblCoins = new FLabel("Cicle", "Coins");
            lblUser.y = lblLevel.y = lblCoins.y = headerY;
            // Level stays centred at x 0, and Username and Coins are placed on either side with 15
            // px gaps. Example: Level 40 wide and Username 80 wide put Username's centre at -20 -
            // 40 - 15 = -75.
            lblUser.x = lblLevel.x - (lblLevel.textRect.width / 2f) -
                (lblUser.textRect.width / 2f) - 15f;
            lblCoins.x = lblLevel.x + (lblLevel.textRect.width / 2f) +
                (lblCoins.textRect.width / 2f) + 15f;

            this.AddChild(lblLevel);
            this.AddChild(lblCoins);
            this.AddChild(lblUser);
        }

        public void btnNextClick(FButton btn)
        {
            App.SetCurrentView("Main Menu");
        }
    }
}
