// Stand-in for the Unity engine's player: the scene's objects and the frame loop. The host (the
// example) builds each scene and calls Frame, 50 frames a second of game time.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Engine {

		public static List<GameObject> Objects = new List<GameObject> ();
		internal static List<MonoBehaviour> Behaviours = new List<MonoBehaviour> ();
		internal static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>> ();
		// Scaled seconds since the start.
		internal static double time;

		// Builds the named level for Application.LoadLevel.
		public static Action<string> LevelBuilder;

		static void Each (Action<MonoBehaviour> call) {
			foreach (MonoBehaviour script in Behaviours.ToArray ()) {
				if (script && script.enabled && script.gameObject.activeInHierarchy) {
					call (script);
				}
			}
		}

		public static void Frame () {
			Each (s => { if (!s.awoken) { s.awoken = true; s.Call ("Awake"); } });
			Each (s => { if (!s.started) { s.started = true; s.Call ("Start"); } });
			if (Time.timeScale > 0) {
				Each (s => s.Call ("FixedUpdate"));
			}
			Each (s => s.Call ("Update"));
			Each (s => s.RunCoroutines ());
			Each (s => s.Call ("LateUpdate"));
			time += Time.deltaTime;
			foreach (KeyValuePair<Object, double> due in destroyQueue.ToArray ()) {
				if (due.Value <= time + 1e-6) {
					destroyQueue.Remove (due);
					Remove (due.Key);
				}
			}
		}

		// An asset such as a prefab: an object that is not part of the scene.
		public static GameObject Asset (string name) {
			GameObject asset = new GameObject (name);
			Objects.Remove (asset);
			return asset;
		}

		internal static void Remove (Object obj) {
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if (ReferenceEquals (go, null)) {
				return;
			}
			foreach (Transform child in go.transform.children) {
				Remove (child.gameObject);
			}
			foreach (Component c in go.components) {
				c.destroyed = true;
				Behaviours.Remove (c as MonoBehaviour);
			}
			Objects.Remove (go);
		}

		// Ends everything, kept objects too, as a new start of the game would.
		public static void Reset () {
			foreach (GameObject go in Objects.ToArray ()) {
				Remove (go);
			}
			destroyQueue.Clear ();
			PlayerPrefs.values.Clear ();
			Time.timeScale = 1;
		}
	}

	public static class Time {

		public static float timeScale = 1;

		public static float deltaTime {
			get { return 0.02f * timeScale; }
		}
	}

	public static class Application {

		// Ends the scene but for what DontDestroyOnLoad kept, then has the host build the level.
		public static void LoadLevel (string name) {
			foreach (GameObject go in Engine.Objects.ToArray ()) {
				if (!go.transform.parent && !go.kept) {
					Engine.Remove (go);
				}
			}
			Console.WriteLine ("level " + name);
			if (Engine.LevelBuilder != null) {
				Engine.LevelBuilder (name);
			}
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("url " + url);
		}
	}

	// Kept in memory; a missing key reads 0.
	public static class PlayerPrefs {

		internal static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			int value;
			values.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}
	}

	public static class Debug {

		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Random {

		static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}
}
