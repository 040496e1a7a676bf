/*
 * Shows the end-of-level results. The constructor lays out the medal, a stats panel with fuel,
 * health and coins labels, three wing icons, a Facebook button and the navigation buttons, then
 * parses the final numbers. Once FadeIn is set, the per-frame update fades the container in, spins
 * the wings in turn and counts each label up from zero. Navigation buttons carry their target view
 * in data and go through btnRelease; the next-level button first advances the landscape status.
 * The Facebook button either starts a login, whose result is posted to the server, or posts a
 * story.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Soomla.Profile;
using BestHTTP;
using Valsaza.View.Partial;

namespace Valsaza.View.Screens {
    /// <inheritdoc />
    public class ResultsScreen : FContainer
	{	
		/// <summary>
		/// Each wing shows as active when a passed level's coins exceed 500, 1000 and 1500
		/// respectively.
		/// </summary>
		private FSprite _wing1;
		private FSprite _wing2;
		private FSprite _wing3;

		private FSprite _medal;

		private bool _fadeIn;
		private FSprite _bg;

		private FLabel _fuel;
		private FLabel _health;
		private FLabel _coins;

		/// <summary>
		/// Holds the final value of each stat key except status, which are the targets the labels
		/// count up to.
		/// </summary>
		private Dictionary<string,float> _stats;
		private Dictionary<string, bool> _statsCounted;


		public ResultsScreen(ref Dictionary<string,string> d)
		{
			new First100 (this.AddChild, this.RemoveChild, "right");
			// ResultsPane returns the medal's bottom edge, which PlaceBtns uses as the top of the
			// button stack.
			this.PlaceBtns(this.ResultsPane(ref d),d["status"]);
			this.InitParams (ref d);
			this.ListenForUpdate (this.UpdateResultsContainer);
		}

		/// <summary>
		/// Static so only one screen's login handler is subscribed at a time; the handler releases
		/// it when the login finishes.
		/// </summary>
		private static bool _SoomlaEventAdded = false;

		public bool FadeIn {
			get{
				return this._fadeIn;
			}
			set{
				this._fadeIn = value;
			}
		}

		private void UpdateResultsContainer()
		{
			if (!this._fadeIn)
				return;

			if (this.alpha < 1) {

				// Container alpha rises by the frame time, reaching full opacity after about a
				// second.
				this.alpha +=Time.deltaTime;

				if (this.alpha > 1) {
					this.alpha = 1;
				}
			}
			float rotAngle = 360;
			// Wings spin in turn at 300 degrees per second, about 1.2 seconds each. The next one
			// starts only when the previous one sits at exactly 360, which RotateWing's clamp
			// guarantees.
			if (this._wing1.rotation < rotAngle) {
				this.RotateWing(ref _wing1,rotAngle);
			}

			if (this._wing1.rotation == rotAngle && this._wing2.rotation < rotAngle) {
				this.RotateWing(ref _wing2, rotAngle);
			}

			if (this._wing2.rotation == rotAngle && this._wing3.rotation < rotAngle) {
				this.RotateWing(ref _wing3, rotAngle);
			}

			// A stat key enters _statsCounted when its count finishes, and that stops further
			// counting for it.
			if (!this._statsCounted.ContainsKey ("fuel")) {
				this.CountUpwards (ref this._fuel, "fuel", "Fuel: ");
			}

			if (!this._statsCounted.ContainsKey ("health")) {
				this.CountUpwards (ref this._health, "health", "Health: ");
			}

			if (!this._statsCounted.ContainsKey ("coins")) {
				this.CountUpwards (ref this._coins, "coins", "Coins: ",false);
			}

			// Because _stats is never emptied, its count stays above zero whenever any stat was
			// passed in, so this stays true.
			this._fadeIn = this._wing3.rotation < rotAngle || this._stats.Count > 0;
		}

		private void InitParams (ref Dictionary<string,string> d)
		{
			this.alpha = 0;
			this._stats = new Dictionary<string, float> ();
			this._statsCounted = new Dictionary<string, bool> ();

			foreach (KeyValuePair<string, string> kp in d) {

				if (kp.Key == "status")
					continue;

				// Every non-status value must parse as a number in the current culture, or
				// Convert.ToSingle throws.
				this._stats [kp.Key] = Convert.ToSingle (kp.Value);
			}
		}

		private float ResultsPane (ref Dictionary<string,string> d)
		{
			//Container bg
			this._medal = d["status"] != "ok" ? 
					 new FSprite ("medal-inactive") : new FSprite ("medal");
			AddChild (this._medal);

			FSprite logo = new FSprite ("gameLogo-2");
			logo.x = logo.width / 2 + 10 - Futile.screen.halfWidth;
			logo.y = logo.height / 2 + 10 - Futile.screen.halfHeight;
			AddChild (logo);

			this._bg = new FSprite ("stats_display");
			AddChild (this._bg);

            //Container labels
            this._fuel = new FLabel ("Marvel", "Fuel: 0%");
            AddChild (this._fuel);
            this._health = new FLabel ("Marvel", "Health: 0%");
            AddChild (this._health);
            this._coins = new FLabel ("Marvel", "Coins: 0");
            AddChild (this._coins);

			this._wing1 = new FSprite ("wings-inactive");
			this._wing2 = new FSprite ("wings-inactive");
			this._wing3 = new FSprite ("wings-inactive");
			AddChild (this._wing1);
			AddChild (this._wing2);
			AddChild (this._wing3);

			// Only a passed level lights wings; for example, 1200 coins activates the first two
			// and leaves the third inactive.
			if (d["status"] == "ok") {
				FAtlasElement active = Futile.atlasManager.GetElementWithName ("wings-active");
				float coins = Convert.ToSingle(d["coins"]);
				if (coins > 500) {
					this._wing1.element = active;
				}
				if (coins > 1000) {
					this._wing2.element = active;
				}
				if (coins > 1500) {
					this._wing3.element = active;
				}
			}

			FButton fb = new FButton ("facebook");
			fb.SignalRelease += this.SocialMediaClick;
			AddChild (fb);

			// The medal and panel share one x, 10 units in from the left edge. The Facebook button
			// aligns with the panel's right edge, at the medal's height.
			this._medal.x = this._bg.x = this._bg.width / 2 + 10 - Futile.screen.halfWidth;

			fb.x =
				this._bg.x + this._bg.width / 2 - fb.sprite.width / 2;

			this._bg.y = Futile.screen.halfHeight - this._medal.height - this._bg.height / 2 + 10;
			this._medal.y = fb.y = this._bg.y - this._bg.height / 2 - this._medal.height / 2 - 5;

			this._fuel.y = this._bg.y + this._bg.height / 2 - this._fuel.textRect.height / 2;
			this._health.y = this._fuel.y - this._fuel.textRect.height / 2 - this._health.textRect.height/ 2 - 5;
			this._coins.y = this._health.y - this._health.textRect.height / 2 - this._coins.textRect.height/ 2 -5;
			// All wings share one row 5 units below the coins label. The middle wing is centred on
			// the panel and the others sit to either side with 2-unit gaps.
			this._wing1.y = this._wing2.y = this._wing3.y = this._coins.y 
				- this._coins.textRect.height / 2 - this._wing2.height - 5;

			this._health.x = this._bg.x - this._bg.width / 2 + this._health.textRect.width / 2 + 5;
			this._coins.x = this._bg.x - this._bg.width / 2 + this._coins.textRect.width / 2 + 5;
			this._fuel.x = this._bg.x - this._bg.width / 2 + this._fuel.textRect.width / 2 + 5;

			this._wing2.x = this._bg.x;
			this._wing1.x = this._wing2.x - this._wing1.width - 2;
			this._wing3.x = this._wing2.x + this._wing3.width + 2;


			return this._medal.y - this._medal.height/2;
		}

		private void PlaceBtns(float gutter, string status)
		{
			FButton restart = new FButton ("restart-level-n", "restart-level-a", "restart-level-a", "ClickSound");
			restart.SignalRelease += this.btnRelease;
			restart.data = "Game View";
			AddChild (restart);
			
			FButton quit = new FButton ("quit-n", "quit-a", "quit-a", "ClickSound");
			quit.SignalRelease += this.btnRelease;
			quit.data = "Select Level";
			AddChild (quit);
			
			restart.x = restart.sprite.width / 2 + 10 - Futile.screen.halfWidth;
			restart.y = gutter - restart.sprite.height / 2 - 5;

			quit.x = quit.sprite.width / 2 + 10 - Futile.screen.halfWidth;
			quit.y = restart.y - restart.sprite.height / 2 - quit.sprite.height / 2 - 5;


			Dictionary<string, string> landscape = (Dictionary<string,String>)App.GetStatus ("landscape");

			// Passing level_5 of nairobi replaces the status, so the next-level button is not
			// shown after the final level.
			if (landscape ["name"] == "nairobi" &&  landscape["level"] == "level_5") {
				status = "Challenge Completed";
			}

			if (status == "ok") {
				FButton next = new FButton ("next-level-i", "next-level-a", "next-level-a", "ClickSound");
				next.SignalRelease += this.nextBtnRelease;
				next.data = "Game View";
				AddChild (next);

				next.x = next.sprite.width / 2 + 10 - Futile.screen.halfWidth;
				next.y = quit.y - quit.sprite.height / 2 - next.sprite.height / 2 - 5;
			}
		}
		
		private void nextBtnRelease (FButton btn)
		{


			Dictionary<string,string> d = (Dictionary<string,string>)App.GetStatus ("landscape");

			string[] names = new string[4]{ "mombasa", "kisumu", "eldoret", "nairobi" };
			int i = 0;

			// d["time"] could be day, sunset or night
			// d["level"] takes the value level_x

			for (i = 0; i < names.Length; i++) {
				if (d ["name"] == names[i])
					break;
			}

            // Builds a running level index with five levels per landscape: kisumu level_3 gives
            // 1*5+3 = 8, which maps to kisumu level_4 at sunset.
            i = i * 5 + Convert.ToInt32 (d ["level"].Replace ("level_", string.Empty));

			//Keep playing the last level
			if (i >= names.Length * 5)
				i = 19;

			// With the clamp, i = 19 yields nairobi level_5 at night. Mombasa level_5 gives 5,
			// which becomes kisumu level_1 by day.
			d["name"] = names [i / 5];

			i = i % 5 + 1;

			// Levels 1 and 2 play by day, 3 and 4 at sunset, and 5 at night.
			d["time"] = i == 5 ? "night" : (i == 4 || i == 3 ? "sunset" : "day");

			 Dictionary<string,object> l = new Dictionary<string, object> ();

			l.Add ("landscape",
			       new Dictionary<string,string> () {
					{"name", d ["name"]},
					{"time", d ["time"]},
					{"level", "level_" + i}
				}
			);

			App.SetStatus (l);

			this.btnRelease (btn);
		}


		/// <summary>
		/// Runs on the next Facebook login finished through Soomla and posts the profile to the
		/// server's fb-login endpoint.
		/// </summary>
		public void _pushEventLoginFinished(UserProfile userProfile, string payload) {
			// Unsubscribes and clears the flag first, so a later click can subscribe again and
			// this handler runs once per login.
			ProfileEvents.OnLoginFinished -= _pushEventLoginFinished;
			_SoomlaEventAdded = false;

			OnRequestFinishedDelegate requestFinishedDelegate = delegate (
			    HTTPRequest originalRequest,
			    HTTPResponse response
			) {
				
				Debug.Log (originalRequest);
				Debug.Log (response);
				new First100 (this.AddChild, this.RemoveChild, "right");
				return;
			};

			HTTPRequest req = new HTTPRequest(new Uri(Constants.SERVER + "fb-login"), HTTPMethods.Post, false, true , requestFinishedDelegate);
			req.AddField ("hash", "YOUR_API_HASH");
			req.AddField ("fbObj", WWW.EscapeURL(userProfile.toJSONObject().ToString()));
			req.AddField ("payload",  payload);
			req.AddField ("device", WWW.EscapeURL(Func.GetUniqueID ()));

			HTTPManager.SendRequest(req);
			
		}

		private void btnRelease (FButton btn)
		{
			// data holds the target view name set in PlaceBtns. Game View gets gameplay music; any
			// other view gets the jingle at the stored volume.
			string scr = btn.data.ToString ();

			if (scr == "Game View")
				Func.GamePlayMusic ();
			else
				FSoundManager.PlayMusic ("ValsazaJingle", Constants.VOLUME);

			App.SetCurrentView (scr, false);
		}

		private void SocialMediaClick(FButton btn)
		{
			if (!Soomla.Profile.SoomlaProfile.IsLoggedIn (Provider.FACEBOOK)) {
				
				// The static flag keeps repeated clicks before the login finishes from adding the
				// handler more than once.
				if (!_SoomlaEventAdded) {
					ProfileEvents.OnLoginFinished += _pushEventLoginFinished;
					_SoomlaEventAdded = true;
				}

				Soomla.Profile.SoomlaProfile.Login (Provider.FACEBOOK, string.Empty);

			} else {
				Soomla.Profile.SoomlaProfile.UpdateStory
				(
					Provider.FACEBOOK,
					"I just picked " + Func.NumberFormat(this._stats["coins"].ToString(),0) + " coins in #ValsazaJetter",
					"#ValsazaJetter",
					"Flying High",
					"Play the game and win!",
					"http://game.example",
					"http://game.example/logo.png",
					string.Empty
				);
				// Removing the button after posting stops the same story from being posted twice
				// from this screen.
				RemoveChild (btn);
			}
		}

		private void RotateWing(ref FSprite wing, float angle)
		{
			// Advances 300 degrees per second and clamps to angle, so callers can compare against
			// it exactly.
			wing.rotation +=  Time.deltaTime * 300;
			
			if (wing.rotation > angle) {
				wing.rotation = angle;
			}
		} 

		private void CountUpwards(ref FLabel lbl, string key, string txt, bool percent = true)
		{
			//Get
			string val = lbl.text.Replace (txt, string.Empty); 
			// The current count is read back from the label text: the prefix is stripped, and
			// percentages also lose the % sign.
			if (percent) {
				val = val.Replace ("%", string.Empty);
			}
			//SPEED RATE
			double speed = this._stats[key] > 0 ? this._stats [key]: 1f;
            // Speed is 0.75 of the target per second, so every stat takes about 1.33 seconds; a
            // target of 80 climbs 60 per second. A target of 0 uses speed 0.75 and, at 60 frames
            // per second, finishes on the first frame showing 0.
            speed *= .75;

			//CountUpwards	
			
			val = Math.Round (( Convert.ToDouble (val) + (Time.deltaTime * speed)),2).ToString ("N");
			


			// Overshooting snaps the text to the target, shown with no decimals.
			if (Convert.ToDouble (val) > (this._stats [key])) {
				val = this._stats[key].ToString("N0");
				this._statsCounted [key] = true;
			}
			
			//Set
			
			lbl.text = txt + val;
			
			if (percent) {
				lbl.text += "%";
			}

			// The text width changes as the number grows, so x is recomputed to keep the left edge
			// 5 units inside the panel.
			lbl.x = this._bg.x - this._bg.width / 2 + lbl.textRect.width / 2 + 5;
		}
    }
}
