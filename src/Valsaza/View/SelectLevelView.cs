/*
 * Shows the level picker for one town. It reads the "landscape" status to build a backdrop, lays
 * out five SelectLevelTab buttons around tab 3, and unlocks them in order from saved results.
 * Levels 2 to 5 start locked; a saved result for level n makes tab n active, and when SetResults
 * reports a score above 500, tab n+1 is set to "default" so it can be pressed. resetUI highlights
 * the chosen tab and rebuilds the landscape for that level's time of day, which GetCurrentTime
 * derives from _currentLevel.
 */
namespace Valsaza.View {

	using System.Collections.Generic;
	using UnityEngine;
	using Valsaza.Lib;
	using Valsaza.Lib.View;
	using Valsaza.Lib.View.Background;
	using Valsaza.Config;
	using Valsaza.View.Partial;
	using Valsaza.View.Factory;
	using Valsaza.View.Footer;

	public class SelectLevelView : IView {
		private SelectLevelTab _btnLevel1;
		private SelectLevelTab _btnLevel2;
		private SelectLevelTab _btnLevel3;
		private SelectLevelTab _btnLevel4;
		private SelectLevelTab _btnLevel5;
		private Landscape _landscape;
		/// <summary>
		/// GetCurrentTime reads this field; resetUI sets it, and it stays level_1 when the status
		/// names no level.
		/// </summary>
		private string _currentLevel = "level_1";

