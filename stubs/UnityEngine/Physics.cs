// Stand-in for the Unity engine (not Unity's code): plain physics. Bodies move each fixed step; a
// collider is a box of its object's scale at its position; bodies are pushed out of solid boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode { Force, VelocityChange }

	public class Rigidbody : Component {
		internal Vector3 m_Velocity, pendingAcceleration, pendingVelocityChange;
		[SerializeField] internal bool m_UseGravity = true, m_IsKinematic, m_FreezeRotation;
		[SerializeField] internal float m_Mass = 1f;
		public Vector3 velocity { get => m_Velocity; set => m_Velocity = value; }
		public bool useGravity { get => m_UseGravity; set => m_UseGravity = value; }
		public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
		public bool freezeRotation { get => m_FreezeRotation; set => m_FreezeRotation = value; }
		public float mass { get => m_Mass; set => m_Mass = value; }

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force) {
			if (mode == ForceMode.Force) pendingAcceleration += force / m_Mass;
			else pendingVelocityChange += force;
		}
	}

	public class Collider : Component {
		[SerializeField] internal bool m_Enabled = true, m_IsTrigger;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
		internal bool Live => m_Enabled && !m_Destroyed && m_GameObject.inScene && m_GameObject.activeInHierarchy;
		internal Vector3 Min => transform.position - Extents;
		internal Vector3 Max => transform.position + Extents;
		/// <summary>
		/// The box is the object's lossy scale, axis-aligned at its position, so rotation and any
		/// mesh are ignored, unlike Unity, which turns the box with the object and sizes it from
		/// the collider's own settings.
		/// </summary>
		Vector3 Extents {
			get {
				Vector3 s = transform.lossyScale;
				return new Vector3 (Mathf.Abs (s.x), Mathf.Abs (s.y), Mathf.Abs (s.z)) * 0.5f;
			}
		}
	}
	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }

	public class Collision {
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit {
		public Transform transform => collider ? collider.transform : null;
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);
		static readonly bool[,] ignored = new bool[32, 32];
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> (), triggering = new HashSet<(Collider, Collider)> ();

		internal static void Reset () {
			gravity = new Vector3 (0, -9.81f, 0);
			System.Array.Clear (ignored);
			touching.Clear ();
			triggering.Clear ();
		}

		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore = true) {
			ignored[layer1, layer2] = ignore;
			ignored[layer2, layer1] = ignore;
		}

		static bool Overlap (Collider a, Collider b) {
			Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
			return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
		}

		static bool Related (Transform a, Transform b) {
			for (Transform t = a; !(t is null); t = t.m_Parent) if (t == (object)b) return true;
			for (Transform t = b; !(t is null); t = t.m_Parent) if (t == (object)a) return true;
			return false;
		}

		internal static void Step (float dt) {
			List<Collider> colliders = Engine.sceneComponents.OfType<Collider> ().Where (c => c.Live).ToList ();
			HashSet<(Collider, Collider)> nowTouching = new HashSet<(Collider, Collider)> (), nowTriggering = new HashSet<(Collider, Collider)> ();
			foreach (Rigidbody rb in Engine.sceneComponents.OfType<Rigidbody> ().ToList ()) {
				if (rb.m_Destroyed || !rb.m_GameObject.activeInHierarchy) continue;
				Vector3 v = rb.m_Velocity;
				if (!rb.m_IsKinematic) {
					v += rb.pendingVelocityChange + rb.pendingAcceleration * dt;
					if (rb.m_UseGravity) v += gravity * dt;
					rb.transform.position += v * dt;
				}
				rb.pendingVelocityChange = rb.pendingAcceleration = Vector3.zero;
				Collider own = rb.GetComponent<Collider> ();
				if (own is null || !own.Live) {
					rb.m_Velocity = v;
					continue;
				}
				foreach (Collider other in colliders) {
					if (other == (object)own || ignored[rb.m_GameObject.layer & 31, other.m_GameObject.layer & 31]
						|| Related (rb.transform, other.transform) || !Overlap (own, other)) continue;
					if (own.m_IsTrigger || other.m_IsTrigger) {
						nowTriggering.Add ((own, other));
						continue;
					}
					if (!rb.m_IsKinematic) v = PushOut (rb, own, other, v);
					nowTouching.Add ((own, other));
				}
				rb.m_Velocity = v;
			}
			// No OnCollisionExit is sent here when a pair stops touching, unlike Unity, which
			// sends it.
			foreach ((Collider a, Collider b) in nowTouching) {
				bool enter = !touching.Contains ((a, b));
				Notify (a, b, enter ? "OnCollisionEnter" : null, "OnCollisionStay", true);
			}
			foreach ((Collider a, Collider b) in nowTriggering) {
				Notify (a, b, triggering.Contains ((a, b)) ? null : "OnTriggerEnter", "OnTriggerStay", false);
			}
			foreach ((Collider a, Collider b) in triggering) {
				if (!nowTriggering.Contains ((a, b)) && a && b) Notify (a, b, "OnTriggerExit", null, false);
			}
			touching = nowTouching;
			triggering = nowTriggering;
		}

		/// <summary>Moves the body out along the axis of least overlap and stops it on that axis.</summary>
		static Vector3 PushOut (Rigidbody rb, Collider own, Collider other, Vector3 v) {
			Vector3 amin = own.Min, amax = own.Max, bmin = other.Min, bmax = other.Max;
			int axis = -1;
			float best = float.MaxValue, push = 0;
			for (int i = 0; i < 3; i++) {
				float up = bmax[i] - amin[i], down = amax[i] - bmin[i];
				float depth = up < down ? up : -down;
				if (Mathf.Abs (depth) < best) {
					best = Mathf.Abs (depth);
					push = depth;
					axis = i;
				}
			}
			Vector3 move = Vector3.zero;
			move[axis] = push;
			rb.transform.position += move;
			if (v[axis] * push < 0) v[axis] = 0;
			return v;
		}

		/// <summary>
		/// When both objects carry a Rigidbody, the pair is recorded once from each body's loop, so
		/// each object gets each message twice in one step, where Unity sends it once.
		/// </summary>
		static void Notify (Collider a, Collider b, string first, string then, bool collision) {
			foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) }) {
				object arg = collision ? new Collision { gameObject = other.gameObject } : (object)other;
				if (first != null) Engine.SendToObject (self.gameObject, first, arg);
				if (then != null) Engine.SendToObject (self.gameObject, then, arg);
			}
		}

		/// <summary>
		/// The mask ~0 takes every layer, layer 2 too, which Unity's default mask for this overload
		/// leaves out.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast (origin, direction, out hitInfo, float.PositiveInfinity, ~0);

		/// <summary>The nearest enabled collider on a layer in the mask; one the ray starts inside is not hit.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default;
			Vector3 dir = direction.normalized;
			float nearest = maxDistance;
			foreach (Collider c in Engine.sceneComponents.OfType<Collider> ()) {
				if (!c.Live || (layerMask & (1 << c.m_GameObject.layer)) == 0) continue;
				Vector3 min = c.Min, max = c.Max;
				float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++) {
					if (Mathf.Abs (dir[i]) < 1e-8f) {
						miss = origin[i] < min[i] || origin[i] > max[i];
					} else {
						float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
						tmin = Mathf.Max (tmin, Mathf.Min (t1, t2));
						tmax = Mathf.Min (tmax, Mathf.Max (t1, t2));
					}
				}
				if (miss || tmin > tmax || tmin < 0 || tmin > nearest) continue;
				nearest = tmin;
				hitInfo = new RaycastHit { collider = c, point = origin + dir * tmin };
			}
			return hitInfo.collider;
		}
	}
}
