/*
 * Shows the end-of-level results over the level's landscape, with the plane frozen where it was.
 * LoadView reads the landscape, plane position and raw results from App status. CheckResults saves
 * a per-town, per-level best when the run's status is ok, logs the run to the server and returns
 * display-formatted values. The screens then run in sequence: a static landscape, or one reaching
 * terminal velocity, starts the background animation, and the background's SlideEnd fades in the
 * results screen.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using BestHTTP;

using Valsaza.View;
using Valsaza.View.Factory;
using Valsaza.View.Screens;
using Valsaza.View.Particles;
using Valsaza.Lib.JParticle;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.JParticle.Animate;
using Valsaza.Lib.View;
using Valsaza.Lib.View.Background;

namespace Valsaza.View
{
    public class ResultsView: IView
    {
        private ResultsScreen _resultScreen;
        private ResultsBGScreen _bgScreen;
        FLabel _f100;
        
        FSprite _topTriangle;

        static OnRequestFinishedDelegate cl;

        public ResultsView() : base("Results View") { }

        public override void LoadView()
        {
            Dictionary<string, string> cityParam = (Dictionary<string, string>)App.GetStatus("landscape");
            Landscape cb = LandscapeFactory.GetLandscape(cityParam);

            cb.SetParameters(new Dictionary<string, string>
                            {
                                {"maxVelocity", "0"},
                                {"velocity", "10"},
                                {"accel", "-1"},
                                {"gutter","0"}
                            });

            AddChild(cb);

            // plane_position must be set before this view loads. It is removed right after
            // reading, so each stored position serves only one load.
            Dictionary<string, float> planePos = (Dictionary<string, float>)App.GetStatus("plane_position");
            App.UnsetStatus("plane_position");

            Plane p = new Plane();
            p.x = planePos["x"];
            p.y = planePos["y"];
            // Static motion replaces the plane's default Flappy motion, so it stays at the
            // restored position.
            p.Motion = new Static();
            AddChild(p);

            // CheckResults has to run before both screens are built, because each of them receives
            // its formatted dictionary by ref.
            Dictionary<string, string> r = CheckResults();

            _bgScreen = new ResultsBGScreen(ref r);
            _bgScreen.SlideEnd += StartDisplaying;
            AddChild(_bgScreen);

            _resultScreen = new ResultsScreen(ref r);
            AddChild(_resultScreen);

            if (cb.GetParameter("static") == "true")
            {
                StartAnimating();
            }
            else
            {
                cb.TerminalVelocity += StartAnimating;
            }

            FSoundManager.PlayMusic("ValsazaJingle", Constants.VOLUME);
        }

        private void StartAnimating()
        {
            _bgScreen.AnimateBG = true;
        }
        
        private void StartDisplaying()
        {
            _resultScreen.FadeIn = true;
        }

        /// <summary>
        /// Posts one run to the log endpoint and only logs the reply. fbId is empty unless the
        /// player is logged in.
        /// </summary>
        private void UpdateUserProfile(string coins, string town, string level, string logType)
        {
            string fbId = String.Empty;
            if (Soomla.Profile.SoomlaProfile.IsLoggedIn(Soomla.Profile.Provider.FACEBOOK))
            {

                if (Application.platform == RuntimePlatform.WindowsWebPlayer ||
                Application.platform == RuntimePlatform.OSXWebPlayer)
                {
                    fbId = FB.UserId;
                }
                else
                {
                    fbId = Soomla.Profile.SoomlaProfile.GetStoredUserProfile(Soomla.Profile.Provider.FACEBOOK).ProfileId;
                }
            }

            OnRequestFinishedDelegate fin = (originalRequest, response) =>
            {
                Debug.Log(originalRequest);
                Debug.Log(response);
            };

            HTTPRequest req = new HTTPRequest(new Uri(Constants.SERVER+"log"), HTTPMethods.Post, false, true, fin);

            req.AddField("hash", "YOUR_APP_HASH");
            req.AddField("fbId", fbId);
            req.AddField("level", level);
            req.AddField("points", coins);
            req.AddField("city", town);
            req.AddField("type", logType);
            req.AddField("device", WWW.EscapeURL(Func.GetUniqueID()));

            HTTPManager.SendRequest(req);

        }

        /// <summary>
        /// Expects status landscape to hold name and level, and status results to hold status,
        /// fuel, health and coins. results is unset here, so each set of results is read once. The
        /// town's status entry maps each level to a dictionary holding a results map.
        /// </summary>
        private Dictionary<string, string> CheckResults()
        {
            Dictionary<string, string> cityParam = (Dictionary<string, string>)App.GetStatus("landscape");
            Dictionary<string, string> result = (Dictionary<string, string>)App.GetStatus("results");

            App.UnsetStatus("results");

            string logType;

            Dictionary<string, object> selectedTown = (Dictionary<string, object>)App.GetStatus(cityParam["name"]);

            Dictionary<string, string> saveResults;

            if (selectedTown != null && selectedTown.ContainsKey(cityParam["level"]))
            {

                selectedTown = (Dictionary<string, object>)selectedTown[cityParam["level"]];
                saveResults = (Dictionary<string, string>)selectedTown["results"];
            }
            else
            {
                // With no stored entry for this level, zeros stand as the previous best, so any
                // positive coin total beats them.
                saveResults = new Dictionary<string, string> {
					{"fuel","0"},
					{"health","0"},
					{"coins","0"}
				};
            }

            if (!saveResults.ContainsKey("status"))
            {
                saveResults["status"] = result["status"];
            }

            // logType 2 marks a run whose status is not ok; ok runs send 1.
            logType = "2";

            if (result["status"] == "ok")
            {
                logType = "1";
                // Fetched again because selectedTown was reassigned to the level entry above, and
                // storeData must go into the town dictionary.
                selectedTown = (Dictionary<string, object>)App.GetStatus(cityParam["name"]);

                // By default the stored best is written back unchanged.
                Dictionary<string, object> storeData = new Dictionary<string, object>
				{
					{"results",new Dictionary<string, string>
						{
							{"fuel",saveResults["fuel"]},
							{"health",saveResults["health"]},
							{"coins",saveResults["coins"]},
							{"status",saveResults["status"]}
						}
					}
				};

                // Only a strictly higher coin total replaces the saved best. Saved 300 with a new
                // 450 stores the new run, while 200 or an equal 300 keeps the saved one. Inside
                // this branch the run's status is ok, so the stored status comes out ok either
                // way.
                if (float.Parse(result["coins"]) > float.Parse(saveResults["coins"]))
                {
                    storeData = new Dictionary<string, object>
					{
						{"results",new Dictionary<string, string>
							{
								{"fuel",result["fuel"]},
								{"health",result["health"]},
								{"coins",result["coins"]},
								{"status",saveResults["status"]=="ok"?saveResults["status"]:result["status"]}
							}
						}
					};

                }

                if (selectedTown != null)
                {
                    selectedTown[cityParam["level"]] = storeData;
                }
                else
                {
                    selectedTown = new Dictionary<string, object> {
						{cityParam["level"],storeData}
					};
                }

                // Writes the whole town dictionary back under the town's name.
                App.SetStatus(new Dictionary<string, object>
					{
						{cityParam["name"],selectedTown}
					});
            }

            // The raw coin string is kept for the log, since the values below are reformatted for
            // display.
            string logPoints = result["coins"];

            result["fuel"] = Func.NumberFormat(result["fuel"], 0);
            result["coins"] = Func.NumberFormat(result["coins"], 0);
            result["health"] = Func.NumberFormat(result["health"], 0);

            // Substring(6) sends the level from its seventh character on. A level string shorter
            // than six characters throws ArgumentOutOfRangeException.
            UpdateUserProfile(logPoints, cityParam["name"], cityParam["level"].Substring(6), logType);

            return result;
        }
    }
}
