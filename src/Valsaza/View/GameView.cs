/*
 * Runs one flight: the player keeps a plane aloft by touching while obstacles and pickups scroll
 * past, and a panel shows fuel, health, time and coins. LoadView builds layered containers and the
 * panel. On each late update, UpdateView waits in GoodToGo until every sprite has loaded, advances
 * the bars, then calls CheckForCollision and ResetParticles, which turns at most one off-screen
 * particle per frame into a new one. Collisions change the bars and coin total and spawn fading
 * PointsLabel popups. Pausing freezes all motion. The run ends on a ground crash or when the time
 * bar fills, and results go to the Results View through app status.
 */
namespace Valsaza.View
{
    using System;
    using System.Collections.Generic;
    using Valsaza.Lib.JParticle;
    using Valsaza.Lib.JParticle.Motion;
    using Valsaza.Lib.View;
    using Valsaza.Lib.View.Background;
    using Valsaza.View.Factory;
    using Valsaza.View.Particles;
    using Valsaza.View.Screens;
    using UnityEngine;

    public class GameView : IView, FMultiTouchableInterface
    {
        private CollisionTestScreen _testScreen;
        private FLabel _lblCoins;
        private FContainer _backGround;
        private FContainer _middleGround;
        private FContainer _foreGround;
        private FContainer _panels;
        /// <summary>
        /// Filled with five entries in LoadView; ResetParticles later replaces entries in place, so
        /// the count stays at five.
        /// </summary>
        private List<JParticle> _particles = new List<JParticle>();
        /// <summary>
        /// Grows by one for every scored collision; entries are set to null rather than removed, so
        /// each label's stored index stays valid.
        /// </summary>
        private List<PointsLabel> _pointsDisplay = new List<PointsLabel>();

        private Valsaza.View.Particles.Plane _plane = new Valsaza.View.Particles.Plane();
        private ProgressBar _pFuel = new ProgressBar();
        /// <summary>
        /// The time bar uses its own sprites and fills from 0 to 100 over the flight.
        /// </summary>
        private ProgressBar _pTime = new ProgressBar("progress-bg", "progress-fg", "progress-fg");
        private ProgressBar _pHealth = new ProgressBar();

        /// <summary>
        /// Name of the particle whose hit brought fuel or health to zero; when it is set,
        /// ShowResults reports it instead of the given status.
        /// </summary>
        private string _crashCause = string.Empty;
        /// <summary>
        /// Set once, on the first frame on which all sprites are loaded, right after the initial
        /// particles are placed.
        /// </summary>
        private bool _particlesLoaded;

        private Landscape _landscape;
        private Dictionary<string, string> _landscapeSetting;
        private PauseScreen _pause;

        public GameView()
            : base("Game View")
        {
            // Late update drives the whole game loop through UpdateView; multi-touch sends every
            // touch to HandleMultiTouch.
            this.EnableMultiTouch();
            this.ListenForLateUpdate(this.UpdateView);
        }

        public override void LoadView()
        {
            // Kept for the whole run because RandomParticle reads its "level" and "time" keys each
            // time it creates a particle.
            this._landscapeSetting = (Dictionary<string, string>)App.GetStatus(
                                                                             "landscape");
            this._landscape = LandscapeFactory.GetLandscape(this._landscapeSetting);
            // With a gutter of 0, the crash line in UpdateView is the bottom edge of the screen.
            this._landscape.Gutter = 0;
            this.AddChild(this._landscape);

            // Children draw in the order they are added, so particles and popups in the background
            // layer stay behind the plane, and the panels and pause button stay on top.
            this._backGround = new FContainer();
            this.AddChild(this._backGround);

            this._middleGround = new FContainer();
            this.AddChild(this._middleGround);

            this._foreGround = new FContainer();
            this.AddChild(this._foreGround);

            this._panels = new FContainer();
            this.AddChild(this._panels);
            this.SetPanel();

            // The Flappy boundary is the highest centre the plane may reach, which keeps its top 7
            // px below the top of the screen.
            this._plane.Motion =
                new Flappy(
                    new Dictionary<string, float>
                    {
                        { "boundary", Futile.screen.halfHeight - (this._plane.height / 2f) - 7f }, { "velocity", 100 } });
            // The plane starts two plane widths in from the left edge.
            this._plane.x = -Futile.screen.halfWidth + (this._plane.width * 2);
            this._plane.y = this._plane.height - 15;
            this._middleGround.AddChild(this._plane);

            // The five particles are created here but not positioned; GoodToGo places them once
            // every sprite reports that it has loaded.
            for (int i = 0; i < 5; i++)
            {
                this._particles.Add(this.RandomParticle());
                this._backGround.AddChild((FNode)this._particles[i]);
            }

            FButton btnPause = new FButton("pause-normal", "pause-active", "pause-active", "ClickSound");
            btnPause.x = Futile.screen.halfWidth - 30f;
            btnPause.y = -Futile.screen.halfHeight + 30f;
            btnPause.SignalPress += this.btnPauseClick;
            this.AddChild(btnPause);
        }

