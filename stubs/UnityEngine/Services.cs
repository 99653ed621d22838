// Stand-in for the Unity engine (not rebuilt here): time, logging, the application, input, saved
// preferences and the prefab assets, with Unity 4's names.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1f;

		/// <summary>
		/// One fixed step of 0.02 s, scaled, so a pause almost freezes physics and timers alike.
		/// </summary>
		public static float deltaTime { get { return Host.kStep * timeScale; } }
		public static float time { get { return (float)Host.sTime; } }
	}

	public static class Debug {
		public static void Log (object inMessage) {
			Console.WriteLine(inMessage);
		}

		public static void LogError (object inMessage) {
			Console.WriteLine("ERROR " + inMessage);
		}
	}

	public enum RuntimePlatform {
		LinuxEditor,
		Android
	}

	public static class Application {
		/// <summary>
		/// Scenes play as in the editor's play mode.
		/// </summary>
		public static bool isEditor { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxEditor; } }

		/// <summary>
		/// Done at the end of the frame: the old scene goes, the new one is built and wakes.
		/// </summary>
		public static void LoadLevel (string inName) {
			Host.RequestLoad(inName);
		}
	}

	public enum KeyCode {
		None,
		Space,
		Return,
		Escape,
		UpArrow,
		DownArrow,
		LeftArrow,
		RightArrow
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode inKey) { return Host.sKeysDown.Contains(inKey); }
		public static bool GetKeyUp (KeyCode inKey) { return Host.sKeysUp.Contains(inKey); }
	}

	/// <summary>
	/// Kept in a file of "key=value" lines, so a later run sees what an earlier one saved.
	/// </summary>
	public static class PlayerPrefs {
		private static string sPath = "game.prefs";
		private static Dictionary<string, int> sValues;

		/// <summary>
		/// The file; setting it forgets what was read from the last one.
		/// </summary>
		public static string path {
			get { return sPath; }
			set { sPath = value; sValues = null; }
		}

		private static Dictionary<string, int> Values {
			get {
				if (sValues == null) {
					sValues = new Dictionary<string, int>();
					if (File.Exists(sPath)) {
						foreach (string line in File.ReadAllLines(sPath)) {
							int split = line.LastIndexOf('=');
							if (split > 0) {
								sValues[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
							}
						}
					}
				}
				return sValues;
			}
		}

		public static bool HasKey (string inKey) { return Values.ContainsKey(inKey); }
		public static int GetInt (string inKey) { return GetInt(inKey, 0); }

		public static int GetInt (string inKey, int inDefault) {
			int value;
			return Values.TryGetValue(inKey, out value) ? value : inDefault;
		}

		public static void SetInt (string inKey, int inValue) { Values[inKey] = inValue; }

		public static void Save () {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values) {
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(sPath, lines);
		}
	}

	public static class Resources {
		public static Object Load (string inPath) { return Host.LoadAsset(inPath); }

		/// <summary>
		/// Every asset under the folder, in the order they were registered.
		/// </summary>
		public static Object[] LoadAll (string inPath) { return Host.LoadAssets(inPath); }
	}
}
