/*
 * Draws a bar as a background sprite with a fill sprite on top, sized to a percentage; at 30% or
 * below the fill is swapped for a third sprite with the same size and place.
 */
using UnityEngine;

namespace Valsaza.Lib.View
{
	public class ProgressBar : FContainer
	{
		private float _widthRatio, _heightRatio;
		private float _percent = 100f; //starts at 100% full (hp, etc)

		private FSprite _bg, _fg, _hg; //background, foreground, horizontal mask

		public ProgressBar()
		{
			InitBar("progress-bg", "progress-fg", "progress-hg");
		}
		public ProgressBar(string bg, string fg, string hg)
		{
			InitBar(bg, fg, hg);
		}

		public float percent
		{
			get { return _percent; }
			set {
				// Clamped to 0 to 100. Fill width is that percent of the inner width, shifted left
				// so its left edge stays put: background 200 with ratio 0.9 gives 180, and 50%
				// gives width 90 at x minus 45.
				if(value < 0) _percent = 0;
				else if(value > 100) _percent = 100;
				else _percent = value;

				//set horizontal mask limit and foreground
				float width = _bg.width * _widthRatio;
				_hg.width = (_fg.width = (_percent / 100.0f) * width);
				_hg.x = (_fg.x = _bg.x - (width - _fg.width) / 2f);

				//dynamically show foreground or horizontal mask
				if(_percent > 30f) {
					RemoveChild(_hg);
					AddChild(_fg);
				} else {
					RemoveChild(_fg);
					AddChild(_hg);
				}
			}
		}

		public float width
		{
			get { return _bg.width; }
			set {
				_bg.width = value;
				_hg.width = (_fg.width = (_percent / 100.0f) * _bg.width * _widthRatio);
			}
		}

		public float height
		{
			get { return _bg.height; }
			set {
				_bg.height = value;
				_hg.height = (_fg.height = _bg.height * _heightRatio);
			}
		}

		public override float x
		{
			get { return _bg.x; }
			set {
				_hg.x = (_fg.x = (_bg.x = value));
			}
		}

		public override float y
		{
			get { return _bg.y; }
			set {
				_hg.y = (_fg.y = (_bg.y = value));
			}
		}

		private void InitBar(string bg, string fg, string hg) {
			_bg = new FSprite(bg);
			_fg = new FSprite(fg);
			_hg = new FSprite(hg);
			AddChild(_bg); AddChild(_fg);

			// Ratios come from the sprites' natural sizes before any resizing, and the third
			// sprite is not added until percent is set to 30 or less.
			_heightRatio = _fg.height / _bg.height;
			_widthRatio = _fg.width / _bg.width;

			height = _bg.height;
			width = _bg.width;
			x = _bg.x; y = _bg.y;
		}
	}
}