        public void UpdateView()
        {
            // Nothing moves or counts while the game is paused or while sprites are still loading.
            if (!this.GoodToGo())
            {
                return;
            }

            // A full time bar ends the flight. The plane switches once to Horizontal motion, from
            // velocity 0 with acceleration 160 up to 250; the MotionName check stops it being
            // reset every frame. Results appear once the plane has flown fully past the right
            // edge.
            if (this._pTime.percent == 100)
            {
                if (this._plane.Motion.MotionName != "Horizontal")
                {
                    this._plane.Motion =
                        new Horizontal(
                            new Dictionary<string, float>
                            { { "acceleration", 160 }, { "maxVelocity", 250 }, { "velocity", 0 } });
                }

                if (this._plane.x > Futile.screen.halfWidth + (this._plane.width / 2f))
                {
                    this.ShowResults("ok");
                }

                return;
            }

            // Fuel drains 2 points per second while above zero. Time gains 1.18 points per second,
            // so a full flight lasts about 100 / 1.18 ≈ 85 seconds.
            if (this._pFuel.percent > 0)
            {
                this._pFuel.percent -= UnityEngine.Time.deltaTime * 2F;
            }

            this._pTime.percent += UnityEngine.Time.deltaTime * 1.18F;

            // Crash when the plane's bottom edge, its centre minus half its height, drops to the
            // gutter above the screen bottom.
            if (this._plane.y < (-Futile.screen.halfHeight + (this._plane.height / 2f) + this._landscape.Gutter))
            {
                FSoundManager.PlaySound("Sad_Trombone-Sample_Author", Constants.VOLUME);
                this.ShowResults("crashed");
            }

            // Once fuel or health is empty, collisions and particle recycling stop, and
            // HandleMultiTouch no longer renews the Flappy motion.
            if (this._pFuel.percent > 0 && this._pHealth.percent > 0)
            {
                this.CheckForCollision();
                this.ResetParticles();
            }
        }

