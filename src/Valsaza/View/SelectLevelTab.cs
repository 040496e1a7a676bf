/*
 * Builds one level-selection tab: a button with a title label, plus either a lock icon or a
 * background, medal, three wing icons and a score label, chosen by a string state. The state
 * setter rebuilds the child list on every assignment, so only the sprites for that state are
 * shown. The x and y setters move the button and then AdjustChildren repositions every other
 * sprite relative to it. SetResults turns a score string into wing and medal images and reports
 * whether the next level should open, and presses reach listeners only while the tab is not
 * locked.
 */
namespace Valsaza.View {
	public class SelectLevelTab : FContainer {
		public delegate void SignalDelegate(FButton button);

		/// <summary>
		/// Raised with the inner button on press, but only while state is not "locked".
		/// </summary>
		public event SelectLevelTab.SignalDelegate SignalPress;

		private string _upElementName;
		private string _overElementName;
		/// <summary>
		/// The state setter compares this against "active" and "locked"; any other value, such as
		/// "default" or "unlocked", shows only the button and title.
		/// </summary>
		private string _state = "default";

		private FButton _btn;
		private FLabel _title;
		private FSprite _bg;
		private FSprite _medal;
		private FSprite _lock;
		private FSprite _wing1;
		private FSprite _wing2;
		private FSprite _wing3;
		private FLabel _score;

		/// <summary>
		/// Every sprite is created up front, but only the button and title are added here; the
		/// state assignment at the end clears and rebuilds the children. The over element name is
		/// passed for both the over and the third button element.
		/// </summary>
		public SelectLevelTab(string upElementName, string overElementName, string font, string title) {

			_btn = new FButton(
				upElementName,
				overElementName,
				overElementName,
				"ClickSound"
			);
			_upElementName = upElementName;
			_overElementName = overElementName;

			_title = new FLabel(font, title);

			// Starts empty; SetResults fills it with the formatted score.
			_score = new FLabel("Marvel", string.Empty);

			_bg = new FSprite("tabs");
			_medal = new FSprite("medal");

			_lock = new FSprite("lock");

			_wing1 = new FSprite("wings-inactive");
			_wing2 = new FSprite("wings-inactive");
			_wing3 = new FSprite("wings-inactive");

			// Presses are routed through SelectLevelClicked so that the locked check applies.
			_btn.SignalPress += new FButton.ButtonSignalDelegate(SelectLevelClicked);

			AddChild(_btn);

			AddChild(_title);

			// Positions are computed before the state assignment, so sprites added later already
			// sit in place.
			AdjustChildren();

			state = "unlocked";
		}

		/// <summary>
		/// Size comes from the button sprite alone, not from the container's children;
		/// SelectLevelView uses it to space the tabs.
		/// </summary>
		public float width {
			get { return _btn.sprite.width; }
		}

		public float height {
			get { return _btn.sprite.height; }
		}

		/// <summary>
		/// The tab's position is the button's position: setting it moves the button and realigns
		/// the other sprites, while the container's own position is left unchanged.
		/// </summary>
		public override float x {
			get { return _btn.x; }
			set {
				_btn.x = value;
				AdjustChildren();
			}
		}

		public override float y {
			get { return _btn.y; }
			set {
				_btn.y = value;
				AdjustChildren();
			}
		}

		/// <summary>
		/// Carries the level key, which listeners read back from the button passed with
		/// SignalPress.
		/// </summary>
		public object btnData {
			get { return _btn.data; }
			set {
				_btn.data = value;
			}
		}

		/// <summary>
		/// Each assignment clears all children, re-adds those for the new state and first resets
		/// the button to use the up element for all three images; only "active" gives it a distinct
		/// over image.
		/// </summary>
		public string state {
			get { return _state; }
			set {
				_state = value;

				RemoveAllChildren();
				AddChild(_btn);
				AddChild(_title);
				_btn.SetElements(_upElementName, _upElementName, _upElementName);

				if (_state == "active") {
					AddChild(_medal);
					AddChild(_bg);
					AddChild(_score);
					AddChild(_wing1);
					AddChild(_wing2);
					AddChild(_wing3);
					_btn.SetElements(_upElementName, _overElementName, _overElementName);
				} else if (_state == "locked") {
					AddChild(_lock);
				}
			}
		}

		/// <summary>
		/// Stores the names so later state changes reuse them, and applies the over image to the
		/// button at once; the next state assignment other than "active" resets it to the up image.
		/// </summary>
		public void SetElements(string upElementName, string overElementName) {
			_upElementName = upElementName;
			_overElementName = overElementName;
			_btn.SetElements(_upElementName, _overElementName, _overElementName);
		}

		/// <summary>
		/// sc is parsed as a float, so a non-numeric string throws FormatException. Each wing turns
		/// active above its threshold: for "1200", wings one and two are active, wing three stays
		/// inactive, and the method returns true. Exactly 500 leaves all wings inactive and returns
		/// false.
		/// </summary>
		public bool SetResults(string sc, string status) {
			float score = float.Parse(sc);
			var active = Futile.atlasManager.GetElementWithName("wings-active");
			var inactive = Futile.atlasManager.GetElementWithName("wings-inactive");
			_wing1.element = (score > 500) ? active : inactive;
			_wing2.element = (score > 1000) ? active : inactive;
			_wing3.element = (score > 1500) ? active : inactive;

			// Any status other than "ok" swaps in the inactive medal; "ok" leaves the medal's
			// current element unchanged.
			if (status != "ok") {
				_medal.element = Futile.atlasManager.GetElementWithName("medal-inactive");
			}

			// N0 formats with group separators and no decimals in the current culture; for
			// example, 1234.6 shows as "1,235" in an English culture.
			_score.text = score.ToString("N0");

			// True means the score clears the first wing threshold, which SelectLevelView uses to
			// unlock the next tab.
			return (score > 500);
		}

		/// <summary>
		/// Presses are dropped while locked, so a locked tab never reaches SignalPress listeners.
		/// </summary>
		private void SelectLevelClicked(FButton btn) {
			if (_state != "locked") {
				SignalPress(btn);
			}
		}

		/// <summary>
		/// Aligns every sprite to the button, whether or not that sprite is currently a child.
		/// </summary>
		private void AdjustChildren() {
			// Top-aligns the title: the button's centre plus half its height is the top edge, and
			// subtracting half the text height puts the label's top on that edge.
			_title.y = _btn.y + _btn.sprite.height / 2 - _title.textRect.height / 2;

			// Bottom-aligns the background with the button; for example, a button 200 high at y 0
			// and a background 80 high give -(100 - 40) = -60, so the background spans -100 to
			// -20.
			float y = _btn.y - (_btn.sprite.height / 2 - _bg.height / 2);
			_bg.y = _lock.y = y;

			// The medal sits 5 units above the background's top edge.
			_medal.y = _bg.y + _bg.height / 2 + _medal.height / 2 + 5;

			_wing2.x = _btn.x;
			// Wings 1 and 3 flank wing 2 by one width plus a 2-unit gap; with width 30 and the
			// button at x 0, the x values are -32, 0 and 32.
			_wing1.x = _wing2.x - _wing1.width - 2;
			_wing3.x = _wing2.x + _wing3.width + 2;
			// The wings sit a quarter of the background height above its centre, and the score
			// label sits a quarter below it.
			_wing3.y = _wing2.y = _wing1.y = _bg.y + _bg.height / 4;

			_score.y = _bg.y - _bg.height / 4;

			_score.x = _lock.x = _bg.x = _title.x = _medal.x = _btn.x;
		}
	}

}
