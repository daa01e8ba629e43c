// Stand-in for the Unity engine: Input (a device whose state EngineHost sets), GUI.Button and the
// main camera, an orthographic one at the origin.
using System.Collections.Generic;

namespace UnityEngine {

	public static class Input {

		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		internal static Touch[] touches = new Touch[0];
		internal static bool mouseHeld;
		internal static bool mouseDown;
		internal static bool mouseUp;

		public static bool GetKey (KeyCode key) {
			return keys.Contains (key);
		}

		public static bool GetKeyDown (KeyCode key) {
			return keysDown.Contains (key);
		}

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch (int index) {
			return touches[index];
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp (int button) {
			return button == 0 && mouseUp;
		}

		public static Vector3 mousePosition { get; internal set; }
	}

	public static class GUI {

		// Pressed in the frame the mouse goes down inside it; GUI's y counts from the top
		public static bool Button (Rect position, string text) {
			Vector3 mouse = Input.mousePosition;
			return Input.mouseDown && position.Contains (new Vector2 (mouse.x, Screen.height - mouse.y));
		}
	}

	public class Camera : Behaviour {

		const float pixelsPerUnit = 100;

		public static Camera main { get; } = new Camera ();

		public Vector3 WorldToScreenPoint (Vector3 position) {
			return new Vector3 (Screen.width / 2 + position.x * pixelsPerUnit, Screen.height / 2 + position.y * pixelsPerUnit, position.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return new Vector3 ((position.x - Screen.width / 2) / pixelsPerUnit, (position.y - Screen.height / 2) / pixelsPerUnit, position.z);
		}
	}
}
