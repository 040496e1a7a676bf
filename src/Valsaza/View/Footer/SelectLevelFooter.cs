/*
 * Bottom strip with only a back button at the lower-left, 30 px in from the corner. Its release is
 * relayed to subscribers of btnBackClick, so the owning view decides where back leads.
 */
namespace Valsaza.View.Footer
{
    public class SelectLevelFooter : FContainer
    {
        public SelectLevelFooter()
        {
            FSprite btnBar = new FSprite("button-bar");
            btnBar.y = -Futile.screen.halfHeight + (btnBar.height / 2f);
            this.AddChild(btnBar);

            FButton btnBack = new FButton("back-normal", "back-active", "back-active", "ClickSound");
            btnBack.x = -Futile.screen.halfWidth + 30f;
            btnBack.y = -Futile.screen.halfHeight + 30f;
            this.AddChild(btnBack);

            btnBack.SignalRelease += this.backSignal;
        }

        public delegate void FooterSignalDelegate(FButton button);

        public event FooterSignalDelegate btnBackClick;

        private void backSignal(FButton btn)
        {
            this.btnBackClick(btn);
        }
    }
}
