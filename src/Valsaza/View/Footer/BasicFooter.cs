/*
 * Builds a bottom navigation strip with a back button at the lower-left and a next button at the
 * lower-right, each 30 px in from its corner. Button releases are relayed through the btnBackClick
 * and btnNextClick events, so the owning view subscribes to those events rather than to the
 * buttons themselves.
 */
namespace Valsaza.View.Footer
{
    public class BasicFooter : FContainer
    {
        public BasicFooter()
        {
            FSprite btnBar = new FSprite("button-bar");
            // Raises the bar by half its height so its bottom edge sits on the screen's bottom
            // edge.
            btnBar.y = -Futile.screen.halfHeight + (btnBar.height / 2f);
            this.AddChild(btnBar);

            FButton btnBack = new FButton("back-normal", "back-active", "back-active", "ClickSound");
            btnBack.x = -Futile.screen.halfWidth + 30f;
            btnBack.y = -Futile.screen.halfHeight + 30f;
            this.AddChild(btnBack);

            FButton btnNext = new FButton("front-normal", "front-active", "front-active", "ClickSound");
            btnNext.x = Futile.screen.halfWidth - 30f;
            btnNext.y = -Futile.screen.halfHeight + 30f;
            this.AddChild(btnNext);

            btnBack.SignalRelease += this.backSignal;
            btnNext.SignalRelease += this.nextSignal;
        }

        public delegate void FooterSignalDelegate(FButton button);

        public event FooterSignalDelegate btnBackClick;

        public event FooterSignalDelegate btnNextClick;

        private void backSignal(FButton btn)
        {
            this.btnBackClick(btn);
        }

        private void nextSignal(FButton btn)
        {
            this.btnNextClick(btn);
        }
    }
}
