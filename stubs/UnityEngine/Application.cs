// Stand-in for the Unity engine: Application (scene loads, paths, URLs, quit), Time, Screen, Debug.
// What the engine would know of the device is set on EngineHost.
using System;
using System.IO;

namespace UnityEngine {

	public static class Application {

		public static string loadedLevelName { get; internal set; }

		// Destroys every object that DontDestroyOnLoad does not keep, then builds the scene
		public static void LoadLevel (string name) {
			foreach (GameObject go in GameObject.scene.ToArray ()) {
				if (go.transform.parent == null && !go.kept) {
					go.DestroyObject ();
				}
			}
			EngineHost.Build (name, () => {
				if (EngineHost.SceneBuilder != null) {
					EngineHost.SceneBuilder (name);
				}
			});
		}

		// The folder is there, as on a device
		public static string persistentDataPath {
			get { return Directory.CreateDirectory (EngineHost.PersistentDataPath).FullName; }
		}

		public static string streamingAssetsPath {
			get { return EngineHost.StreamingAssetsPath; }
		}

		public static RuntimePlatform platform {
			get { return EngineHost.Platform; }
		}

		public static void OpenURL (string url) {
			Debug.Log ("OpenURL " + url);
			EngineHost.OpenedUrl = url;
		}

		public static void Quit () {
			Debug.Log ("Quit");
			EngineHost.QuitAsked = true;
		}
	}

	public static class Time {

		public static float timeScale = 1;

		public static float deltaTime {
			get { return EngineHost.FrameStep * timeScale; }
		}
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}
}
