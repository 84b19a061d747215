// Stand-in for Unity's physics (Physics, Collider, BoxCollider, SphereCollider, Rigidbody, Ray,
// RaycastHit, Collision); no renderer. Box and sphere shapes only, a plain rigid-body step
// (gravity, forces, velocity) and trigger / collision messages; no collision response beyond a
// body stopping and resting on first contact.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject;
	}

	// World-space shape: a sphere (c, r) or an oriented box (c, q, half extents h).
	internal struct Shape
	{
		public bool box;
		public Vector3 c, h;
		public Quaternion q;
		public float r;
	}

	public abstract class Collider : Component
	{
		// Fields, not properties, so Instantiate copies them as it does Unity's serialized values.
		public bool enabled = true;
		public bool isTrigger;

		internal abstract Shape World();

		// The Rigidbody on this object or the nearest parent, as Unity's attachedRigidbody.
		internal Rigidbody Body()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Rigidbody rb = t.GetComponent<Rigidbody>();
				if (rb != null) return rb;
			}
			return null;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Shape World()
		{
			Vector3 s = transform.lossyScale;
			float k = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return new Shape { c = transform.TransformPoint(center), r = radius * k };
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Shape World()
		{
			Vector3 s = transform.lossyScale;
			Vector3 h = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
			return new Shape { box = true, c = transform.TransformPoint(center), q = transform.rotation, h = h };
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;
		// Force and torque gathered until the next step (Unity's default ForceMode.Force); spin is
		// the angular velocity in radians per second, with unit inertia per unit mass.
		internal Vector3 force, torque, spin;

		public void AddForce(Vector3 force) { this.force += force; }
		public void AddForce(float x, float y, float z) { force += new Vector3(x, y, z); }
		public void AddTorque(float x, float y, float z) { torque += new Vector3(x, y, z); }

		// Pushes away from the explosion, seen upwardsModifier below its position, with the force
		// falling linearly to zero at the radius; nothing beyond the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			float dist = (transform.position - explosionPosition).magnitude;
			if (explosionRadius > 0 && dist > explosionRadius) return;
			float k = explosionRadius > 0 ? 1 - dist / explosionRadius : 1;
			Vector3 from = explosionPosition - new Vector3(0, upwardsModifier, 0);
			force += (transform.position - from).normalized * (explosionForce * k);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static HashSet<Rigidbody> resting = new HashSet<Rigidbody>();

		// Enabled colliders on active objects.
		static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in GameObject.All)
				if (go.activeInHierarchy)
					foreach (Collider c in go.GetComponents<Collider>())
						if (c.enabled) list.Add(c);
			return list;
		}

		/// <summary>Moves the bodies one step, then sends trigger and collision messages.</summary>
		internal static void Step(float dt)
		{
			foreach (GameObject go in GameObject.All)
				if (go.activeInHierarchy)
					foreach (Rigidbody rb in go.GetComponents<Rigidbody>())
					{
						if (!rb.isKinematic)
						{
							// A body touching a solid collider rests on it: no gravity while in contact.
							if (rb.useGravity && !resting.Contains(rb)) rb.velocity += gravity * dt;
							rb.velocity += rb.force * (dt / rb.mass);
							rb.spin += rb.torque * (dt / rb.mass);
							rb.transform.position += rb.velocity * dt;
							if (rb.spin != Vector3.zero)
							{
								rb.transform.rotation = Quaternion.AngleAxis(rb.spin.magnitude * dt * Mathf.Rad2Deg, rb.spin) * rb.transform.rotation;
							}
						}
						rb.force = rb.torque = Vector3.zero;
					}

			List<Collider> cols = Colliders();
			var live = new HashSet<Collider>(cols);
			var shapes = new Shape[cols.Count];
			var bodies = new Rigidbody[cols.Count];
			for (int i = 0; i < cols.Count; i++) { shapes[i] = cols[i].World(); bodies[i] = cols[i].Body(); }
			var nowTriggers = new HashSet<(Collider, Collider)>();
			var nowContacts = new HashSet<(Collider, Collider)>();
			var events = new List<(string, Collider, Collider)>();
			resting.Clear();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (a.gameObject == b.gameObject || (bodies[i] != null && bodies[i] == bodies[j])) continue;
					// As in Unity, a pair gets messages only when one side has a Rigidbody.
					bool trigger = a.isTrigger || b.isTrigger;
					if (bodies[i] == null && bodies[j] == null) continue;
					if (!Overlap(shapes[i], shapes[j])) continue;
					var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
					if (trigger)
					{
						nowTriggers.Add(key);
						events.Add((triggers.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter", a, b));
						continue;
					}
					nowContacts.Add(key);
					foreach (Rigidbody rb in new[] { bodies[i], bodies[j] })
						if (rb != null && !rb.isKinematic)
						{
							resting.Add(rb);
							if (!contacts.Contains(key)) rb.velocity = Vector3.zero;
						}
					if (!contacts.Contains(key)) events.Add(("OnCollisionEnter", a, b));
				}
			// A pair that separated while both stay enabled and active gets OnTriggerExit.
			foreach (var p in triggers)
				if (!nowTriggers.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2))
					events.Add(("OnTriggerExit", p.Item1, p.Item2));
			triggers = nowTriggers;
			contacts = nowContacts;
			foreach (var (message, a, b) in events)
			{
				Send(message, a, b);
				Send(message, b, a);
			}
		}

		static void Send(string message, Collider to, Collider other)
		{
			if (!to || !other) return;
			object arg = message == "OnCollisionEnter" ? new Collision { collider = other, gameObject = other.gameObject } : (object)other;
			to.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		static bool Overlap(Shape a, Shape b)
		{
			if (!a.box && !b.box) return (a.c - b.c).sqrMagnitude <= (a.r + b.r) * (a.r + b.r);
			if (!a.box) return SphereBox(a, b);
			if (!b.box) return SphereBox(b, a);
			// Separating axes: the faces of both boxes and the cross products of their edges.
			Vector3[] ea = Edges(a), eb = Edges(b);
			var axes = new List<Vector3>(ea);
			axes.AddRange(eb);
			foreach (Vector3 u in ea)
				foreach (Vector3 v in eb)
				{
					Vector3 w = Vector3.Cross(u, v);
					if (w.sqrMagnitude > 1e-12f) axes.Add(w);
				}
			Vector3 d = b.c - a.c;
			foreach (Vector3 l in axes)
				if (Math.Abs(Vector3.Dot(d, l)) > Extent(ea, l) + Extent(eb, l)) return false;
			return true;
		}

		// The box's half-extent vectors along its own axes, in world space.
		static Vector3[] Edges(Shape s)
		{
			return new[] { s.q * new Vector3(s.h.x, 0, 0), s.q * new Vector3(0, s.h.y, 0), s.q * new Vector3(0, 0, s.h.z) };
		}

		static float Extent(Vector3[] e, Vector3 l)
		{
			return Math.Abs(Vector3.Dot(e[0], l)) + Math.Abs(Vector3.Dot(e[1], l)) + Math.Abs(Vector3.Dot(e[2], l));
		}

		static bool SphereBox(Shape s, Shape b)
		{
			Vector3 p = Quaternion.Inverse(b.q) * (s.c - b.c);
			Vector3 q = new Vector3(Math.Clamp(p.x, -b.h.x, b.h.x), Math.Clamp(p.y, -b.h.y, b.h.y), Math.Clamp(p.z, -b.h.z, b.h.z));
			return (p - q).sqrMagnitude <= s.r * s.r;
		}

		// Distance t along the unit direction d and the surface normal where the ray enters the
		// shape. As in Unity, a shape that holds the origin is not hit.
		static bool Hit(Shape s, Vector3 o, Vector3 d, out float t, out Vector3 n)
		{
			t = 0;
			n = Vector3.zero;
			if (!s.box)
			{
				Vector3 m = o - s.c;
				float b = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - s.r * s.r, disc = b * b - c;
				if (c <= 0 || b > 0 || disc < 0) return false;
				t = -b - (float)Math.Sqrt(disc);
				n = (o + d * t - s.c).normalized;
				return true;
			}
			Quaternion inv = Quaternion.Inverse(s.q);
			Vector3 lo3 = inv * (o - s.c), ld3 = inv * d;
			float[] lo = { lo3.x, lo3.y, lo3.z }, ld = { ld3.x, ld3.y, ld3.z }, h = { s.h.x, s.h.y, s.h.z };
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(lo[i]) > h[i]) inside = false;
				if (ld[i] == 0)
				{
					if (Math.Abs(lo[i]) > h[i]) return false;
					continue;
				}
				float t1 = (-h[i] - lo[i]) / ld[i], t2 = (h[i] - lo[i]) / ld[i];
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
			}
			if (inside || axis < 0 || tmin > tmax || tmin < 0) return false;
			float[] nl = new float[3];
			nl[axis] = ld[axis] > 0 ? -1 : 1;
			n = s.q * new Vector3(nl[0], nl[1], nl[2]);
			t = tmin;
			return true;
		}

		/// <summary>Nearest hit within maxDistance among enabled colliders (triggers included).</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if (!Hit(c.World(), origin, d, out float t, out Vector3 n) || t > best || (found && t == best)) continue;
				best = t;
				found = true;
				hitInfo.collider = c;
				hitInfo.point = origin + d * t;
				hitInfo.normal = n;
			}
			return found;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var s = new Shape { c = position, r = radius };
			return Colliders().FindAll(c => Overlap(s, c.World())).ToArray();
		}
	}
}
