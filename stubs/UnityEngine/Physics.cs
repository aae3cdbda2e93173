// Stand-in for UnityEngine physics: Raycast/OverlapSphere against active box colliders (axis-aligned), Rigidbody velocity integration
// per fixed step, and OnTrigger*/OnCollision* messages from overlapping bounds (no collision response).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; } = true;
		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		internal bool Usable(int mask) { return !destroyed && enabled && go.activeInHierarchy && (mask & (1 << go.layer)) != 0 && Shape(); }
		internal virtual bool Shape() { return false; }
		internal virtual void Box(out Vector3 min, out Vector3 max) { min = max = transform.position; }
		internal virtual bool Ray(Vector3 o, Vector3 d, out float dist, out Vector3 normal) { dist = 0f; normal = Vector3.zero; return false; }
		internal virtual bool Near(Vector3 p, float r) { return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		internal override bool Shape() { return true; }

		internal override void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center), s = Transform.Mul(size, transform.lossyScale);
			Vector3 h = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
			min = c - h;
			max = c + h;
		}

		internal override bool Ray(Vector3 o, Vector3 d, out float dist, out Vector3 normal)
		{
			Vector3 mn, mx;
			Box(out mn, out mx);
			float[] O = { o.x, o.y, o.z }, D = { d.x, d.y, d.z }, lo = { mn.x, mn.y, mn.z }, hi = { mx.x, mx.y, mx.z };
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity, sign = 0f;
			int axis = -1;
			dist = 0f;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(D[i]) < 1e-9f)
				{
					if (O[i] < lo[i] || O[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - O[i]) / D[i], t2 = (hi[i] - O[i]) / D[i], s = -1f;
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; s = 1f; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (axis < 0 || tmin < 0f) return false;
			dist = tmin;
			normal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
			return true;
		}

		internal override bool Near(Vector3 p, float r)
		{
			Vector3 mn, mx;
			Box(out mn, out mx);
			Vector3 q = new Vector3(Math.Clamp(p.x, mn.x, mx.x), Math.Clamp(p.y, mn.y, mx.y), Math.Clamp(p.z, mn.z, mx.z)) - p;
			return q.x * q.x + q.y * q.y + q.z * q.z <= r * r;
		}
	}

	public class MeshCollider : Collider
	{
	}

	public enum RigidbodyInterpolation { Interpolate }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; } = 1f;
		public RigidbodyInterpolation interpolation { get; set; }
		public Vector3 position { get { return transform.position; } }

		public void AddTorque(Vector3 torque) { angularVelocity += torque * (Time.fixedDeltaTime / mass); }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }

	}

	public class Collision
	{
	}

	public sealed class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static Vector3 gravity { get; } = new Vector3(0f, -9.81f, 0f);
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			if (len < 1e-6f) return false;
			Vector3 d = direction * (1f / len);
			bool found = false;
			foreach (Collider c in EngineLoop.colliders)
			{
				float t;
				Vector3 n;
				if (c.Usable(layerMask) && c.Ray(origin, d, out t, out n) && t <= maxDistance && (!found || t < hitInfo.distance))
				{
					found = true;
					hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c };
				}
			}
			return found;
		}


		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> r = new List<Collider>();
			foreach (Collider c in EngineLoop.colliders) if (c.Usable(layerMask) && c.Near(position, radius)) r.Add(c);
			return r.ToArray();
		}

		internal static void Simulate(float dt)
		{
			foreach (Rigidbody b in EngineLoop.bodies.ToArray())
			{
				if (b.destroyed || b.isKinematic || !b.gameObject.activeInHierarchy) continue;
				if (b.useGravity) b.velocity += gravity * dt;
				Transform t = b.transform;
				t.position = t.position + b.velocity * dt;
				Vector3 w = b.angularVelocity;
				float a = (float)Math.Sqrt(w.x * w.x + w.y * w.y + w.z * w.z);
				if (a > 7f) b.angularVelocity = w = w * (7f / a);
				if (a > 1e-6f) t.rotation = Quaternion.AngleAxis(Math.Min(a, 7f) * dt * 57.29578f, w * (1f / a)) * t.rotation;
			}
			Contacts();
		}

		static void Contacts()
		{
			List<Collider> live = EngineLoop.colliders.FindAll(c => c.Usable(-1));
			Dictionary<Collider, Rigidbody> body = new Dictionary<Collider, Rigidbody>();
			foreach (Collider c in live) body[c] = c.attachedRigidbody;
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			foreach (Collider a in live)
			{
				if (body[a] == null) continue;
				Vector3 amn, amx;
				a.Box(out amn, out amx);
				foreach (Collider b in live)
				{
					if (a == b || body[a] == body[b]) continue;
					(Collider, Collider) key = a.id < b.id ? (a, b) : (b, a);
					if (touching.Contains(key) || !Events(a, b, body)) continue;
					Vector3 bmn, bmx;
					b.Box(out bmn, out bmx);
					if (amn.x > bmx.x || bmn.x > amx.x || amn.y > bmx.y || bmn.y > amx.y || amn.z > bmx.z || bmn.z > amx.z) continue;
					touching.Add(key);
					Notify(key, contacts.Contains(key) ? "Stay" : "Enter");
				}
			}
			foreach ((Collider, Collider) key in contacts)
				if (!touching.Contains(key) && !key.Item1.destroyed && !key.Item2.destroyed) Notify(key, "Exit");
			contacts.Clear();
			contacts.UnionWith(touching);
		}

		static bool Events(Collider a, Collider b, Dictionary<Collider, Rigidbody> body)
		{
			if (a.isTrigger || b.isTrigger) return true;
			return (body[a] != null && !body[a].isKinematic) || (body[b] != null && !body[b].isKinematic);
		}

		static void Notify((Collider, Collider) key, string phase)
		{
			Collider a = key.Item1, b = key.Item2;
			bool trigger = a.isTrigger || b.isTrigger;
			Send(a, b, trigger, phase);
			Send(b, a, trigger, phase);
		}

		static void Send(Collider self, Collider other, bool trigger, string phase)
		{
			object arg = trigger ? (object)other : new Collision();
			Rigidbody r = self.attachedRigidbody;
			foreach (GameObject g in new[] { self.gameObject, r != null && r.gameObject != self.gameObject ? r.gameObject : null })
				if (g != null && g.activeInHierarchy)
					foreach (Component c in g.comps.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed)
							EngineLoop.Call((MonoBehaviour)c, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
		}
	}
}
