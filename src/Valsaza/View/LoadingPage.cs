/*
 * Shows a splash with a white background, the logo, a half-scale loading bar and a faded label.
 * Its update listener then counts down five seconds of frame time. When the countdown runs out it
 * starts the jingle and switches to the main menu.
 */
namespace Valsaza.View
{
    using Valsaza.Lib.View;
    using Valsaza.View.Particles;
    using UnityEngine;

    public class LoadingPage : IView
    {
        /// <summary>
        /// Seconds left before the page moves on to the main menu.
        /// </summary>
        private float _secondsLeft = 5.0f;

        public LoadingPage()
            : base("Loading Page")
        {
            this.ListenForUpdate(this.HandleUpdate);
        }

        public override void LoadView()
        {
            this.AddChild(new FSprite("whitebackground"));
            this.AddChild(new FSprite("gameLogo"));

            LoadingBar loading = new LoadingBar();
            loading.y = -80;
            loading.scale = 0.5f;
            this.AddChild(loading);

            FLabel txtLoading = new FLabel("Cicle", "Loading...");
            txtLoading.x = 0;
            txtLoading.color = Color.black;
            txtLoading.y = -100;
            txtLoading.alpha = 0.75f;
            this.AddChild(txtLoading);
        }

        protected void HandleUpdate()
        {
            // Subtracts real frame time, so the page moves on after about five seconds whatever
            // the frame rate.
            this._secondsLeft -= Time.deltaTime;

            if (this._secondsLeft <= 0.0f)
            {
                FSoundManager.PlayMusic("ValsazaJingle", Constants.VOLUME);
                App.SetCurrentView("Main Menu");

                return;
            }
        }
    }
}
