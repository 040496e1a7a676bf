/*
 * Shows a carousel of four fixed towns. LoadView finds the starting town from the "landscape"
 * status, and the back and next buttons step the index _count through _towns, swapping the skyline
 * and title each time. The back button is a child only when a previous town exists and the next
 * button only when a later one does, so the handlers add and remove them as _count moves. Play
 * writes the chosen town with day time into status and opens the level picker, and the home button
 * returns to the main menu.
 */
namespace Valsaza.View {

	using System;
	using UnityEngine;
	using Valsaza.Config;
	using Valsaza.Lib;
	using Valsaza.View.Background;
	using Valsaza.View.Partial;
	using Valsaza.View.Factory;
	using Valsaza.Lib.View;
	using Valsaza.Lib.View.Background;

	public class SelectTown : IView {
		private Landscape _bg;
		private FLabel _lblTitle;
		private FButton _back;
		private FButton _next;
		private int _count;
		/// <summary>
		/// This order defines the carousel and must match the branches in ChangeBG: index 1 is
		/// Kisumu, 2 Eldoret, 3 Nairobi, and anything else Mombasa.
		/// </summary>
		private string[] _towns = { "mombasa", "kisumu", "eldoret", "nairobi" };

		public SelectTown() : base("Select Town") {

		}

		public override void LoadView() {

			_bg = LandscapeFactory.GetLandscape(
					(System.Collections.Generic.Dictionary<string, string>)App.GetStatus("landscape")
				);

			_bg.SetParameters(new System.Collections.Generic.Dictionary<string, string>
			{
				{"static", "true"}
			});

			AddChild(_bg);

			// Finds the index of the current landscape's name; if none matches, _count keeps its
			// default of 0.
			for (int i = 0; i < _towns.Length; i++) {
				if (_towns[i] == _bg.Name) {
					_count = i;
					break;
				}
			}

			ISetting configLandscape = new LangConfig();
			// A "title" setting must exist for the town.
			System.Collections.Generic.Dictionary<string, string> config = configLandscape.GetSetting(_bg.Name);

			FSprite title;

			title = new FSprite("title-bg");
			title.y = Futile.screen.halfHeight - title.height;
			AddChild(title);

			First100 first100 = new First100(AddChild, RemoveChild, "left", true);

			_lblTitle = new FLabel("Corbel", config["title"]);
			// The label is centred on its x, so subtracting half its width right-aligns it 5 units
			// from the screen edge; ChangeBG repeats this whenever the text changes.
			_lblTitle.x = Futile.screen.halfWidth - 5f - (_lblTitle.textRect.width / 2);
			_lblTitle.y = title.y + 3f;
			AddChild(_lblTitle);

			// button back
			_back = new FButton("back-normal", "back-active", "back-active", "ClickSound");

			// The button is added only when a previous town exists; its release handler is
			// attached regardless, so it works as soon as the button is re-added.
			if (_count > 0) {
				AddChild(_back);
			}

			_back.x = -200;
			_back.y = 20;

			// button next
			_next = new FButton("front-normal", "front-active", "front-active", "ClickSound");

			// The button is hidden on the last town: with 4 towns, index 3 gives 3 + 1 = 4, which
			// is not below 4.
			if ((_count + 1) < _towns.Length) {
				AddChild(_next);
			}

			_next.x = 200;
			_next.y = 20;

			var label = new FLabel("Cicle", "Click To Play!");
			// The prompt text differs on Android, where the first label is replaced before being
			// added.
			if (Application.platform == RuntimePlatform.Android) {
				label = new FLabel("Cicle", "Touch To Play!");
			}
			label.color = Color.black;
			label.y = label.textRect.height;
			AddChild(label);

			// play button
			FButton playButton = new FButton("paper-plane-right-n", "paper-plane-right-h", "paper-plane-right-h", "ClickSound");
			AddChild(playButton);

			// bottom footer
			FSprite bottomRibbon = new FSprite("button-bar");
			bottomRibbon.y = -Futile.screen.halfHeight + bottomRibbon.height / 2;
			AddChild(bottomRibbon);

			// home button
			var btmHomeBtn = new FButton("back-normal", "back-active", "back-active", "ClickSound");
			btmHomeBtn.x = -Futile.screen.halfWidth + 30;
			btmHomeBtn.y = -Futile.screen.halfHeight + 30;
			AddChild(btmHomeBtn);

			btmHomeBtn.SignalRelease += new FButton.ButtonSignalDelegate(HandleHomeButtonRelease);

			_next.SignalRelease += new FButton.ButtonSignalDelegate(HandleNextButtonRelease);
			_back.SignalRelease += new FButton.ButtonSignalDelegate(HandleBackButtonRelease);
			playButton.SignalRelease += new FButton.ButtonSignalDelegate(HandlePlayButtonRelease);
		}

		/// <summary>
		/// Rebuilds the skyline for index c and sets the title from _towns[_count]; callers update
		/// _count first and pass it in, so both refer to the same town. The new skyline is moved
		/// behind the existing children.
		/// </summary>
		private void ChangeBG(int c) {
			RemoveChild(_bg);
			if (c == 1) {
				_bg = new KisumuSkyline("day");
			} else if (c == 2) {
				_bg = new EldoretSkyline("day");
			} else if (c == 3) {
				_bg = new NairobiSkyline("day");
			} else {
				_bg = new MombasaSkyline("day");
			}

			_bg.SetParameters(new System.Collections.Generic.Dictionary<string, string>
			{
				{"static", "true"}
			});

			AddChild(_bg);

			_bg.MoveToBack();

			ISetting configLandscape = new LangConfig();
			System.Collections.Generic.Dictionary<string, string> config = configLandscape.GetSetting(_towns[_count]);
			_lblTitle.text = config["title"];
			_lblTitle.x = Futile.screen.halfWidth - 5f - (_lblTitle.textRect.width / 2);
		}

		private void HandleBackButtonRelease(FButton button) {
			// Does nothing at the first town. The pre-decrement passes the new index to ChangeBG,
			// reaching 0 hides back, and next is re-added only if absent, since IndexOf returns -1
			// for a node not in the child list.
			if (_count != 0) {
				ChangeBG(--_count);

				if (_count == 0) {
					RemoveChild(_back);
				}
				if (_childNodes.IndexOf(_next) == -1) {
					AddChild(_next);
				}
			}
		}

		private void HandleNextButtonRelease(FButton button) {

			// Mirrors the back handler: it stops at the last index, and stepping from 2 to 3 of 4
			// hides next and makes sure back is shown.
			if ((_count + 1) != _towns.Length) {
				ChangeBG(++_count);

				if ((_count + 1) == _towns.Length) {
					RemoveChild(_next);
				}

				if (_childNodes.IndexOf(_back) == -1) {
					AddChild(_back);
				}
			}
		}

		private void HandleHomeButtonRelease(FButton btn) {
			App.SetCurrentView("Main Menu", false);
		}

		/// <summary>
		/// Stores the town at the current index with day time; the entry has no "level" key, so
		/// SelectLevelView falls back to level_1.
		/// </summary>
		private void HandlePlayButtonRelease(FButton button) {
			App.SetStatus(new System.Collections.Generic.Dictionary<string, object>() {
				{
					"landscape", new System.Collections.Generic.Dictionary<string, string>
						{
							{"name", _towns[_count]},
							{"time", "day"}
						}
				}
			});
			App.SetCurrentView("Select Level", false);
		}
	}
}
