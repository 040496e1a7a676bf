/*
 * Plays the results backdrop animation: two pink bars slide in from beyond each side of the
 * screen, then the results panel, logo and comment labels fade in together. UpdateBG runs on every
 * update but does nothing until AnimateBG is set. It raises SlideEnd when the left bar lands and
 * clears the flag once the fade is complete.
 */
using System.Collections.Generic;
using UnityEngine;
using Valsaza.View.Partial;

namespace Valsaza.View.Screens {
    /// <inheritdoc />
    public class ResultsBGScreen : FContainer
	{
		public delegate void SignalDelegate();
		public event SignalDelegate SlideEnd;

		private FSprite _bgLeft;
		private FSprite _bgRight;
		private FSprite _resultBG;
		private FSprite _logo;
		private bool _animateBG;

		private FLabel _commentTitle;
		private FLabel _commentMsg;

		public ResultsBGScreen(ref Dictionary<string,string> d)
		{
			this.InitContainer (ref d);
			this.ListenForUpdate (this.UpdateBG);
		}

		public bool AnimateBG {
			get{
				return this._animateBG;
			}
			set {
				this._animateBG = value;
			}
		}

		private void UpdateBG()
		{
			if (!this._animateBG)
				return;

			// The right bar moves left at 50 units per second and is clamped at a rest point with
			// its right edge 2 units past the screen edge.
			float limit = Futile.screen.halfWidth - this._bgRight.width / 2 + 2;

			if (this._bgRight.x > limit) {

				this._bgRight.x -= Time.deltaTime * 50;

				if (this._bgRight.x < limit) {
					this._bgRight.x = limit;
				}
			}

			limit = this._bgLeft.width / 2 - Futile.screen.halfWidth;

			if (this._bgLeft.x < limit) {

				// The left bar moves 120 units per second until its left edge meets the screen's
				// left edge. Clamping makes it equal the limit exactly, so SlideEnd fires once and
				// the fade below can start.
				this._bgLeft.x += Time.deltaTime * 120;

				if (this._bgLeft.x >= limit) {
					this._bgLeft.x = limit;
					if(this.SlideEnd!=null)
						this.SlideEnd();
				}

			}

			if (this._bgLeft.x == limit) {

				if (this._resultBG.alpha < 1) {
					// Alpha rises by the frame time, so the fade takes about one second, and all
					// four sprites share one value.
					float alpha = this._resultBG.alpha + Time.deltaTime;

					if (alpha > 1) {
						alpha = 1;
					}

					this._resultBG.alpha = this._logo.alpha = this._commentMsg.alpha = this._commentTitle.alpha = alpha;

				}

			}

			this._animateBG = this._resultBG.alpha < 1;
		}

		private void InitContainer (ref Dictionary<string,string> d)
		{
			this._resultBG = new FSprite ("results");
			AddChild (this._resultBG);

			this._bgLeft = new FSprite ("pink-bar-left");
			// Starts with its right edge on the screen's left edge, fully out of view.
			this._bgLeft.x = - (Futile.screen.halfWidth + this._bgLeft.width/2);
			AddChild (this._bgLeft);

			this._bgRight = new FSprite ("pink-bar-right");
			this._bgRight.x = Futile.screen.halfWidth + (this._bgRight.width/2) + 2;
			AddChild (this._bgRight);

			this._logo = new FSprite ("gameLogo");
			this._logo.x =  Futile.screen.halfWidth- this._logo.width/2;
			this._logo.y = 20;
			AddChild (this._logo);
			// MainComment positions its labels from the logo, so it must follow the logo's
			// placement. It must also come before _resultBG.y, which reads the title's y.
			this.MainComment (ref d);
			this._resultBG.y = this._commentTitle.y - 12;
			this._logo.scale = 0.75f;
			this._resultBG.alpha = this._logo.alpha = this._commentMsg.alpha = this._commentTitle.alpha = 0;
		}

		private void MainComment ( ref Dictionary<string,string> d)
		{
			this._commentTitle = new FLabel ("Cicle", string.Empty);
			this._commentTitle.y = this._logo.y - this._logo.height / 2 - this._commentTitle.textRect.height/2 - 5;
			AddChild (this._commentTitle);

			this._commentMsg = new FLabel ("Marvel", string.Empty);
			this._commentMsg.y = this._commentTitle.y - this._commentTitle.textRect.height/2 - 5;
			AddChild (this._commentMsg);

			string[] gameOverComments = { "Game over", "Mission incomplete", "Better luck next time", "Improve your score" };
			this._commentTitle.text = d ["status"] == "ok" ? "Level Passed!" : gameOverComments [Random.Range (0, gameOverComments.Length)];
			FSprite valsaza = new FSprite ("gameLogo-2");
			this._commentMsg.x = valsaza.width + 50 + this._commentMsg.textRect.width/2 - Futile.screen.halfWidth;
			this._commentTitle.x = valsaza.width + 70 + this._commentTitle.textRect.width/2 - Futile.screen.halfWidth;

        }

    }
}
