/*
 * Sets up a layout test scene: a landscape with zero gutter, two thin guide lines at the top and
 * lower screen, a white rectangle that takes the plane particle's size once it has loaded, a label
 * and a back button. RandomParticle cycles through ten particle kinds in a fixed order rather than
 * at random.
 */
namespace Valsaza.View {
	using System.Collections.Generic;
	using System.Diagnostics;
	using UnityEngine;
	using Valsaza.Config;
	using Valsaza.Lib.View;
	using Valsaza.View.Factory;
	using Valsaza.Lib.View.Background;
	using Valsaza.View.Particles;
	using Valsaza.Lib.JParticle.Motion;
	using Valsaza.Lib.JParticle;

	public class TestView : IView {
		private Landscape _landscape;
		private FSprite _bounds;
		private FLabel _label;
		private int _j;
		private Valsaza.Lib.JParticle.JParticle _plane;

		public TestView() : base("Test View") {

			ListenForLateUpdate(UpdateView);
		}

		public override void LoadView() {

			_landscape = LandscapeFactory.GetLandscape(
				(Dictionary<string, string>)App.GetStatus("landscape")
			);
			_landscape.Gutter = 0;
			AddChild(_landscape);

			FSprite header = new FSprite("title-bg");
			header.height = 2f;
			header.y = Futile.screen.halfHeight - 4f;
			AddChild(header);
			FSprite footer = new FSprite("title-bg");
			footer.height = 2f;
			// Marks 30% of the usable height above the gutter, converted to centre-origin
			// coordinates; with gutter 0 and a screen 600 high, y = 180 - 300 = -120.
			footer.y = _landscape.Gutter + (Futile.screen.height - _landscape.Gutter) * 0.3f - Futile.screen.halfHeight;
			AddChild(footer);

			_bounds = new FSprite("whitebackground");
			AddChild(_bounds);

			_plane = new Valsaza.View.Particles.Plane();
			_plane.Motion = new Static();
			AddChild((FNode)_plane);

			_label = new FLabel("Marvel", "whitebackground");
			_label.x = _label.textRect.width / 2 + 5 - Futile.screen.halfWidth;
			_label.y = Futile.screen.halfHeight - _label.textRect.height / 2 - 5;
			AddChild(_label);

			FButton button = new FButton("back-normal", "back-active", "back-active", "ClickSound");
			button.x = -Futile.screen.halfWidth + 30;
			button.y = -Futile.screen.halfHeight + 30;
			button.SignalPress += new FButton.ButtonSignalDelegate(btnClick);
			AddChild(button);
		}

		public void UpdateView() {
			// Until the plane reports Loaded, the bounds keep their own sprite size; after that
			// they are set to the plane's size on each late update.
			if (!_plane.Loaded) {
				return;
			}
			_bounds.width = _plane.width;
			_bounds.height = _plane.height;
		}

		/// <summary>
		/// Recomputes the label's left-aligned x from its current text width.
		/// </summary>
		private void btnClick(FButton btn) {
			_label.x = _label.textRect.width / 2 + 5 - Futile.screen.halfWidth;
		}

		/// <summary>
		/// Each value must be a dictionary with a "username" key; a value of another type becomes
		/// null through the as cast, and the indexer then throws.
		/// </summary>
		private void OnLoad(Dictionary<string, object> obj) {
			foreach (KeyValuePair<string, object> kvp in obj) {
				var x = kvp.Value as Dictionary<string, object>;
				UnityEngine.Debug.Log("username: " + x["username"]);
			}
		}

		/// <summary>
		/// Picks the kind from the counter's value before incrementing, and the counter wraps from
		/// 10 back to 0, so successive calls yield 0 to 9 in turn. A fresh view gives Cloud, Coin,
		/// Bird and so on up to Plane, then Cloud again; 0 and any unmatched value give a day
		/// cloud.
		/// </summary>
		private JParticle RandomParticle() {
			int j = _j++;
			if (_j > 9) {
				_j = 0;
			}

			if (j == 1) {
				return new Coin();
			}
			if (j == 2) {
				return new Bird();
			}
			if (j == 3) {
				return new Meteor();
			}
			if (j == 4) {
				return new RainyCloud();
			}
			if (j == 5) {
				return new Alien();
			}
			if (j == 6) {
				return new Award();
			}
			if (j == 7) {
				return new StormCloud();
			}
			if (j == 8) {
				return new Cash();
			}
			if (j == 9) {
				return new Valsaza.View.Particles.Plane();
			}
			return new Cloud("dayCloud");
		}
	}
}
