using System;
using System.Collections.Generic;
using UnityEngine;
using Valsaza.Lib.JParticle.Animate;
using Valsaza.Lib.JParticle.Motion;

namespace Valsaza.Lib.JParticle
{
	//derived class for catch all particle generation
	public abstract class FSpriteParticle : FSprite, JParticle
	{
		//particle
		protected IMotion _motion;
		//animate
		protected IAnimate _animate;
		//loaded flag
		protected bool _loaded;
		//particle name
		protected string _particleName;

		/// <summary>
		/// Registers for updates, so a particle moves and animates only while it is in the display
		/// tree.
		/// </summary>
		public FSpriteParticle(string s) : base(s) {
			this.ListenForUpdate(UpdateJParticle);
			_particleName = s;
		}

		public IMotion Motion
		{
			get { return _motion; }
			set {
				_motion = value;
			}
		}

		public IAnimate Animation
		{
			get { return _animate; }
			set {
				_animate = value;
			}
		}

		public bool Loaded 
		{
			get { return _renderLayer != null && _renderLayer.vertices != null; }
		}

		public string ParticleName
		{
			get { return _particleName; }
		}

		//override local rect with current scale
		public override Rect localRect
		{
			// Scales the rectangle by the sprite scale, then offsets it by the position.
			get { return _localRect.CloneAndScaleThenOffset (this.scale, this.scale, this.x, this.y); }
		}

		public bool CheckIntersect(Rect r) {
			// Uses the unscaled rectangle, unlike localRect.
			return _localRect.CloneAndOffset(x, y).CheckIntersect(r);
		}

		//collision test with another sprite
		public bool CheckIntersect(JParticle s) {
			try {
				FSpriteParticle c = (FSpriteParticle)s;
				// localRect already includes the other sprite's position.
				var r = c.localRect;
				
				//if there's an intersection
				return this._localRect.CloneAndOffset(x, y).CheckIntersect(r);
			} catch (Exception ex) {
				Debug.Log(ex.Message);
			}
			
			return false;
		}

		public virtual Dictionary<string, float> CollisionDamage()
		{
			return new Dictionary<string, float>();
		}

		public void ResetAnimation()
		{
			// Needs Animation to be set. A null value throws here.
			if(_animate.AnimationName == "Nothing") return;
			PostAnimation(_animate.Reset(this));
		}

		//update method to adjust _motion and _animate
		protected virtual void UpdateJParticle()
		{
			_loaded = _renderLayer != null && _renderLayer.vertices != null;
			if(!_loaded) return;

			//time change between frames
			float dt = Time.deltaTime;

			//check for movement and animation
			if(_motion.Status)
				this.SetPosition(_motion.Move(this.GetPosition(), dt));

			if(_animate.Status)
				PostAnimation(_animate.Animate(this, dt));
		}

		/// <summary>
		/// Reassigns the element only when it changes, so an unchanged frame is not set again.
		/// </summary>
		private void PostAnimation(FSprite s) {
			if(this.element != s.element) 
				this.element = s.element;
			
			this.alpha = s.alpha;
		}
	}
}
