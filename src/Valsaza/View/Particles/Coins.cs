/*
 * A sprite-based coin that drifts horizontally at Constants.VELOCITY with the Fade animator. It
 * animates itself by swapping the atlas elements coin_1 to coin_5 on late update, and its
 * collision grants 250 coins.
 */
using UnityEngine;
using System.Collections.Generic;

using Valsaza.Lib.JParticle;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.JParticle.Animate;

namespace Valsaza.View.Particles
{
    public class Coins : FSpriteParticle
    {
        private int _frameIndex;
        private FAtlasElement[] _frameElements;

        public Coins()
            : base("coin_1")
        {
            _frameElements = new FAtlasElement[5];
            _frameElements[0] = Futile.atlasManager.GetElementWithName("coin_1");
            _frameElements[1] = Futile.atlasManager.GetElementWithName("coin_2");
            _frameElements[2] = Futile.atlasManager.GetElementWithName("coin_3");
            _frameElements[3] = Futile.atlasManager.GetElementWithName("coin_4");
            _frameElements[4] = Futile.atlasManager.GetElementWithName("coin_5");

            ListenForLateUpdate(HandleUpdate);

            Motion = new Horizontal(new Dictionary<string, float>
			{
				{"velocity",Constants.VELOCITY}
			});
            
            Animation = new Fade();
        }


        private void HandleUpdate()
        {
            // Advances only on even frame counts, so each image shows for two frames and the
            // five-image cycle takes ten frames.
            if (Time.frameCount % 2 != 0) return; // slow down frame updates

            // The first advance moves the index from 0 to 1, so coin_2 follows the starting
            // coin_1. The modulo then wraps index 5 back to coin_1.
            _frameIndex++;
            element = _frameElements[_frameIndex % _frameElements.Length];
        }

        public override Dictionary<string, float> CollisionDamage()
        {
            return new Dictionary<string, float>
			{
				{"coins",250}
			};
        }
    }
}
