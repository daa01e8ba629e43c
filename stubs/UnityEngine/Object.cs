// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object.
// Names, instance ids, Destroy, DontDestroyOnLoad, Instantiate, and Unity's null rules
// (a destroyed object equals null and is false).
namespace UnityEngine {

	public class Object {

		static int lastId;
		int id = ++lastId;
		internal bool destroyed;
		string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID () {
			return id;
		}

		// A copy with its own id, not destroyed
		internal Object CopyObject () {
			Object copy = (Object)MemberwiseClone ();
			copy.id = ++lastId;
			copy.destroyed = false;
			return copy;
		}

		public static void Destroy (Object obj) {
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null) {
				go.DestroyObject ();
			} else if (component != null) {
				component.gameObject.RemoveComponent (component);
			}
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject;
			if (go == null) {
				go = ((Component)target).gameObject;
			}
			go.kept = true;
		}

		public static Object Instantiate (Object original) {
			GameObject copy = ((GameObject)original).Copy ();
			copy.name = original.name + "(Clone)";
			if (copy.activeInHierarchy) {
				EngineHost.AwakeHierarchy (copy);
			}
			return copy;
		}

		public static implicit operator bool (Object obj) {
			return !IsNull (obj);
		}

		public static bool operator == (Object a, Object b) {
			if (IsNull (a) || IsNull (b)) {
				return IsNull (a) && IsNull (b);
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode () {
			return id;
		}

		static bool IsNull (Object obj) {
			return ReferenceEquals (obj, null) || obj.destroyed;
		}
	}
}