		public SelectLevelView() : base("Select Level") {

		}
		/// <summary>
		/// Expects the "landscape" status to be a string dictionary, since the cast throws
		/// otherwise; the later ContainsKey("level") call also needs it to be non-null.
		/// </summary>
		public override void LoadView() {

			Dictionary<string, string> landscapeParams =
				(Dictionary < string, string >)App.GetStatus("landscape");

			_landscape = LandscapeFactory.GetLandscape(landscapeParams);

			_landscape.SetParameters(new Dictionary<string, string>
			{
				{"static", "true"}
			});

			AddChild(_landscape);

			FSprite title;

			title = new FSprite("title-bg");
			title.y = Futile.screen.halfHeight - title.height;
			AddChild(title);

			ISetting configLandscape = new LangConfig();
			// Looks up the town's text settings by landscape name; the "title" key must exist, or
			// the indexer throws KeyNotFoundException.
			Dictionary<string, string> config = configLandscape.GetSetting(_landscape.Name);

			// The object is built with this view's AddChild and RemoveChild callbacks; the local
			// variable is not used again.
			First100 first100 = new First100(AddChild, RemoveChild, "left", true);

			FLabel header = new FLabel("Corbel", config["title"]);
			// Right-aligns the header 5 units from the screen's right edge; the label is centred
			// on its x, so half its width is subtracted.
			header.x = Futile.screen.halfWidth - 5f - (header.textRect.width / 2);
			header.y = title.y + 3f;
			AddChild(header);

			var themeName = _landscape.Name;

			// Tab 3 is created first and left at x 0, and the others are placed relative to it.
			// Tabs 2 and 4 sit one half-width pair plus 15 to either side, and tabs 1 and 5 one
			// more step out; with every tab 100 wide, the x values are -230, -115, 0, 115 and 230.
			_btnLevel3 = new SelectLevelTab(
			themeName + "-sunset-tab-i",
			themeName + "-sunset-tab-a", "Corbel", "3");
			_btnLevel3.SignalPress += new SelectLevelTab.SignalDelegate(btnLevelClick);
			// A locked tab ignores presses until a saved result on the previous level sets it to
			// "default".
			_btnLevel3.state = "locked";
			// btnData holds the level key, which btnLevelClick reads back through the button's
			// data.
			_btnLevel3.btnData = "level_3";
			AddChild(_btnLevel3);

			_btnLevel2 = new SelectLevelTab(
			themeName + "-day-tab-i",
			themeName + "-day-tab-a", "Corbel", "2");
			_btnLevel2.x = (-1) * (_btnLevel2.width / 2 + _btnLevel3.width / 2 + 15);
			_btnLevel2.SignalPress += new SelectLevelTab.SignalDelegate(btnLevelClick);
			_btnLevel2.state = "locked";
			_btnLevel2.btnData = "level_2";
			AddChild(_btnLevel2);

			// Tab 1 keeps the "unlocked" state from its constructor, so level 1 is never locked
			// here.
			_btnLevel1 = new SelectLevelTab(
			themeName + "-day-tab-i",
			themeName + "-day-tab-a", "Corbel", "1");
			_btnLevel1.x = (-1) * (_btnLevel1.width / 2 + _btnLevel2.width / 2 + 15) + _btnLevel2.x;
			_btnLevel1.SignalPress += new SelectLevelTab.SignalDelegate(btnLevelClick);
			_btnLevel1.btnData = "level_1";
			AddChild(_btnLevel1);

			_btnLevel4 = new SelectLevelTab(
			themeName + "-sunset-tab-i",
			themeName + "-sunset-tab-a", "Corbel", "4");
			_btnLevel4.x = (_btnLevel4.width / 2 + _btnLevel3.width / 2 + 15);
			_btnLevel4.SignalPress += new SelectLevelTab.SignalDelegate(btnLevelClick);
			_btnLevel4.state = "locked";
			_btnLevel4.btnData = "level_4";
			AddChild(_btnLevel4);

			_btnLevel5 = new SelectLevelTab(
			themeName + "-night-tab-i",
			themeName + "-night-tab-a", "Corbel", "5");
			_btnLevel5.x = ((_btnLevel5.width / 2) + (_btnLevel4.width / 2) + (_btnLevel4.x) + 15);
			_btnLevel5.SignalPress += new SelectLevelTab.SignalDelegate(btnLevelClick);
			_btnLevel5.state = "locked";
			_btnLevel5.btnData = "level_5";
			AddChild(_btnLevel5);

			// Saved progress for this town, keyed by level; it may be null, which GetResults
			// treats as having no results.
			Dictionary<string, object> savedTown = (Dictionary<string, object>)App.GetStatus(_landscape.Name);

			// Each level's saved results make its tab active, and a score above 500 unlocks the
			// next tab. A level with results still shows as active even if the previous score left
			// it locked, because each check reads only its own entry.
			var res = GetResults(ref savedTown, "level_1");
			if (res != null) {
				_btnLevel1.state = "active";
				// The results must hold both "coins" and "status" keys; a missing key throws
				// KeyNotFoundException.
				if (_btnLevel1.SetResults(res["coins"], res["status"])) {
					_btnLevel2.state = "default";
				}
			}
			res = GetResults(ref savedTown, "level_2");
			if (res != null) {
				_btnLevel2.state = "active";
				if (_btnLevel2.SetResults(res["coins"], res["status"])) {
					_btnLevel3.state = "default";
				}
			}

			res = GetResults(ref savedTown, "level_3");
			if (res != null) {
				_btnLevel3.state = "active";
				if (_btnLevel3.SetResults(res["coins"], res["status"])) {
					_btnLevel4.state = "default";
				}
			}

			res = GetResults(ref savedTown, "level_4");
			// Level 4 also requires a "coins" key; without one, its tab keeps its earlier locked
			// or default state.
			if (res != null && res.ContainsKey("coins")) {
				_btnLevel4.state = "active";
				if (_btnLevel4.SetResults(res["coins"], res["status"])) {
					_btnLevel5.state = "default";
				}
			}
			res = GetResults(ref savedTown, "level_5");
			if (res != null) {
				_btnLevel5.state = "active";
				// Level 5 has no following tab, so the unlock result is not used.
				_btnLevel5.SetResults(res["coins"], res["status"]);
			}

			// Highlights the level carried in status by btnLevelClick; otherwise the default
			// level_1 is highlighted.
			if (landscapeParams.ContainsKey("level")) {
				resetUI(landscapeParams["level"]);
			} else {
				resetUI(_currentLevel);
			}

			var btmFooter = new SelectLevelFooter();
			btmFooter.btnBackClick += new SelectLevelFooter.FooterSignalDelegate(btnBackClick);
			AddChild(btmFooter);
		}

