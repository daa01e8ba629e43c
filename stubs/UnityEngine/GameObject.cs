// Stand-in for the Unity engine: UnityEngine.GameObject, the objects of the one open scene.
// Active state, components, children, SendMessage by name, and the finds over the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public sealed class GameObject : Object {

		// Every object of the scene, children too
		internal static readonly List<GameObject> scene = new List<GameObject> ();

		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		bool isActive = true;

		public string tag = "Untagged";

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			scene.Add (this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf {
			get { return isActive; }
		}

		public bool activeInHierarchy {
			get { return isActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active {
			get { return activeInHierarchy; }
			set { SetActive (value); }
		}

		/// <summary>
		/// Only Awake is sent here when the object becomes active; Unity also calls OnEnable and
		/// OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			isActive = value;
			if (activeInHierarchy) {
				EngineHost.AwakeHierarchy (this);
			}
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D> (); }
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault (c => type.IsInstanceOfType (c));
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent (typeof(T));
		}

		public T[] GetComponents<T> () where T : Component {
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (string className) {
			Type type = AppDomain.CurrentDomain.GetAssemblies ()
				.SelectMany (a => a.GetTypes ())
				.First (t => t.Name == className && typeof(Component).IsAssignableFrom (t));
			return AddComponent (type);
		}

		public Component AddComponent (Type type) {
			Component component = (Component)Activator.CreateInstance (type, true);
			component.gameObject = this;
			components.Add (component);
			if (activeInHierarchy) {
				EngineHost.Awaken (component);
			}
			return component;
		}

		public void SendMessage (string methodName) {
			Send (methodName, null, false);
		}

		public void SendMessage (string methodName, object value) {
			Send (methodName, value, true);
		}

		void Send (string methodName, object value, bool withValue) {
			bool received = false;
			if (activeInHierarchy) {
				foreach (Component component in components.ToArray ()) {
					received |= EngineHost.Call (component, methodName, value, withValue);
				}
			}
			if (!received) {
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// A name containing '/' is matched here as a whole name, unlike Unity, which reads it as a
		/// path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) {
			return scene.FirstOrDefault (go => go.activeInHierarchy && go.name == name);
		}

		public static GameObject FindWithTag (string tag) {
			return scene.FirstOrDefault (go => go.activeInHierarchy && go.tag == tag);
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return scene.Where (go => go.activeInHierarchy && go.tag == tag).ToArray ();
		}

		// A copy of this object, its components (fields as they are) and its children
		internal GameObject Copy () {
			GameObject copy = new GameObject (name);
			copy.tag = tag;
			copy.isActive = isActive;
			copy.transform.localPosition = transform.position;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components.Skip (1)) {
				Component c = (Component)component.CopyObject ();
				c.gameObject = copy;
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour != null) {
					behaviour.ResetLifecycle ();
				}
				copy.components.Add (c);
			}
			foreach (Transform child in transform.children) {
				GameObject childCopy = child.gameObject.Copy ();
				childCopy.transform.Attach (copy.transform);
				childCopy.transform.localPosition = child.localPosition;
			}
			return copy;
		}

		internal void RemoveComponent (Component component) {
			components.Remove (component);
			component.destroyed = true;
		}

		internal void DestroyObject () {
			if (destroyed) {
				return;
			}
			destroyed = true;
			scene.Remove (this);
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.DestroyObject ();
			}
			foreach (Component component in components) {
				component.destroyed = true;
			}
			transform.Attach (null);
		}
	}
}
