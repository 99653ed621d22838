// Stand-in for the Unity engine (not rebuilt here): plain 2D physics in x and y (z is depth).
// Bodies fall and move by their velocity; box colliders may be turned about z; raycasts hit boxes;
// overlapping colliders send OnTriggerEnter and OnTriggerExit. There is no collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum ForceMode {
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	[Flags]
	public enum RigidbodyConstraints {
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64
	}

	public enum RigidbodyInterpolation {
		None,
		Interpolate
	}

	public struct Ray {
		private Vector3 mOrigin;
		private Vector3 mDirection;

		public Ray (Vector3 inOrigin, Vector3 inDirection) {
			mOrigin = inOrigin;
			mDirection = inDirection.normalized;
		}

		public Vector3 origin { get { return mOrigin; } set { mOrigin = value; } }
		public Vector3 direction { get { return mDirection; } }
	}

	public struct RaycastHit {
		/// <summary>
		/// Only point and normal exist in this stub; Unity's hit also carries the collider, the
		/// distance and other fields.
		/// </summary>
		public Vector3 point;
		public Vector3 normal;
	}

	public static class LayerMask {
		private static Dictionary<string, int> sLayers = new Dictionary<string, int>();

		/// <summary>
		/// Each name gets the next user layer (8 up) the first time it is asked for.
		/// </summary>
		public static int NameToLayer (string inName) {
			int layer;
			if (!sLayers.TryGetValue(inName, out layer)) {
				// A name never asked for before gets a new layer here, counting up from 8, whereas
				// Unity returns -1 for a name that is not set up as a layer.
				layer = 8 + sLayers.Count;
				sLayers[inName] = layer;
			}
			return layer;
		}
	}

	/// <summary>
	/// Mass 1; a kinematic body ignores forces and moves only with its transform.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;

		public void AddForce (Vector3 inForce, ForceMode inMode) {
			if (isKinematic) {
				return;
			}
			bool isPerStep = inMode == ForceMode.Force || inMode == ForceMode.Acceleration;
			velocity += isPerStep ? inForce * Time.deltaTime : inForce;
		}

		public void AddForce (float inX, float inY, float inZ, ForceMode inMode) {
			AddForce(new Vector3(inX, inY, inZ), inMode);
		}

		/// <summary>
		/// Pushes away from the position, less with distance, nothing past the radius.
		/// </summary>
		public void AddExplosionForce (float inForce, Vector3 inPosition, float inRadius) {
			Vector3 away = transform.position - inPosition;
			away.z = 0f;
			float distance = away.magnitude;
			if (distance > inRadius) {
				return;
			}
			AddForce(away.normalized * inForce * (1f - distance / inRadius), ForceMode.Force);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>
	/// A box of this size centred on its object, turned with its object about z.
	/// </summary>
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		internal static HashSet<long> sOverlaps = new HashSet<long>();
		private static Dictionary<Collider, int> sIds = new Dictionary<Collider, int>();

		/// <summary>
		/// The nearest active, enabled box collider on a layer in the mask along the ray.
		/// </summary>
		public static bool Raycast (Ray inRay, out RaycastHit outHit, float inDistance, int inLayerMask) {
			outHit = new RaycastHit();
			float best = inDistance;
			bool isHit = false;
			foreach (Collider c in Host.sColliders) {
				// Only box colliders can be hit; sphere colliders are passed over, unlike Unity,
				// whose raycasts hit them too.
				BoxCollider box = c as BoxCollider;
				if ((object)box == null || !IsLive(box) || (inLayerMask & (1 << box.gameObject.layer)) == 0) {
					continue;
				}
				float angle = box.transform.rotation.zAngle;
				Vector3 o = Rotate(inRay.origin - box.transform.position, -angle);
				Vector3 d = Rotate(inRay.direction, -angle);
				float enter = float.MinValue, exit = float.MaxValue;
				Vector3 normal = Vector3.zero;
				if (!Slab(o.x, d.x, box.size.x * 0.5f, new Vector3(1f, 0f, 0f), ref enter, ref exit, ref normal)
					|| !Slab(o.y, d.y, box.size.y * 0.5f, new Vector3(0f, 1f, 0f), ref enter, ref exit, ref normal)
					|| enter < 0f || enter > exit || enter > best) {
					continue;
				}
				best = enter;
				isHit = true;
				outHit.point = inRay.origin + inRay.direction * enter;
				outHit.normal = Rotate(normal, angle);
			}
			return isHit;
		}

		private static bool Slab (float inOrigin, float inDir, float inHalf, Vector3 inAxis, ref float ioEnter, ref float ioExit, ref Vector3 ioNormal) {
			if (Math.Abs(inDir) < 1e-7f) {
				return inOrigin > -inHalf && inOrigin < inHalf;
			}
			float t0 = (-inHalf - inOrigin) / inDir;
			float t1 = (inHalf - inOrigin) / inDir;
			Vector3 normal = inAxis * (inDir > 0f ? -1f : 1f);
			if (t0 > t1) {
				float tmp = t0;
				t0 = t1;
				t1 = tmp;
			}
			if (t0 > ioEnter) {
				ioEnter = t0;
				ioNormal = normal;
			}
			ioExit = Math.Min(ioExit, t1);
			return true;
		}

		private static Vector3 Rotate (Vector3 inV, float inAngle) {
			float c = (float)Math.Cos(inAngle), s = (float)Math.Sin(inAngle);
			return new Vector3(inV.x * c - inV.y * s, inV.x * s + inV.y * c, inV.z);
		}

		private static bool IsLive (Collider inCollider) {
			return inCollider.enabled && !inCollider.mIsDestroyed && inCollider.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// One step: bodies fall and move, then trigger messages for pairs that began or stopped
		/// overlapping.
		/// </summary>
		internal static void Step (float inDt) {
			foreach (Rigidbody body in Host.sBodies) {
				if (body.isKinematic || body.mIsDestroyed || !body.gameObject.activeInHierarchy) {
					continue;
				}
				if (body.useGravity) {
					body.velocity += gravity * inDt;
				}
				if ((body.constraints & RigidbodyConstraints.FreezePositionX) != 0) { body.velocity.x = 0f; }
				if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0) { body.velocity.y = 0f; }
				if ((body.constraints & RigidbodyConstraints.FreezePositionZ) != 0) { body.velocity.z = 0f; }
				body.transform.position += body.velocity * inDt;
			}

			List<Collider> live = new List<Collider>();
			List<Collider> moving = new List<Collider>();
			foreach (Collider c in Host.sColliders) {
				if (IsLive(c)) {
					live.Add(c);
					// c.rigidbody looks only on the collider's own object, so a collider whose
					// Rigidbody sits on a parent counts as static here, unlike Unity, which
					// attaches it to that parent's body.
					if ((object)c.rigidbody != null) {
						moving.Add(c);
					}
				}
			}
			HashSet<long> overlaps = new HashSet<long>();
			List<Collider[]> entered = new List<Collider[]>();
			for (int i = 0; i < moving.Count; i++) {
				foreach (Collider b in live) {
					Collider a = moving[i];
					if ((moving.IndexOf(b) >= 0 && moving.IndexOf(b) <= i) || (!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !Overlap(a, b)) {
						continue;
					}
					long key = Key(a, b);
					overlaps.Add(key);
					if (!sOverlaps.Contains(key)) {
						entered.Add(new Collider[] { a, b });
					}
				}
			}
			List<Collider[]> exited = new List<Collider[]>();
			foreach (long key in sOverlaps) {
				if (!overlaps.Contains(key)) {
					Collider a = ById((int)(key >> 32)), b = ById((int)(key & 0xffffffff));
					// As in Unity, a pair that ended because one side went away gets no exit.
					if ((object)a != null && (object)b != null && IsLive(a) && IsLive(b)) {
						exited.Add(new Collider[] { a, b });
					}
				}
			}
			sOverlaps = overlaps;
			foreach (Collider[] pair in exited) {
				Tell(pair[0], "OnTriggerExit", pair[1]);
				Tell(pair[1], "OnTriggerExit", pair[0]);
			}
			foreach (Collider[] pair in entered) {
				// A collider turned off by an earlier message of this step no longer touches anything.
				if (!IsLive(pair[0]) || !IsLive(pair[1])) {
					sOverlaps.Remove(Key(pair[0], pair[1]));
					continue;
				}
				Tell(pair[0], "OnTriggerEnter", pair[1]);
				Tell(pair[1], "OnTriggerEnter", pair[0]);
			}
		}

		private static void Tell (Collider inTo, string inMessage, Collider inOther) {
			foreach (Component c in inTo.gameObject.mComponents.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb.mIsDestroyed) {
					Host.Send(mb, inMessage, inOther);
				}
			}
		}

		private static long Key (Collider inA, Collider inB) {
			return ((long)Id(inA) << 32) | (uint)Id(inB);
		}

		private static int Id (Collider inCollider) {
			int id;
			if (!sIds.TryGetValue(inCollider, out id)) {
				id = sIds.Count + 1;
				sIds[inCollider] = id;
			}
			return id;
		}

		private static Collider ById (int inId) {
			foreach (KeyValuePair<Collider, int> pair in sIds) {
				if (pair.Value == inId) {
					return pair.Key;
				}
			}
			return null;
		}

		private static bool Overlap (Collider inA, Collider inB) {
			SphereCollider sa = inA as SphereCollider, sb = inB as SphereCollider;
			if ((object)sa != null && (object)sb != null) {
				Vector3 d = inA.transform.position - inB.transform.position;
				return Math.Sqrt(d.x * d.x + d.y * d.y) < sa.radius + sb.radius;
			}
			if ((object)sa != null || (object)sb != null) {
				SphereCollider sphere = (object)sa != null ? sa : sb;
				BoxCollider box = (BoxCollider)((object)sa != null ? inB : inA);
				float angle = box.transform.rotation.zAngle;
				Vector3 p = Rotate(sphere.transform.position - box.transform.position, -angle);
				float dx = p.x - Mathf.Clamp(p.x, -box.size.x * 0.5f, box.size.x * 0.5f);
				float dy = p.y - Mathf.Clamp(p.y, -box.size.y * 0.5f, box.size.y * 0.5f);
				return dx * dx + dy * dy < sphere.radius * sphere.radius;
			}
			BoxCollider ba = (BoxCollider)inA, bb = (BoxCollider)inB;
			float aa = ba.transform.rotation.zAngle, ab = bb.transform.rotation.zAngle;
			Vector3[] axes = { Rotate(Vector3.up, aa), Rotate(new Vector3(1f, 0f, 0f), aa), Rotate(Vector3.up, ab), Rotate(new Vector3(1f, 0f, 0f), ab) };
			foreach (Vector3 axis in axes) {
				if (Separated(ba, aa, bb, ab, axis)) {
					return false;
				}
			}
			return true;
		}

		private static bool Separated (BoxCollider inA, float inAngleA, BoxCollider inB, float inAngleB, Vector3 inAxis) {
			float ra = Radius(inA, inAngleA, inAxis), rb = Radius(inB, inAngleB, inAxis);
			Vector3 d = inB.transform.position - inA.transform.position;
			return Math.Abs(d.x * inAxis.x + d.y * inAxis.y) >= ra + rb;
		}

		private static float Radius (BoxCollider inBox, float inAngle, Vector3 inAxis) {
			Vector3 right = Rotate(new Vector3(inBox.size.x * 0.5f, 0f, 0f), inAngle);
			Vector3 up = Rotate(new Vector3(0f, inBox.size.y * 0.5f, 0f), inAngle);
			return Math.Abs(right.x * inAxis.x + right.y * inAxis.y) + Math.Abs(up.x * inAxis.x + up.y * inAxis.y);
		}
	}
}
