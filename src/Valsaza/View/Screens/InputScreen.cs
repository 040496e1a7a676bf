/*
 * Draws an immediate-mode settings form while isActive is set: a username text area, a sound
 * slider and a save button. Edits are held in the form's own fields until SaveSettings copies them
 * to Constants, clears isActive and switches back to the Main Menu view. ShowInput rebuilds its
 * layout on each call, so it has to be called on every GUI pass.
 */
using UnityEngine;

namespace Valsaza.View.Screens {
    public class InputScreen {
        private Rect _inputRect;
        private Rect _lblRect;
        private float _height;
        private int _fSize;
        private string _playerName = string.Empty;
        private float _soundVolume;
        public bool isActive;

        /// <summary>
        /// Seeds the form from the currently stored name and volume.
        /// </summary>
        public InputScreen() {
            this._playerName = Constants.PLAYER;
            this._soundVolume = Constants.VOLUME;
        }

        public float SoundVolume {
            get {
                return this._soundVolume;
            }
        }

        public string PlayerName {
            get {
                return this._playerName;
            }

        }

        

        public bool ShowInput(){

            if (!this.isActive) {
                return false;
            }

            // Resets both rects before the steps below push them down, which keeps the controls
            // from drifting lower on every redraw.
            this.initRect();
            GUIStyle lblStyle = new GUIStyle(GUI.skin.label);
            GUIStyle inputStyle = new GUIStyle(GUI.skin.textArea);
            inputStyle.fontSize = lblStyle.fontSize = this._fSize;
            GUI.Label(_lblRect, "Username", lblStyle);
            this._playerName = GUI.TextArea(_inputRect,
                                            this._playerName,
                                            inputStyle);
            // Steps both rects 2.3 row heights down for the sound row; the button then sits
            // another 1.2 rows below that.
            _inputRect.y += (this._height * 2.3f);
            _lblRect.y += (this._height * 2.3f);

            GUI.Label(_lblRect, "Sound Level", lblStyle);
            this._soundVolume = GUI.HorizontalSlider(_inputRect, this._soundVolume, 0f, 1f);

            _inputRect.y += (this._height * 1.2f);
            inputStyle = new GUIStyle(GUI.skin.button);
            inputStyle.fontSize = this._fSize;
            if (GUI.Button(_inputRect, "Save Settings", inputStyle)) {
                this.SaveSettings();
            }

            return true;
        }

        public void SaveSettings() {
            Constants.PLAYER = this._playerName;
            Constants.VOLUME = this._soundVolume;
            this.isActive = false;
            App.SetCurrentView("Main Menu", false);
        }

        private void initRect() {
            float width = Screen.width;
            // Sizes come from screen percentages: at 1280x720 a row is 326.4 wide and 48.96 high,
            // the right margin is 32.64 and the font size is 32.
            width = (25.5f * width) / 100;
            _height = Screen.height;
            _height = (6.8f * this._height) / 100;
            float margin = (this._height * 2) / 3;
            this._fSize = (int)(this._height / 1.5);

            this._inputRect = new Rect(Screen.width - width - margin, Screen.height / 2, width, _height);
            this._lblRect = new Rect(Screen.width - width - margin, Screen.height / 2 - _height,
                                              width, 2 * this._height);
        }

        private void SaveUserRelease() {
        }
    }
}
