/*
 * Builds a scrolling backdrop from one fixed background sprite plus middleground and foreground
 * rows of repeated tiles, laid out above a bottom gutter. Each update, unless static, the rows
 * scroll by one shared velocity, the foreground four times faster, and a tile that leaves the
 * screen moves to the far end of its row. When acceleration reaches maxVelocity, TerminalVelocity
 * is raised.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//create a landscape that is animated across the backdrop of the game
namespace Valsaza.Lib.View.Background
{
	public class Landscape : FContainer
	{
		public delegate void SignalDelegate();
		public event SignalDelegate TerminalVelocity;

		private FSprite _bg;
		private List<FSprite> _mg;
		private List<FSprite> _fg;
		/// <summary>
		/// Height kept clear at the screen bottom; it starts as the height of the button-bar
		/// sprite.
		/// </summary>
		private float _gutter;
		private bool _static = false;
		private float _accel;
		private string _name = string.Empty;
		private float _velocity = 10f;
		private float _maxVelocity = 10f;
		/// <summary>
		/// True means tiles move toward negative x, set by direction "left".
		/// </summary>
		private bool _direction = true;
		
		public Landscape(string s = "")
		{
			InitLandscape(s);
		}
			
		public Landscape(string s, Dictionary<string, string> d)
		{
			InitLandscape(s, d);
		}

		public float Gutter
		{
			get { return _gutter; }
			set {
				_gutter = value;
				// Changing the gutter rescales and re-lays out existing tiles for the new space.
				if(_fg.Count > 0) CheckSprites(ref _fg);
				if(_mg.Count > 0) CheckSprites(ref _mg);
			}
		}

		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// Only keys present are applied, so a call can change one setting and keep the rest;
		/// numbers go through Convert.ToSingle and throw on text that isn't a number.
		/// </summary>
		public void SetParameters(Dictionary<string, string> d)
		{
			if(d.ContainsKey("direction"))
				_direction = (d["direction"] == "left");

			if(d.ContainsKey("static"))
				_static = (d["static"] == "true");

			if(d.ContainsKey("background")) {
				if(_bg != null) RemoveChild(_bg);
				_bg = new FSprite(d["background"]);
				_bg.y = Futile.screen.halfHeight - _bg.height / 2f;
				AddChild(_bg);
			}

			if(d.ContainsKey("middleground")) {
				if(_mg.Count > 0)
					RemoveChild(ref _mg);
				SetXGround(ref _mg, d["middleground"]);
			}

			if(d.ContainsKey("foreground")) {
				if(_fg.Count > 0)
					RemoveChild(ref _fg);
				SetXGround(ref _fg, d["foreground"]);
			}
			
			// Applied after the rows are built, so a new gutter re-lays out the tiles just
			// created.
			if(d.ContainsKey("gutter")) {
				Gutter = Convert.ToSingle(d["gutter"]);
			}
			
			if(d.ContainsKey("accel")) {
				_accel = Convert.ToSingle(d["accel"]);
				if(Math.Abs(_accel) > 0 && d.ContainsKey("maxVelocity"))
					_maxVelocity = Convert.ToSingle(d["maxVelocity"]);
			}

			if(d.ContainsKey("velocity"))
				_velocity = Convert.ToSingle(d["velocity"]);
		}

		public string GetParameter(string p)
		{
			if(p == "background" && _bg != null)
				return _bg.element.name;
			
			if(p == "middleground" && _mg.Count > 0)
				return _mg[0].element.name;
			
			if(p == "foreground" && _fg.Count > 0)
				return _fg[0].element.name;
			
 			if(p == "accel")
				return _accel.ToString();

			if(p == "maxVelocity")
				return _maxVelocity.ToString();

			if(p == "direction")
				return (_direction) ? "left" : "right";

			if(p == "static")
				return (_static) ? "true" : "false";

			// Keys not listed above, such as velocity and gutter, give null.
			return null;
		}

		private void InitLandscape(string s = "")
		{
			InitLandscape(s, new Dictionary<string, string>());
		}

		private void InitLandscape(string s, Dictionary<string, string> d)
		{
			_name = s;
			
			FSprite bar = new FSprite("button-bar");
			_gutter = bar.height;

			_mg = new List<FSprite>();
			_fg = new List<FSprite>();

			SetParameters(d);
			
			//update listener
			this.ListenForUpdate(UpdateLandscape);
		}

		private void RemoveChild(ref List<FSprite> list)
		{
			for (int i = 0; i < list.Count; i++) {
				RemoveChild(list[i]);
			}
			list.Clear();
		}

		//place the x-ground layer
		private void SetXGround(ref List<FSprite> list, string imgSrc)
		{
			FSprite bar = new FSprite(imgSrc);

			//attempted to correct for gutter space
			float max_height = 0.3f * (Futile.screen.height - _gutter);
			// Tiles are capped at 30% of the height above the gutter, keeping aspect: screen 800
			// and gutter 100 give 210, so a 300 by 420 image becomes 150 by 210.
			if(bar.height > max_height) {
				bar.width = max_height * (bar.width / bar.height);
				bar.height = max_height;
			}

			// Builds one tile more than needed to span the screen: width 1000 and tiles 300 give
			// ceil(3.33) = 4, so five tiles.
			int iter = (int)Math.Ceiling(Futile.screen.width / bar.width);
			for(int i = 0; i <= iter; i++) 
			{
				list.Add(new FSprite(imgSrc));
				AddChild(list[i]);

				list[i].width = bar.width;
				list[i].height = bar.height;
				// Each tile's bottom edge sits 5 below the gutter line; the first tile starts at
				// the screen's left edge and each next one overlaps the previous by 2.
				list[i].y = -Futile.screen.halfHeight + list[i].height / 2f + _gutter - 5;
				list[i].x = (i > 0) ? list[i - 1].x + list[i - 1].width / 2f + list[i].width / 2f - 2f 
					: list[i].width / 2f - Futile.screen.halfWidth;
			}
		}

		//check if the positioning of the leading edge sprite needs to be modified
		private void CheckSprites(ref List<FSprite> list)
		{
			float max_height = 0.3f * (Futile.screen.height - _gutter);
			for(int i = 0; i < list.Count; i++) {
				//check height of sprite and rescale if needed
				if(list[i].height > max_height) {
					list[i].width = max_height * (list[i].width / list[i].height);
					list[i].height = max_height;
				}
				
				list[i].y = -Futile.screen.halfHeight + list[i].height / 2f + _gutter - 5;
				list[i].x = (i > 0) ? list[i - 1].x + list[i - 1].width / 2f + list[i].width / 2f - 2f 
					: list[i].width / 2f - Futile.screen.halfWidth;
			}
		}
		
		private void UpdateLandscape()
		{
			if(_static) return;
			float dt = Time.deltaTime;
			
			if(_mg.Count > 0) ShiftSprites(ref _mg, dt);
			// Both calls apply acceleration to the shared velocity, so with both rows it changes
			// by accel times 5 dt per frame.
			if(_fg.Count > 0) ShiftSprites(ref _fg, dt * 4); //as it is in front
		}
		
		//checks for net left and right x position values
		//adjust the ground sprites accordingly
		private void ShiftSprites(ref List<FSprite> list, float dt)
		{
			// Once clamped, the condition fails, so TerminalVelocity fires only on the step that
			// reaches the cap.
			if(_accel > 0 && _velocity < _maxVelocity) {
				_velocity += dt * _accel;
				if(_velocity > _maxVelocity) {
					_velocity = _maxVelocity;
					if(TerminalVelocity != null) TerminalVelocity();
				}
			}
			else if(_accel < 0 && _velocity > _maxVelocity) {
				_velocity += dt * _accel;
				if(_velocity < _maxVelocity) {
					_velocity = _maxVelocity;
					if(TerminalVelocity != null) TerminalVelocity();
				}
			}
			
			//deal with direction of travel
			float edge = Futile.screen.halfWidth + list[0].width / 2f;
			dt *= (_direction) ? -1 : 1;
			
			//find left and right boundaries
			int segLeft = 0; int segRight = 0;
			for(int i = 0; i < list.Count; i++)
			{
				//populate middleground
				list[i].x += _velocity * dt;
				
				//track horizontal positions
				if(list[i].x < list[segLeft].x) segLeft = i;
				if(list[i].x > list[segRight].x) segRight = i;
			}
			
			//update lead edge
			if(_direction && list[segLeft].x < -edge) {
				list[segLeft].x = list[segRight].x + 
					list[segRight].width / 2f + list[segLeft].width / 2f - 2.0f;
			}
			else if(!_direction && list[segRight].x > edge) {
				list[segRight].x = list[segLeft].x - 
					list[segLeft].width / 2f - list[segRight].width / 2f + 2.0f;
			}
		}
	}
}
