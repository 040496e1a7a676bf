/*
 * Plays the take-off scene: it builds the current landscape from status, places the plane near the
 * bottom-left, and waits for a go signal. A non-static landscape is given acceleration parameters
 * and signals through TerminalVelocity, while any other starts the climb at once. Each update then
 * raises the plane by 30 units per second until it passes a height threshold, and at that point
 * the view switches to "Game View".
 */
namespace Valsaza.View {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Valsaza.Config;
	using Valsaza.Lib.View;
	using Valsaza.View.Factory;
	using Valsaza.Lib.View.Background;
	using Valsaza.View.Particles;
	using Valsaza.Lib.JParticle.Motion;

	public class TakeOffView : IView {
		private FSprite _plane;
		private bool _terminalReached = false;

		public TakeOffView() : base("Take Off") {

			ListenForUpdate(UpdateView);
		}

		public override void LoadView() {

			Dictionary<string, string> landscapeParams = (Dictionary<string, string>)App.GetStatus("landscape");

			Landscape bg = LandscapeFactory.GetLandscape(landscapeParams);
			// Gutter is zeroed before the plane is placed, so the plane's y offset adds only the
			// 3-unit lift.
			bg.Gutter = 0;
			AddChild(bg);

			_plane = new FSprite("plane");
			// Places the plane two of its widths in from the left edge, resting on the bottom edge
			// plus 3 units.
			_plane.x = ((-1 * Futile.screen.halfWidth) + (_plane.width * 2));
			_plane.y = ((-1 * Futile.screen.halfHeight) + (_plane.height / 2))
				+ bg.Gutter + 3f;

			AddChild(_plane);

			// Only an exact "false" value animates the backdrop; any other value takes the branch
			// that starts the climb immediately.
			if (bg.GetParameter("static") == "false") {

				bg.SetParameters(new System.Collections.Generic.Dictionary<string, string>
				{
					{"maxVelocity", "10"},
					{"velocity", "0"},
					{"accel", "1"}
				});

				// subscribe to reached terminal velocity
				bg.TerminalVelocity += new Landscape.SignalDelegate(animatePlane);
			} else {

				// manually say terminal velocity is reached
				animatePlane();
			}

			Func.GamePlayMusic();
		}

		public void animatePlane() {
			_terminalReached = true;
		}

		private void UpdateView() {

			if (_terminalReached) {
				// move plane upwards
				_plane.y += Time.deltaTime * 30;
			}

			// The threshold is one plane height minus 15 above the screen centre; for example, a
			// plane 60 high triggers the switch at y 45.
			if (_plane.y >= _plane.height - 15) {
				App.SetCurrentView("Game View", false);
			}
		}
	}
}
