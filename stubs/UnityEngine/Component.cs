// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour.
// The lifecycle (Awake, Start, Update, FixedUpdate, OnGUI) is driven by EngineHost.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		// Unity 4's active: the object's
		public bool active {
			get { return gameObject.active; }
			set { gameObject.active = value; }
		}

		public Rigidbody2D rigidbody2D {
			get { return gameObject.rigidbody2D; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponents<T> () where T : Component {
			return gameObject.GetComponents<T> ();
		}

		public void SendMessage (string methodName) {
			gameObject.SendMessage (methodName);
		}

		public void SendMessage (string methodName, object value) {
			gameObject.SendMessage (methodName, value);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal bool awoken;
		internal bool started;
		internal List<IEnumerator> coroutines = new List<IEnumerator> ();

		// Runs the routine to its first yield now, then a step a frame
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ()) {
				coroutines.Add (routine);
			}
		}

		internal void StepCoroutines () {
			foreach (IEnumerator routine in coroutines.ToArray ()) {
				if (!routine.MoveNext ()) {
					coroutines.Remove (routine);
				}
			}
		}

		internal void ResetLifecycle () {
			awoken = false;
			started = false;
			coroutines = new List<IEnumerator> ();
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}
}
