// Stand-in for the Unity engine: 2D physics with no solver. Forces change a body's velocities;
// colliders are boxes of their size around their object, found by point and by ray.
using System;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody2D : Component {

		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float mass = 1;

		public void AddForce (Vector2 force) {
			AddForce (force, ForceMode2D.Force);
		}

		// Force acts over this frame's time, Impulse at once; a kinematic body takes none
		public void AddForce (Vector2 force, ForceMode2D mode) {
			if (!isKinematic) {
				velocity = velocity + force * ((mode == ForceMode2D.Force ? Time.deltaTime : 1) / mass);
			}
		}

		public void AddTorque (float torque) {
			if (!isKinematic) {
				angularVelocity += torque * Time.deltaTime / mass;
			}
		}
	}

	public class Collider2D : Behaviour {

		public Vector2 size = new Vector2 (1, 1);

		internal bool Contains (Vector2 point) {
			Vector3 centre = transform.position;
			return Math.Abs (point.x - centre.x) <= size.x / 2 && Math.Abs (point.y - centre.y) <= size.y / 2;
		}

		// Distance along the ray to the box, or -1 when the ray misses it
		internal float Cast (Vector2 origin, Vector2 direction) {
			Vector3 centre = transform.position;
			float near = 0;
			float far = float.MaxValue;
			float[] o = { origin.x, origin.y };
			float[] d = { direction.x, direction.y };
			float[] min = { centre.x - size.x / 2, centre.y - size.y / 2 };
			float[] max = { centre.x + size.x / 2, centre.y + size.y / 2 };
			for (int i = 0; i < 2; i++) {
				if (d[i] == 0) {
					if (o[i] < min[i] || o[i] > max[i]) {
						return -1;
					}
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i];
				float t2 = (max[i] - o[i]) / d[i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {

		static Collider2D[] Colliders () {
			return GameObject.scene.Where (go => go.activeInHierarchy)
				.SelectMany (go => go.GetComponents<Collider2D> ())
				.Where (c => c.enabled).ToArray ();
		}

		public static Collider2D OverlapPoint (Vector2 point) {
			return Colliders ().FirstOrDefault (c => c.Contains (point));
		}

		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) {
			RaycastHit2D hit = new RaycastHit2D ();
			float nearest = float.MaxValue;
			foreach (Collider2D c in Colliders ()) {
				float distance = c.Cast (origin, direction);
				if (distance >= 0 && distance < nearest) {
					nearest = distance;
					hit.collider = c;
				}
			}
			return hit;
		}
	}
}
