// Not part of Unity: the host's side of the stand-in engine, played by the example and the tests.
// It builds scenes (the hook that LoadLevel calls), runs frames and the lifecycle messages,
// sets the input device and the device's paths and platform, and sends OnApplicationPause.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public static class EngineHost {

		// Seconds a frame at time scale 1
		public static float FrameStep = 0.02f;

		// Builds the objects of the scene that LoadLevel names
		public static Action<string> SceneBuilder;

		public static string PersistentDataPath = Path.Combine (Path.GetTempPath (), "GameData");
		public static string StreamingAssetsPath = Path.Combine (AppContext.BaseDirectory, "StreamingAssets");
		public static RuntimePlatform Platform = RuntimePlatform.WindowsEditor;

		// What the game asked of the device
		public static string OpenedUrl;
		public static bool QuitAsked;

		static int building;
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		// Builds a scene's objects; their Awake waits until all of them are there
		public static void Build (string level, Action build) {
			Application.loadedLevelName = level;
			building++;
			try {
				build ();
			} finally {
				building--;
			}
			if (building == 0) {
				MonoBehaviour[] pending = pendingAwake.ToArray ();
				pendingAwake.Clear ();
				foreach (MonoBehaviour behaviour in pending) {
					if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy) {
						Awaken (behaviour);
					}
				}
			}
		}

		// Start (once), FixedUpdate, Update, coroutines and OnGUI on every live behaviour
		public static void Frame (int count = 1) {
			for (int i = 0; i < count; i++) {
				MonoBehaviour[] behaviours = Behaviours ();
				foreach (MonoBehaviour b in behaviours) {
					if (Live (b) && !b.started) {
						b.started = true;
						Call (b, "Start", null, false);
					}
				}
				if (Input.mouseDown) {
					Collider2D clicked = Physics2D.OverlapPoint (Camera.main.ScreenToWorldPoint (Input.mousePosition));
					if (clicked != null) {
						foreach (Component c in clicked.gameObject.components.ToArray ()) {
							Call (c, "OnMouseDown", null, false);
						}
					}
				}
				foreach (string message in new[] { "FixedUpdate", "Update", null, "OnGUI" }) {
					foreach (MonoBehaviour b in behaviours) {
						if (!Live (b)) {
							continue;
						}
						if (message == null) {
							b.StepCoroutines ();
						} else {
							Call (b, message, null, false);
						}
					}
				}
				Input.keysDown.Clear ();
				Input.mouseDown = false;
				Input.mouseUp = false;
				Input.touches = new Touch[0];
			}
		}

		public static void SendApplicationPause (bool pause) {
			foreach (MonoBehaviour b in Behaviours ()) {
				if (Live (b)) {
					Call (b, "OnApplicationPause", pause, true);
				}
			}
		}

		public static void SetKey (KeyCode key, bool held) {
			if (!held) {
				Input.keys.Remove (key);
			} else if (Input.keys.Add (key)) {
				Input.keysDown.Add (key);
			}
		}

		// The mouse at a screen point, its button held or not
		public static void SetMouse (Vector2 position, bool held) {
			Input.mousePosition = position;
			Input.mouseDown = held && !Input.mouseHeld;
			Input.mouseUp = !held && Input.mouseHeld;
			Input.mouseHeld = held;
		}

		// The touches of the next frame
		public static void SetTouches (params Touch[] touches) {
			Input.touches = touches;
		}

		// An empty scene and a device as at boot
		public static void Reset () {
			foreach (GameObject go in GameObject.scene.ToArray ()) {
				go.DestroyObject ();
			}
			pendingAwake.Clear ();
			building = 0;
			SceneBuilder = null;
			Application.loadedLevelName = null;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Input.keys.Clear ();
			Input.keysDown.Clear ();
			SetMouse (new Vector2 (0, 0), false);
			Input.mouseUp = false;
			Input.touches = new Touch[0];
			Platform = RuntimePlatform.WindowsEditor;
			OpenedUrl = null;
			QuitAsked = false;
		}

		internal static void Awaken (Component component) {
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null || behaviour.awoken) {
				return;
			}
			if (building > 0) {
				if (!pendingAwake.Contains (behaviour)) {
					pendingAwake.Add (behaviour);
				}
				return;
			}
			behaviour.awoken = true;
			Call (behaviour, "Awake", null, false);
		}

		internal static void AwakeHierarchy (GameObject go) {
			foreach (Component c in go.components.ToArray ()) {
				Awaken (c);
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				if (child.gameObject.activeInHierarchy) {
					AwakeHierarchy (child.gameObject);
				}
			}
		}

		// Calls a behaviour's method of that name, public or not, inherited too; false when it has none
		internal static bool Call (Component component, string name, object value, bool withValue) {
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null || behaviour.destroyed) {
				return false;
			}
			MethodInfo method = FindMethod (behaviour.GetType (), name, withValue);
			if (method == null) {
				return false;
			}
			try {
				method.Invoke (behaviour, method.GetParameters ().Length == 1 ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
			return true;
		}

		static MethodInfo FindMethod (Type type, string name, bool withValue) {
			string key = type.FullName + "." + name + withValue;
			MethodInfo found;
			if (methods.TryGetValue (key, out found)) {
				return found;
			}
			MethodInfo other = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					int count = m.GetParameters ().Length;
					if (m.Name != name || count > 1) {
						continue;
					}
					if (count == (withValue ? 1 : 0)) {
						found = found ?? m;
					} else {
						other = other ?? m;
					}
				}
			}
			found = found ?? other;
			methods[key] = found;
			return found;
		}

		static MonoBehaviour[] Behaviours () {
			return GameObject.scene.SelectMany (go => go.components).OfType<MonoBehaviour> ().ToArray ();
		}

		static bool Live (MonoBehaviour b) {
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}
	}
}
