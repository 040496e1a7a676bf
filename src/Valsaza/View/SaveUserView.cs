/*
 * Lays out the Save User view's art: the constructor switches the app's input state on, and
 * LoadView adds the menu background and two logo sprites.
 */
using Valsaza.Lib.View;
using Valsaza.View.Particles;

namespace Valsaza.View {
    /// <inheritdoc />
    public class SaveUserView : IView {
        LoadingBar _loading;

        FButton _btn;
        FLabel  _btnLbl;

        public SaveUserView() : base("Save User") {
            App.InputState = true;
		}

        public override void LoadView() {
            FSprite main_menu = new FSprite("main_menu_bg");
            AddChild(main_menu);

			FSprite logo = new FSprite("gameLogo-2");
			// Puts the logo's right edge 10 units inside the screen's right edge, with positions
			// counted from the screen centre.
			logo.x = Futile.screen.halfWidth - logo.width/2 - 10;
			logo.y = (logo.height/2 + 10) - Futile.screen.halfHeight;
			AddChild(logo);

			FSprite in2Valsaza = new FSprite("gameLogo");
			in2Valsaza.scale = 0.75f;
			in2Valsaza.x = in2Valsaza.width/2 + 20 - Futile.screen.halfWidth;
			AddChild(in2Valsaza);
        }

    }

}
