/*
 * Bottom strip like the other footers, but with only a next button at the lower-right. Its release
 * is relayed through btnNextClick, which HowToPlay and LeaderBoardView use to return to the main
 * menu.
 */
namespace Valsaza.View.Footer
{
    public class ResultsFooter : FContainer
    {
        public ResultsFooter()
        {
            FSprite btnBar = new FSprite("button-bar");
            btnBar.y = -Futile.screen.halfHeight + (btnBar.height / 2f);
            this.AddChild(btnBar);

            FButton btnNext = new FButton("front-normal", "front-active", "front-active", "ClickSound");
            btnNext.x = Futile.screen.halfWidth - 30f;
            btnNext.y = -Futile.screen.halfHeight + 30f;
            this.AddChild(btnNext);

            btnNext.SignalRelease += this.nextSignal;
        }

        public delegate void FooterSignalDelegate(FButton button);

        public event FooterSignalDelegate btnNextClick;

        private void nextSignal(FButton btn)
        {
            this.btnNextClick(btn);
        }
    }
}
