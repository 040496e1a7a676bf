/*
 * Unity component that starts the app and keeps shared state in statics. Start loads the saved
 * game status, sets a landscape entry, initialises the profile service, runs each config loader
 * and opens the loading view. OnDestroy saves the constants and the status. Other code switches
 * views through SetCurrentView and can queue one action in f100Run for the next Update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Valsaza.Status;
using Valsaza.View.Factory;
using Valsaza.Config;
using Valsaza.Lib;
using Valsaza.Lib.View;
using Valsaza.View.Screens;
using Soomla.Profile;

namespace Valsaza
{
	public class App: MonoBehaviour
	{
		private static GameStatus _status;

		public static Action f100Run;

		public static UserProfile userProfile;

		private static IView _currentView = null;
		private static IConfig _conf = null;
		private static InputScreen _iS = new InputScreen();
		public static InputScreen InputScreen
		{
			get
			{
				return _iS;
			}
		}
		
		public static bool InputState
		{
			set
			{
				_iS.isActive = value;
			}
			
			get
			{
				return _iS.isActive;
			}
		}


		public void OnDestroy()
		{
			Constants.Save();
			_status.SaveState();
		}

		void OnGUI()
		{
			_iS.ShowInput();
		}
		
		public void Start()
		{
			_status = new GameStatus();
			_status.LoadState();

			_status.Set(new Dictionary<string, object>(){{"landscape", new Dictionary<string, string>(){{"name", "mombasa"},{"time", "day"},{"level", "level_1"}}}});

			SoomlaProfile.Initialize();

			// Futile is initialised first because the later loaders register their assets through
			// Futile.atlasManager.
			_conf = new FutileConfig();
			_conf.LoadConfig();

			_conf = new ImageConfig();
			_conf.LoadConfig();

			_conf = new GSpineConfig();
			_conf.LoadConfig();

			_conf = new FontConfig();
			_conf.LoadConfig();

			Constants.Set();

			SetCurrentView("Loading Page", false);
		}

		public static bool UnsetStatus(string key)
		{
			return _status.Unset(key);
		}

		public static void SetStatus(Dictionary<string, object> d)
		{
			// Creates the status on demand so callers can set values before Start has run;
			// GetStatus and UnsetStatus rely on it already existing.
			if (_status == null)
			{
				_status = new GameStatus();
				_status.LoadState();
			}
			
			_status.Set(d);
		}

		public static object GetStatus(string key)
		{
			return _status.Get(key);
		}

		public static void SetCurrentView(string v, bool force = false)
		{
			IView n = ViewFactory.GetView(v);

			if (n != null)
			{
				// The same view name without force changes nothing, and a null from the factory
				// also leaves the current view in place.
				if (_currentView != null && _currentView.ViewName == n.ViewName && !force)
				{
					return;
				}

				if (_currentView != null)
				{
					Futile.stage.RemoveChild(_currentView);
				}

				_currentView = n;

				Futile.stage.AddChild(_currentView);

				_currentView.LoadView();
			}
		}

		public void Update()
		{
			if(f100Run != null)
			{
				f100Run();
				f100Run = null;
			}
		}
	}
}
