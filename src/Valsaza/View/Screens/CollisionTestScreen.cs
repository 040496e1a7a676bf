/*
 * Mirrors a list of particles and a plane as white sprites. InitScreen must run first: it creates
 * and attaches one sprite per particle, plus one for the plane. After that, UpdateScreen copies
 * each object's position and size onto the sprite at the same index, so the particle count must
 * not grow between calls.
 */
using System.Collections.Generic;

using Valsaza.Lib.JParticle;
using Valsaza.View.Particles;

namespace Valsaza.View.Screens {
    /// <inheritdoc />
    public class CollisionTestScreen : FContainer
    {
        private List<FSprite> _particles = new List<FSprite>() ;
        public CollisionTestScreen() {
        }

        public void InitScreen(ref List<JParticle> _p, Plane _plane) {

            int i = 0;

            for (; i < _p.Count; i++) {
                this._particles.Add(new FSprite("whitebackground"));
                this.UpdatePos(_p[i], i,true);
            }

            // The plane always takes the slot right after the last particle, at index _p.Count.
            this._particles.Add(new FSprite("whitebackground"));
            this.UpdatePos(_plane, i, true);

        }

        public void UpdateScreen(ref List<JParticle> _p, Plane _plane ){

            int i = 0;

            for (; i < _p.Count; i++) {
                this.UpdatePos(_p[i], i);
            }

            this.UpdatePos(_plane, i);

        }

        private void UpdatePos(JParticle _p, int i, bool add = false) {

            if (add) {
                AddChild(this._particles[i]);
            }

            this._particles[i].x = _p.x;
            this._particles[i].y = _p.y;
            this._particles[i].width = _p.width;
            this._particles[i].height = _p.height;
        }
        
    }
}
