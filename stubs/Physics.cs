// Stand-in for the Unity engine's physics (namespace UnityEngine): colliders are axis-aligned boxes, and a
// body that moved in a step is told of the first box that its path enters. No gravity, no pushing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Each Step moves each live rigidbody by velocity times deltaTime unless it is FreezeAll. It
	/// then sweeps the body's own box from its last position to the new one against the other
	/// boxes, each grown by that box's size. Pairs passed to IgnoreCollision are skipped. For the
	/// nearest hit within this step, OnCollisionEnter goes to both objects' scripts.
	/// </summary>
	public enum RigidbodyConstraints { None, FreezeAll }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public bool freezeRotation;
		internal Vector3? last;

		public Vector3 position => transform.position;

		public void MovePosition(Vector3 position) {
			if (constraints != RigidbodyConstraints.FreezeAll) transform.position = position;
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 min => transform.position + center - size / 2;
		internal Vector3 max => transform.position + center + size / 2;
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public GameObject gameObject;
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
	}

	public static class Physics {
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider collider1, Collider collider2) {
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		// The nearest box that the ray enters from outside.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = default;
			float nearest = float.PositiveInfinity;
			foreach (BoxCollider box in Engine.Live<BoxCollider>())
				if (Enter(origin, direction, box.min, box.max, nearest, out float t, out Vector3 normal))
					(nearest, hitInfo) = (t, new RaycastHit { collider = box, point = origin + direction * t, normal = normal });
			return hitInfo.collider != null;
		}

		internal static void Step() {
			List<BoxCollider> boxes = Engine.Live<BoxCollider>();
			foreach (Rigidbody body in Engine.Live<Rigidbody>()) {
				Vector3 from = body.last ?? body.position;
				if (body.constraints != RigidbodyConstraints.FreezeAll) body.transform.position += body.velocity * Time.deltaTime;
				Vector3 to = (body.last = body.position).Value;
				BoxCollider own = body.GetComponent<BoxCollider>();
				if (own == null || from == to) continue;
				BoxCollider first = null;
				float nearest = 1;
				foreach (BoxCollider box in boxes)
					if (box != own && !ignored.Contains((own, box)) && Enter(from + own.center, to - from, box.min - own.size / 2, box.max + own.size / 2, nearest, out float t, out _))
						(first, nearest) = (box, t);
				if (first == null) continue;
				ContactPoint[] contacts = { new ContactPoint { point = from + own.center + (to - from) * nearest } };
				Collide(body.gameObject, first, contacts);
				Collide(first.gameObject, own, contacts);
			}
		}

		static void Collide(GameObject target, Collider other, ContactPoint[] contacts) {
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
				script.Send("OnCollisionEnter", new Collision { gameObject = other.gameObject, collider = other, contacts = contacts });
		}

		// Where, as a fraction of direction no further than reach, a path from outside the box enters it.
		static bool Enter(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max, float reach, out float t, out Vector3 normal) {
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			normal = Vector3.zero;
			t = 0;
			for (int a = 0; a < 3; a++) {
				if (direction[a] == 0) {
					if (origin[a] < min[a] || origin[a] > max[a]) return false;
					continue;
				}
				float t1 = (min[a] - origin[a]) / direction[a], t2 = (max[a] - origin[a]) / direction[a];
				if (Math.Min(t1, t2) > near) {
					near = Math.Min(t1, t2);
					normal = Vector3.zero;
					normal[a] = -Math.Sign(direction[a]);
				}
				far = Math.Min(far, Math.Max(t1, t2));
			}
			t = near;
			return near >= 0 && near <= far && near <= reach;
		}
	}

	// A flat terrain: its ground is at height 0 everywhere.
	public class Terrain : Behaviour {
		public static Terrain activeTerrain => Engine.Live<Terrain>().FirstOrDefault();
		public float SampleHeight(Vector3 worldPosition) => 0;
	}
}
