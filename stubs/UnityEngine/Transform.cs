// Stand-in for the Unity engine: Transform, the position, rotation and scale of an object,
// and its place among its parent's children.
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component {

		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
		}

		// Setting the parent keeps the world position, as in Unity
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				Attach (value);
				position = world;
			}
		}

		internal void Attach (Transform newParent) {
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add (this);
			}
		}

		public Transform FindChild (string name) {
			return children.Find (child => child.name == name);
		}

		public void Rotate (Vector3 eulerAngles) {
			localRotation = localRotation * Quaternion.Euler (eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		public void Rotate (float x, float y, float z) {
			Rotate (new Vector3 (x, y, z));
		}

		// Moves in the object's own axes
		public void Translate (Vector3 translation) {
			position += rotation * translation;
		}
	}
}
