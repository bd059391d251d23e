// Stand-in for Unity's physics as the scripts use it: colliders, queries (OverlapSphere, Raycast
// with an optional layer mask, RaycastAll) and the enter messages sent each fixed step; nothing is
// simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		/// <summary>The closest point of the collider to p, in world space.</summary>
		internal virtual Vector3 Closest(Vector3 p) { return transform.position; }
		internal virtual bool Cast(Ray ray, out float distance, out Vector3 normal) { distance = 0; normal = Vector3.zero; return false; }

		internal bool Overlaps(Collider other)
		{
			if (other is SphereCollider s)
				return Vector3.Distance(Closest(s.Centre), s.Centre) <= s.WorldRadius;
			Vector3 p = other.Closest(transform.position);
			return Vector3.Distance(Closest(p), p) <= 1e-4f;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		/// <summary>
		/// The sphere sits exactly on transform.position in this stub, while Unity shifts it by the
		/// collider's center offset, a field this stub does not have.
		/// </summary>
		internal Vector3 Centre { get { return transform.position; } }
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 d = p - Centre;
			return d.magnitude <= WorldRadius ? p : Centre + d.normalized * WorldRadius;
		}

		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0; normal = Vector3.zero;
			Vector3 m = ray.origin - Centre;
			float b = Vector3.Dot(m, ray.direction), c = Vector3.Dot(m, m) - WorldRadius * WorldRadius;
			float disc = b * b - c;
			if (c <= 0 || b > 0 || disc < 0)
				return false;
			distance = -b - (float)Math.Sqrt(disc);
			normal = (ray.origin + ray.direction * distance - Centre).normalized;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		Vector3 Half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale); return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; } }
		/// <summary>
		/// The box is centred on transform.position as well, while Unity offsets it by the
		/// collider's center, which this stub lacks.
		/// </summary>
		Vector3 ToLocal(Vector3 p) { return Quaternion.Inverse(transform.rotation) * (p - transform.position); }

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 l = ToLocal(p), h = Half;
			Vector3 c = new Vector3(Math.Max(-h.x, Math.Min(h.x, l.x)), Math.Max(-h.y, Math.Min(h.y, l.y)), Math.Max(-h.z, Math.Min(h.z, l.z)));
			return transform.position + transform.rotation * c;
		}

		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0; normal = Vector3.zero;
			Vector3 o = ToLocal(ray.origin), d = Quaternion.Inverse(transform.rotation) * ray.direction, h = Half;
			float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, ha = { h.x, h.y, h.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(da[i]) < 1e-8f)
				{
					if (Math.Abs(oa[i]) > ha[i])
						return false;
					continue;
				}
				float t1 = (-ha[i] - oa[i]) / da[i], t2 = (ha[i] - oa[i]) / da[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > near) { near = t1; axis = i; }
				far = Math.Min(far, t2);
			}
			if (near > far || near < 0 || axis < 0)
				return false;
			float[] n = new float[3];
			n[axis] = da[axis] > 0 ? -1 : 1;
			distance = near;
			normal = transform.rotation * new Vector3(n[0], n[1], n[2]);
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		const int IgnoreRaycastLayer = 2;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider col && col.Live)
							all.Add(col);
			return all;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
				if (Vector3.Distance(c.Closest(position), position) <= radius)
					found.Add(c);
			return found.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = ~(1 << IgnoreRaycastLayer))
		{
			RaycastHit[] hits = Cast(ray, maxDistance, layerMask);
			hit = hits.Length > 0 ? hits[0] : default(RaycastHit);
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return Cast(new Ray(origin, direction), maxDistance, ~(1 << IgnoreRaycastLayer)); }

		static RaycastHit[] Cast(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Cast(ray, out float d, out Vector3 n) && d <= maxDistance)
					hits.Add(new RaycastHit { collider = c, distance = d, normal = n, point = ray.origin + ray.direction * d });
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		/// <summary>One fixed step: a collider on an object with a non-kinematic Rigidbody that
		/// starts to overlap another sends the enter message to both objects.</summary>
		internal static void Step()
		{
			// Only enter messages are sent in this stub. Unity also sends the stay and exit
			// messages for triggers and collisions.
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all)
			{
				Rigidbody body = a.gameObject.rigidbody;
				// In this stub a kinematic body never starts a contact, so it gets no
				// OnTriggerEnter from a static trigger. Unity sends trigger messages when either
				// collider has a Rigidbody, kinematic or not.
				if (body == null || body.isKinematic)
					continue;
				foreach (Collider b in all)
					if (b.gameObject != a.gameObject && !now.Contains((b, a)) && a.Overlaps(b))
						now.Add((a, b));
			}
			foreach ((Collider a, Collider b) in now)
				if (!touching.Contains((a, b)) && !touching.Contains((b, a)) && a.Live && b.Live)
				{
					if (a.isTrigger || b.isTrigger)
					{
						Deliver(a.gameObject, "OnTriggerEnter", b);
						Deliver(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Deliver(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
						Deliver(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching = now;
		}

		static void Deliver(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed && go.activeInHierarchy)
					Engine.Call(b, message, arg, true);
		}
	}
}