		public void btnBackClick(FButton btn) {
			App.SetCurrentView("Select Town", false);
		}

		/// <summary>
		/// The pressed tab is highlighted first, so that GetCurrentTime reflects the new level when
		/// the status is written. The "landscape" entry carries the name, time and level that
		/// TakeOffView and this view read back.
		/// </summary>
		private void btnLevelClick(FButton btn) {
			resetUI(btn.data.ToString());
			App.SetStatus(new Dictionary<string, object>() {
				{
					"landscape", new Dictionary<string, string>
					{
						{"name", _landscape.Name},
						{"time", GetCurrentTime()},
						{"level", btn.data.ToString()}
					}
				}
			});
			App.SetCurrentView("Take Off", false);
		}

		/// <summary>
		/// Gives the chosen level's tab its active image as the up element and every other tab its
		/// inactive image, while all tabs keep the active image for the over state. Tabs 1 and 2
		/// use day, 3 and 4 sunset, and 5 night, matching GetCurrentTime.
		/// </summary>
		private void resetUI(string s) {
			string name, themeName = _landscape.Name;

			// Must be set before the landscape is rebuilt, because GetCurrentTime reads it.
			_currentLevel = s;

			name = (s == "level_1") ? themeName + "-day-tab-a" : themeName + "-day-tab-i";
			_btnLevel1.SetElements(name, themeName + "-day-tab-a");

			name = (s == "level_2") ? themeName + "-day-tab-a" : themeName + "-day-tab-i";
			_btnLevel2.SetElements(name, themeName + "-day-tab-a");

			name = (s == "level_3") ? themeName + "-sunset-tab-a" : themeName + "-sunset-tab-i";
			_btnLevel3.SetElements(name, themeName + "-sunset-tab-a");

			name = (s == "level_4") ? themeName + "-sunset-tab-a" : themeName + "-sunset-tab-i";
			_btnLevel4.SetElements(name, themeName + "-sunset-tab-a");

			name = (s == "level_5") ? themeName + "-night-tab-a" : themeName + "-night-tab-i";
			_btnLevel5.SetElements(name, themeName + "-night-tab-a");


			// The old backdrop is replaced with one for the same town at the level's time of day;
			// MoveToBack keeps it behind the tabs and header.
			RemoveChild(_landscape);

			// _landscape.Name is read before the field is reassigned, so the town carries over.
			_landscape = LandscapeFactory.GetLandscape(_landscape.Name, GetCurrentTime());

			_landscape.SetParameters(new Dictionary<string, string>
			{
				{"static", "true"}
			});

			AddChild(_landscape);

			_landscape.MoveToBack();
		}

		/// <summary>
		/// Follows savedTown[level]["results"] and returns null when the town, the level entry or
		/// its results key is missing; the casts throw InvalidCastException if the stored types
		/// differ.
		/// </summary>
		private Dictionary<string, string> GetResults(ref Dictionary<string, object> savedTown, string level) {
			if (savedTown != null && savedTown.ContainsKey(level)) {
				Dictionary<string, object> levelEntry =
					(Dictionary < string, object >)savedTown[level];
				if (levelEntry == null || !levelEntry.ContainsKey("results")) {
					return null;
				}
				return (Dictionary<string, string>)levelEntry["results"];
			}
			return null;
		}

		/// <summary>
		/// Maps level keys to a time of day: 1 and 2 give day, 3 and 4 sunset, 5 night, and any
		/// other value null.
		/// </summary>
		private string GetCurrentTime() {
			if (_currentLevel == "level_1"
				|| _currentLevel == "level_2") {
				return "day";
			}
			if (_currentLevel == "level_3"
				|| _currentLevel == "level_4") {
				return "sunset";
			}
			if (_currentLevel == "level_5") {
				return "night";
			}
			return null;
		}
	}
}
