namespace Valsaza.Status {

	using System.Collections.Generic;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;
	using UnityEngine;

	/// <summary>
	/// Keeps a string-keyed dictionary and writes it as one BinaryFormatter file under
	/// Application.persistentDataPath.
	/// </summary>
	public class GameStatus {
		private Dictionary<string, object> _state;
		private string _filePath;

		/// <summary>
		/// Initializes a new instance of the <see cref="GameStatus"/> class.
		/// </summary>
		public GameStatus() : this("playerInfo.dat") {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GameStatus"/> class.
		/// </summary>
		/// <param name="s">filepath.</param>
		public GameStatus(string s) {
			// The path is joined with '/', and FileName splits on it. A name that contains '/' is
			// therefore read back as its last segment only.
			_filePath = Application.persistentDataPath + "/" + s;
			_state = new Dictionary<string, object>();
		}

		/// <summary>
		/// Gets or sets the name of the file.
		/// </summary>
		/// <value>The name of the file.</value>
		public string FileName {
			get {
				string[] p = _filePath.Split('/');
				return p[p.Length - 1];
			}
			set {
				_filePath = Application.persistentDataPath + "/" + value;
			}
		}

		/// <summary>
		/// Unset the specified key.
		/// </summary>
		/// <returns>true/false</returns>
		/// <param name="key">Key.</param>
		public bool Unset(string key) {
			return _state.Remove(key);
		}

		/// <summary>
		/// Get the specified key.
		/// </summary>
		/// <returns>The get.</returns>
		/// <param name="key">Key.</param>
		public object Get(string key) {
			// A missing key and a key stored with a null value both return null, so callers cannot
			// tell them apart.
			return (_state.ContainsKey(key)) ? _state[key] : null;
		}

		/// <summary>
		/// Set the specified status.
		/// </summary>
		/// <param name="status">Status.</param>
		public void Set(Dictionary<string, object> status) {

			// Incoming keys overwrite existing ones and other keys are kept. A null status throws
			// in the foreach.
			foreach (KeyValuePair<string, object> kvp in status) {

				// remove existing key if it exists
				if (_state.ContainsKey(kvp.Key)) {
					_state.Remove(kvp.Key);
				}
				_state.Add(kvp.Key, kvp.Value);
			}
		}

		/// <summary>
		/// Saves the state.
		/// </summary>
		/// <returns>true when successful</returns>
		public bool SaveState() {
			try {
				FileStream file;

				// On an existing file, Truncate throws away the old contents before the write.
				if (!File.Exists(_filePath)) {
					file = File.Create(_filePath);
				} else {
					file = File.Open(_filePath, FileMode.Truncate);
				}


				BinaryFormatter serializer = new BinaryFormatter();
				using (file) {
					serializer.Serialize(file, _state);
				}
			} catch (IOException e) {
				Debug.Log(e.Message);
				return false;
			} catch (System.Exception e) {
				Debug.Log(e.Message);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Loads the state.
		/// </summary>
		/// <returns>true when successful</returns>
		public bool LoadState() {
			try {
				if (!File.Exists(_filePath)) {
					return false;
				}

				BinaryFormatter serializer = new BinaryFormatter();
				using (FileStream file = File.Open(_filePath, FileMode.Open)) {
					// If the file's root is not this dictionary type, the cast throws before
					// assignment. The method then returns false and the previous state is kept.
					_state = (Dictionary<string, object>)serializer.Deserialize(file);
				}
			} catch (IOException e) {
				Debug.Log(e.Message);
				return false;
			} catch (System.Exception e) {
				Debug.Log(e.Message);
				return false;
			}

			return true;
		}
	}
}