        /// <summary>
        /// Returns false while the plane's motion is paused. After the one-time setup it returns
        /// true at once. Before setup it waits until every particle and the plane have loaded.
        /// </summary>
        private bool GoodToGo()
        {
            if (!this._plane.Motion.Status)
            {
                return false;
            }

            if (this._particlesLoaded)
            {
                return true;
            }

            foreach (JParticle p in this._particles)
            {
                if (!p.Loaded)
                {
                    return false;
                }
            }

            bool planeLoaded = this._plane.Loaded;
            if (planeLoaded && this._particlesLoaded)
            {
                return true;
            }

            // On the first fully loaded frame, particle 0 goes just past the right edge and
            // particle i goes i padding steps further right. Both the call for index 0, which
            // passes -1, and the default call take the no-back branch of SetParticle.
            if (planeLoaded && !this._particlesLoaded)
            {
                this._particlesLoaded = true;
                for (int i = 0; i < this._particles.Count; i++)
                {
                    if (i > 0)
                    {
                        this.SetParticle(i);
                    }
                    else
                    {
                        this.SetParticle(i, i - 1);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Each touch restarts the Flappy motion, giving another lift. This happens only while the
        /// game is running, not paused, with fuel and health left and time not yet full.
        /// </summary>
        public void HandleMultiTouch(FTouch[] touches)
        {
            if (this._plane.Motion.Status && this._pFuel.percent > 0f && this._pHealth.percent > 0f
                && this._pTime.percent < 100f)
            {
                this._plane.Motion =
                    new Flappy(
                        new Dictionary<string, float>
                        { { "boundary", Futile.screen.halfHeight - (this._plane.height / 2f) - 7f }, { "velocity", 100 } });
            }
        }

        /// <summary>
        /// Picks the next particle type at random. Higher levels raise the roll range and unlock
        /// more types. Fuel is never chosen here; only ResetParticles creates it.
        /// </summary>
        private JParticle RandomParticle()
        {
            Dictionary<string, string> ls = this._landscapeSetting;
            int rand = 0;
            int max = 2;

            if (!ls.ContainsKey("level"))
            {
                Debug.Log("The level is not found.");
            }

            if (ls["level"] == "level_2")
            {
                max = 3;
            }
            else if (ls["level"] == "level_3")
            {
                max = 4;
            }
            else if (ls["level"] == "level_4")
            {
                max = 6;
            }
            else if (ls["level"] == "level_5")
            {
                max = 8;
            }

            // Unity's integer Range excludes its upper bound, so the roll covers 0..max. For
            // example, level_3 gives 0..4: 0 a cloud, 1 a coin, 2 a bird, 3 a meteor, 4 a rainy
            // cloud.
            rand = UnityEngine.Random.Range(0, max + 1);

            if (rand == 1)
            {
                return new Coin();
            }
            if (rand == 2)
            {
                return new Bird();
            }
            if (rand == 3 &&
                (ls["level"] == "level_2" ||
                    ls["level"] == "level_3" ||
                    ls["level"] == "level_4" ||
                    ls["level"] == "level_5"))
            {
                return new Meteor();
            }
            if (rand == 4 && (ls["level"] == "level_3" || ls["level"] == "level_4" || ls["level"] == "level_5"))
            {
                return new RainyCloud();
            }
            if (rand == 5 && (ls["level"] == "level_4" || ls["level"] == "level_5"))
            {
                return new Alien();
            }
            if (rand == 6 && (ls["level"] == "level_4" || ls["level"] == "level_5"))
            {
                return new Award();
            }
            if (rand == 7 && ls["level"] == "level_5")
            {
                return new StormCloud();
            }
            if (rand == 8 && ls["level"] == "level_5")
            {
                return new Cash();
            }

            // A roll of 0 ends up here with a cloud matching the landscape's time of day; any time
            // other than night or sunset gets the day cloud.
            if (ls["time"] == "night")
            {
                return new Cloud("nightCloud");
            }
            if (ls["time"] == "sunset")
            {
                return new Cloud("twilightCloud");
            }

            return new Cloud("dayCloud");
        }

        /// <summary>
        /// Places particle i. With back set, it goes to the right of that particle; otherwise it
        /// lines up past the right edge. Its height is a random row in the upper part of the
        /// screen.
        /// </summary>
        private void SetParticle(int i, int back = -1)
        {
            float xPadding = this._plane.width * 1.8f;
            float xPos = Futile.screen.halfWidth + (this._particles[i].width / 2);

            // A recycled particle goes 1.8 plane widths to the right of the current rearmost
            // particle, so spacing stays even.
            if (back > -1)
            {
                this._particles[i].x = xPadding + this._particles[back].x;
            }
            else
            {
                if (i == 0)
                {
                    this._particles[i].x = xPos;
                }
                else
                {
                    this._particles[i].x = xPos + (xPadding * i);
                }
            }

            // The same two variables are reused for vertical values. The lowest 30% of the screen
            // above the gutter is kept clear, and the band below a 15 px top margin is split into
            // rows of particle height plus 2 px. Example: screen height 640, gutter 0, particle
            // height 40 gives a band of 640 - 192 - 15 = 433, a top of 305 and 10 rows.
            xPos = 15f; ////offset
            xPadding = this._landscape.Gutter + (0.3f * (Futile.screen.height - this._landscape.Gutter));
            xPadding = Futile.screen.height - xPadding - xPos;
            xPos = Futile.screen.halfHeight - xPos;

            ////We need to get the closest integer via the 'Floor' method.
            int particleCount = (int)Math.Floor(xPadding / (this._particles[i].height + 2f));
            // Integer Range excludes its upper bound, so the row index runs 0..particleCount-2. In
            // the example above that puts y between 285 and 285 - 8 × 42 = -51.
            this._particles[i].y =
                xPos - (this._particles[i].height / 2f) -
                        (UnityEngine.Random.Range(0, (particleCount - 1)) * (this._particles[i].height + 2f));
        }

        /// <summary>
        /// Handles the first particle that overlaps the plane's rectangle and returns whether there
        /// was one.
        /// </summary>
        private bool CheckForCollision()
        {
            foreach (JParticle p in this._particles)
            {
                if (p.CheckIntersect(this._plane.localRect))
                {
                    // Animation.Status is set true after the first contact, so a particle that
                    // still overlaps the plane on later frames is not scored again.
                    if (!p.Animation.Status)
                    {
                        Dictionary<string, float> stats = p.CollisionDamage();

                        if (stats.ContainsKey("fuel"))
                        {
                            this._pFuel.percent += stats["fuel"]; //// View has an update that will pick-up.
                        }

                        // Records the cause only when this hit's negative change is what left the
                        // bar at zero.
                        if (this._pFuel.percent == 0 && stats["fuel"] < 0)
                        {
                            this._crashCause = p.ParticleName;
                        }

                        if (stats.ContainsKey("health"))
                        {
                            this._pHealth.percent += stats["health"];
                        }

                        if (this._pHealth.percent == 0 && stats["health"] < 0)
                        {
                            this._crashCause = p.ParticleName;
                        }

                        // The plane's damage animation runs while health is under 30; otherwise it
                        // is reset.
                        this._plane.Animation.Status = this._pHealth.percent < 30;
                        if (!this._plane.Animation.Status)
                        {
                            this._plane.ResetAnimation();
                        }

                        if (stats.ContainsKey("coins"))
                        {
                            // The total is kept only as label text. Example: "5" plus 10 gives 15,
                            // formatted "15.00", shown as "15".
                            float coins = float.Parse(this._lblCoins.text);
                            coins += stats["coins"];
                            this._lblCoins.text =
                                coins.ToString("N").Replace(".00", string.Empty);
                        }

                        if (p.ParticleName == "coin" || p.ParticleName == "cash" ||
                            p.ParticleName == "award")
                        {
                            FSoundManager.PlaySound("Coin", Constants.VOLUME);
                        }
                        else if (p.ParticleName == "dayCloud" || p.ParticleName == "twilightCloud" ||
                            p.ParticleName == "nightCloud")
                        {
                            FSoundManager.PlaySound("Damage_4", Constants.VOLUME);
                        }
                        else if (p.ParticleName == "alienCraft" || p.ParticleName == "meteor")
                        {
                            FSoundManager.PlaySound("Damage_3", Constants.VOLUME);
                        }
                        else if (p.ParticleName == "fuel")
                        {
                            FSoundManager.PlaySound("Fuel", Constants.VOLUME);
                        }
                        else if (p.ParticleName == "bird")
                        {
                            FSoundManager.PlaySound("Damage_2", Constants.VOLUME);
                        }

                        // The new label's list index doubles as its id; it is passed back through
                        // Destroy when the label's fade ends.
                        int i = this._pointsDisplay.Count;
                        this._pointsDisplay.Add(new PointsLabel(ref stats, i,
                                                                new Vector2(
                                                                          this._plane.x + (this._plane.width / 2f),
                                                                          this._plane.y)));
                        this._backGround.AddChild(this._pointsDisplay[i]);
                        this._pointsDisplay[i].Destroy += this.DestroyPointsLabel;
                    }

                    // Returns after the first overlapping particle, so at most one collision is
                    // handled per frame.
                    p.Animation.Status = true;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Detaches the label and leaves a null slot in its place, so the indices of the other
        /// labels do not shift.
        /// </summary>
        private void DestroyPointsLabel(int i)
        {
            this._backGround.RemoveChild(this._pointsDisplay[i]);
            this._pointsDisplay[i] = null;
        }

        /// <summary>
        /// One pass finds whether any Fuel particle exists, which particle is rearmost (largest x)
        /// and the first particle fully past the left edge. That first off-screen particle is then
        /// replaced, at most one per frame.
        /// </summary>
        private void ResetParticles()
        {
            bool hasFuel = false;
            int i = 0;
            int reset = -1;
            int back = 0;
            // Starts well left of the screen so that some particle always becomes the rearmost
            // one.
            float maxX = -Futile.screen.halfWidth - (this._plane.width * 5f);
            foreach (JParticle p in this._particles)
            {
                if (!hasFuel && p.GetType() == typeof(Fuel))
                {
                    hasFuel = true;
                }

                if (p.x > maxX)
                {
                    maxX = p.x;
                    back = i;
                }

                if (p.x < -Futile.screen.halfWidth - (p.width / 2f) && reset == -1)
                {
                    reset = i;
                }

                i++;
            }

            if (reset > -1)
            {
                this.SetParticle(reset, back);

                float x = this._particles[reset].x;
                float y = this._particles[reset].y;
                this._backGround.RemoveChild((FNode)this._particles[reset]);
                // The recycled spot is placed first, then filled with a new particle at the same
                // coordinates. A Fuel pickup is forced when fuel is under 30 and none is on
                // screen.
                this._particles[reset] = (!hasFuel && this._pFuel.percent < 30) ? new Fuel() : this.RandomParticle();
                this._particles[reset].x = x;
                this._particles[reset].y = y;
                this._backGround.AddChild((FNode)this._particles[reset]);
            }
        }

        /// <summary>
        /// Shows the pause screen with a snapshot of fuel, health and coins, stops the music and
        /// freezes the plane and every particle.
        /// </summary>
        private void btnPauseClick(FButton btn)
        {
            //// Pass status message to pause screen.
            this._pause =
                new PauseScreen(new Dictionary<string, string>
                { { "fuel", this._pFuel.percent.ToString() }, { "health", this._pHealth.percent.ToString() },
                  { "coins", this._lblCoins.text } });
            FSoundManager.StopMusic();
            this._pause.Destroy += this.removePauseScreen;

            foreach (JParticle p in this._particles)
            {
                p.Motion.Status = false;
            }

            // With the plane's motion status false, GoodToGo returns false, so UpdateView stops
            // the bars and collisions until the game resumes.
            this._plane.Motion.Status = false;
            this.AddChild(this._pause);
        }

        /// <summary>
        /// Called by the pause screen with the view to go to. An empty string resumes the game; any
        /// other name switches to that view, and the true argument is passed along with it.
        /// </summary>
        private void removePauseScreen(string view)
        {
            this.RemoveChild(this._pause);
            this._pause = null;
            Func.GamePlayMusic();

            if (view != string.Empty)
            {
                if (view != "Game View")
                {
                    // Gameplay music has just started, but leaving for any view other than a
                    // replay switches to the jingle.
                    FSoundManager.PlayMusic("ValsazaJingle", Constants.VOLUME);
                }

                App.SetCurrentView(view, true);
            }
            else
            {
                foreach (JParticle p in this._particles)
                {
                    p.Motion.Status = true;
                }

                this._plane.Motion.Status = true;
            }
        }

        /// <summary>
        /// Stores the results and the plane's last position in app status, then switches to the
        /// Results View; a recorded crash cause overrides the status passed in.
        /// </summary>
        private void ShowResults(string status)
        {
            if (this._crashCause != string.Empty)
            {
                status = this._crashCause;
            }

            App.SetStatus(
                        new Dictionary<string, object>
                        {
                            {
                                "results",
                                new Dictionary<string, string>
                                { { "fuel", this._pFuel.percent.ToString() }, { "health", this._pHealth.percent.ToString() },
                                  { "coins", this._lblCoins.text }, { "status", status } } } });

            App.SetStatus(new Dictionary<string, object> { { "plane_position", new Dictionary<string, float> { { "x", this._plane.x }, { "y", this._plane.y } } } });

            App.SetCurrentView("Results View");
        }

        /// <summary>
        /// Stacks the fuel, health, time and coin rows downward from the top-right, 10 px apart,
        /// with each icon 10 px left of its bar or label.
        /// </summary>
        private void SetPanel()
        {
            FSprite fIcon = new FSprite("fuel-icon");
            this._pFuel.x = Futile.screen.halfWidth - (this._pFuel.width / 2f) - 10f;
            this._pFuel.y = Futile.screen.halfHeight - fIcon.height - 10f;
            fIcon.x = this._pFuel.x - (this._pFuel.width / 2f) - (fIcon.width / 2f) - 10f;
            fIcon.y = this._pFuel.y;

            FSprite hIcon = new FSprite("plus-icon");
            this._pHealth.y = (fIcon.y - (fIcon.height / 2f) - (hIcon.height / 2f)) - 10f;
            this._pHealth.x = this._pFuel.x;
            hIcon.x = fIcon.x;
            hIcon.y = this._pHealth.y;

            FSprite tIcon = new FSprite("time-icon");
            this._pTime.y = (hIcon.y - (hIcon.height / 2f) - (tIcon.height / 2f)) - 10f;
            this._pTime.x = this._pFuel.x;
            tIcon.x = fIcon.x;
            tIcon.y = this._pTime.y;

            FSprite cIcon = new FSprite("coin-icon");
            this._lblCoins = new FLabel("Marvel", "0");
            this._lblCoins.y = (tIcon.y - (tIcon.height / 2f) - (cIcon.height / 2f)) - 10f;
            this._lblCoins.x = this._pFuel.x;
            cIcon.x = fIcon.x;
            cIcon.y = this._lblCoins.y;

            // Health starts full and time empty; fuel keeps whatever value the progress bar had
            // when it was created.
            this._pHealth.percent = 100;
            this._pTime.percent = 0;

            this._panels.AddChild(fIcon);
            this._panels.AddChild(hIcon);
            this._panels.AddChild(tIcon);
            this._panels.AddChild(cIcon);

            this._panels.AddChild(this._pFuel);
            this._panels.AddChild(this._pTime);
            this._panels.AddChild(this._pHealth);
            this._panels.AddChild(this._lblCoins);
        }

        /// <summary>
        /// Short-lived popup near the plane showing what a collision changed, with at most two
        /// icon-and-value pairs, then fading away.
        /// </summary>
        private class PointsLabel : FContainer
        {
            private int _index;

            private Vector2 _pos;

            private FLabel _lblA;

            private FLabel _lblB;

            private FSprite _imgA;

            private FSprite _imgB;

            public PointsLabel(ref Dictionary<string, float> d, int index, Vector2 pos)
            {
                this._index = index;
                // Fades on every update from the moment it is created.
                this.ListenForUpdate(this.FadePoints);

                // The first key present fills pair A and any later key fills pair B, in the order
                // fuel, health, coins.
                if (d.ContainsKey("fuel"))
                {
                    this.CreateElements("fuel", d["fuel"]);
                }

                if (d.ContainsKey("health"))
                {
                    this.CreateElements("health", d["health"]);
                }

                if (d.ContainsKey("coins"))
                {
                    this.CreateElements("coins", d["coins"]);
                }

                // Setting x and y through the overrides below lays out the child labels and icons.
                this._pos = new Vector2();
                this.x = pos.x;
                this.y = pos.y;
            }

            public delegate void SignalDelegate(int n);

            public event SignalDelegate Destroy;

            public override float x
            {
                get
                {
                    return this._pos.x;
                }

                // Values sit right of the anchor point and icons left of it, each with a 1 px gap.
                set
                {
                    this._pos.x = value;
                    this._lblA.x = value + (this._lblA.textRect.width / 2f) + 1f;
                    this._imgA.x = value - (this._imgA.width / 2f) - 1f;
                    if (this._lblB != null)
                    {
                        this._lblB.x = value + (this._lblB.textRect.width / 2f) + 1f;
                        this._imgB.x = value - (this._imgB.width / 2f) - 1f;
                    }
                }
            }

            public override float y
            {
                get
                {
                    return this._lblA.y;
                }

                // A single pair is centred on the value. With two pairs, A sits above it and B
                // below it, each offset by half a text height plus 1 px.
                set
                {
                    this._pos.y = value;
                    this._lblA.y = this._imgA.y = value;
                    if (this._lblB != null)
                    {
                        this._imgA.y = this._lblA.y = value + (this._lblA.textRect.height / 2f) + 1f;
                        this._lblB.y = this._imgB.y = value - (this._lblB.textRect.height / 2f) - 1f;
                    }
                }
            }

            private void CreateElements(string img, float points)
            {
                if (img == "fuel")
                {
                    img = "fuel-icon";
                }
                else if (img == "health")
                {
                    img = "plus-icon";
                }
                else if (img == "coins")
                {
                    img = "coin-icon";
                }

                if (this._lblA == null)
                {
                    this._lblA = new FLabel("Cicle", points.ToString());
                    // Gains show in green; zero and losses show in red.
                    this._lblA.color = points > 0 ? Color.green : Color.red;
                    this._imgA = new FSprite(img);
                    this.AddChild(this._lblA);
                    this.AddChild(this._imgA);
                }
                else
                {
                    this._lblB = new FLabel("Cicle", points.ToString());
                    this._lblB.color = points > 0 ? Color.green : Color.red;
                    this._imgB = new FSprite(img);
                    this.AddChild(this._lblB);
                    this.AddChild(this._imgB);
                }
            }

            /// <summary>
            /// Alpha drops by 1 per second. Once it falls below 0, after about a second, the label
            /// asks GameView to remove it by index.
            /// </summary>
            private void FadePoints()
            {
                if (this.alpha < 0)
                {
                    this.Destroy(this._index);
                }

                this.alpha -= UnityEngine.Time.deltaTime * 1f;
            }
        }
    }
}
