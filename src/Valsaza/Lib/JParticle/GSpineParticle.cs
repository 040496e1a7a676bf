/*
 * Combines a Spine sprite with pluggable motion and animation: on each update, once every slot is
 * loaded, it moves the position through its IMotion and animates the slots through its IAnimate.
 * Size and collision come from the rectangles of visible slots, offset by the particle's position.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valsaza.Lib.JParticle
{
	//derived class for catch all particle with spine animation generation
	public class GSpineParticle : GSpineSprite, JParticle
	{
		//particle
		protected Motion.IMotion _motion;
		//animate
		protected Animate.IAnimate _animate;
		//particle name
		protected string _particleName;

		public GSpineParticle(string s) : base(s) 
		{
			this.ListenForUpdate(UpdateJParticle);
			_particleName = s;
		}

		public Motion.IMotion Motion
		{
			get { return _motion; }
			set {
				_motion = value;
			}
		}

		public Animate.IAnimate Animation
		{
			get { return _animate; }
			set {
				_animate = value;
				// Assigning an animation whose Status is false resets the slots at once, and a
				// null value throws on that Status read.
				if(!_animate.Status) ResetAnimation();
			}
		}

		public bool Loaded 
		{
			get {
				// Having no slots counts as not loaded, so an empty skeleton never updates.
				if(slots.Count == 0) return false;
				foreach(GSpineSlot slot in slots)
				{
					if(!slot.Loaded) return false;
				}
				return true;
			}
		}

		public string ParticleName
		{
			get { return _particleName; }
		}

		/// <summary>
		/// The first visible slot seeds the bounds, and hidden slots are left out. The result is
		/// doubled. For example, Y from -10 to 10 at scale 1 gives 40. The setter ignores its value.
		/// </summary>
		public float height
		{
			get
			{
				float minY = 0; float maxY = 0;
				bool found = false;
				foreach(GSpineSlot thisSlot in this.slots)
				{
					Rect local = thisSlot.LocalRect;
					if(!found && thisSlot.IsVisible)
					{
						minY = local.y - local.height / 2;
						maxY = local.y + local.height / 2;
						found = true;
					}
					if(thisSlot.IsVisible)
					{
						if(minY > (local.y - local.height / 2))
							minY = local.y - local.height / 2;
						
						if(maxY < (local.y + local.height / 2))
							maxY = local.y + local.height / 2;
					}
				}
				return (maxY - minY) * scale * 2f;
			}
			set 
			{}
		}
		
		/// <summary>
		/// Uses the same method as height, along X; with no visible slot the bounds stay 0 and the
		/// result is 0.
		/// </summary>
		public float width
		{
			get
			{
				float minX = 0; float maxX = 0;
				bool found = false;
				foreach(GSpineSlot thisSlot in this.slots)
				{
					Rect local = thisSlot.LocalRect;
					if(!found && thisSlot.IsVisible)
					{
						minX = local.x - local.width / 2;
						maxX = local.x + local.width / 2;
						found = true;
					}
					if(thisSlot.IsVisible)
					{
						if(minX > (local.x - local.width / 2))
							minX = local.x - local.width / 2;
						
						if(maxX < (local.x + local.width / 2))
							maxX = local.x + local.width / 2;
					}
				}
				return (maxX - minX) * scale * 2f;
			}
			set 
			{}
		}

		public bool CheckIntersect(Rect r) {
			foreach(GSpineSlot mySlot in this.slots) {
				// Returns true at the first visible slot whose offset rectangle overlaps r.
				if(mySlot.IsVisible)
					if(mySlot.LocalRect.CloneAndOffset(x, y).CheckIntersect(r)) 
						return true;
			}
			
			return false;
		}

		//collision test with another sprite
		public bool CheckIntersect(JParticle s) {
			// The cast throws for any particle that isn't a GSpineParticle. Each visible slot of
			// the other particle, placed at its owner's position, goes through
			// CheckIntersect(Rect), which tests it against this particle's visible slots.
			GSpineParticle c = (GSpineParticle)s;
			foreach(GSpineSlot mySlot in this.slots) {
				if(!mySlot.IsVisible) continue;
				
				foreach(GSpineSlot thatSlot in c.slots) {
					if(!thatSlot.IsVisible) continue;
					if(this.CheckIntersect(thatSlot.LocalRect.CloneAndOffset(c.x, c.y)))				
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Virtual and empty here, so a subclass can return its own damage values.
		/// </summary>
		public virtual Dictionary<string, float> CollisionDamage()
		{
			return new Dictionary<string, float>();
		}
		
		public void ResetAnimation()
		{
			// Skipped until loaded, so an animation assigned before the slots load is not reset at
			// that time.
			if(_animate.AnimationName == "Nothing" || !Loaded) return;
			_animate.Reset(ref slots);
		}

		//update method to update _motion and _animate
		protected virtual void UpdateJParticle()
		{
			// Motion and Animation must both be set before the first loaded frame, or the Status
			// reads below throw.
			if(!Loaded) return;

			//time change between frames
			float dt = Time.deltaTime;

			//check for movement and animation
			if(_motion.Status) 
				this.SetPosition(_motion.Move(this.GetPosition(), dt));

			if(_animate.Status)
				_animate.Animate(ref slots, dt);
		}
	}
}
