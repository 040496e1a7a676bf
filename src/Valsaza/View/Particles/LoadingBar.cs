/*
 * A loading-animation sprite that cycles frame_000 to frame_007 on late update while Animate is
 * true. It advances every second frame, so one full loop takes 16 frames.
 */
using UnityEngine;

using Valsaza.Lib.View;
using Valsaza.Lib.JParticle;

namespace Valsaza.View.Particles
{
	public class LoadingBar: FSprite
    {
        private int _frameIndex;
        private FAtlasElement[] _frameElements;
        private bool _animate = true;

        public LoadingBar()
            : base("frame_000")
        {
            _frameElements = new FAtlasElement[8];
            _frameElements[0] = Futile.atlasManager.GetElementWithName("frame_000");
            _frameElements[1] = Futile.atlasManager.GetElementWithName("frame_001");
            _frameElements[2] = Futile.atlasManager.GetElementWithName("frame_002");
            _frameElements[3] = Futile.atlasManager.GetElementWithName("frame_003");
            _frameElements[4] = Futile.atlasManager.GetElementWithName("frame_004");
            _frameElements[5] = Futile.atlasManager.GetElementWithName("frame_005");
            _frameElements[6] = Futile.atlasManager.GetElementWithName("frame_006");
            _frameElements[7] = Futile.atlasManager.GetElementWithName("frame_007");
            
            ListenForLateUpdate(HandleUpdate);
        }

        public bool Animate
        {
            get { return _animate; }
            // Turning animation off snaps back to frame_000 and resets the index. Turning it on
            // again then resumes with frame_001 at the next even frame.
            set
            {
                _animate = value;

                if (!_animate)
                {
                    element = _frameElements[0];
                    _frameIndex = 0;
                }
            }
        }

        private void HandleUpdate()
        {
            if (!_animate) return;

            // This test comes after the Animate check, so a stopped bar returns before ever
            // looking at the frame count.
            if (Time.frameCount % 2 != 0) return; // slow down frame updates

            _frameIndex++;
            element = _frameElements[_frameIndex % _frameElements.Length];
        }
	}
}
