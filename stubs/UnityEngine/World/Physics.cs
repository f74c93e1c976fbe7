// Stand-in for Unity's Physics, RaycastHit, Collision, ContactPoint and LayerMask.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { Rigidbody rb = collider.Body; return rb != null ? rb.gameObject : collider.gameObject; } }
	}

	public struct LayerMask
	{
		/// <summary>
		/// Layer names come from this fixed table, not from the project's layer settings as in
		/// Unity.
		/// </summary>
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Wall", "Brick", "Paddle" };
		int m;
		public int value { get { return m; } }
		public static implicit operator int(LayerMask l) { return l.m; }
		public static implicit operator LayerMask(int i) { return new LayerMask { m = i }; }
		public static int NameToLayer(string name) { return name == null ? -1 : System.Array.IndexOf(names, name); }
	}

	public static class Physics
	{
		// A collider's world shape: a sphere (c, rad) or a box (c, rotation r, half extents h).
		internal struct Shape
		{
			public bool sphere;
			public Vector3 c, h;
			public Quaternion r;
			public float rad;
			public Vector3 Extents()
			{
				if (sphere) return Vector3.one * rad;
				Vector3 e = Vector3.zero;
				for (int i = 0; i < 3; i++) e += Abs(r * Axis(i)) * h[i];
				return e;
			}
			public float Step() { return sphere ? rad / 3f : Mathf.Max(Mathf.Min(h.x > 0 ? h.x : Mathf.Infinity, h.y > 0 ? h.y : Mathf.Infinity, h.z > 0 ? h.z : Mathf.Infinity) * 2f / 3f, 0.01f); }
		}

		struct Pair : System.IEquatable<Pair>
		{
			public Collider a, b;
			public bool Equals(Pair o) { return (a == (object)o.a && b == (object)o.b) || (a == (object)o.b && b == (object)o.a); }
			public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
		}

		const float Skin = 0.01f;
		const int DefaultRaycastLayers = ~(1 << 2);
		// Pairs in contact after the last step; the value says whether it is a trigger contact.
		static Dictionary<Pair, bool> touching = new Dictionary<Pair, bool>();

		static Vector3 Axis(int i) { return i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward; }
		static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }

		// Contact of a with b: n points from b toward a, depth is the overlap (negative when apart), p lies on the surfaces.
		static bool Touch(Shape a, Shape b, float skin, out Vector3 n, out float depth, out Vector3 p)
		{
			if (!a.sphere && b.sphere) { bool t = Touch(b, a, skin, out n, out depth, out p); n = -n; return t; }
			if (a.sphere && b.sphere)
			{
				Vector3 d = a.c - b.c;
				float m = d.magnitude;
				n = m > 1e-6f ? d / m : Vector3.up;
				depth = a.rad + b.rad - m;
				p = b.c + n * b.rad;
			}
			else if (a.sphere)
			{
				Quaternion inv = Quaternion.Inverse(b.r);
				Vector3 l = inv * (a.c - b.c), q = l, ln;
				bool inside = true;
				for (int i = 0; i < 3; i++)
					if (Mathf.Abs(l[i]) > b.h[i]) { inside = false; q[i] = Mathf.Clamp(l[i], -b.h[i], b.h[i]); }
				if (inside)
				{
					int k = 0;
					for (int i = 1; i < 3; i++) if (b.h[i] - Mathf.Abs(l[i]) < b.h[k] - Mathf.Abs(l[k])) k = i;
					ln = Axis(k) * (l[k] < 0 ? -1f : 1f);
					depth = a.rad + b.h[k] - Mathf.Abs(l[k]);
					q[k] = ln[k] * b.h[k];
				}
				else
				{
					Vector3 d = l - q;
					float m = d.magnitude;
					ln = d / m;
					depth = a.rad - m;
				}
				n = b.r * ln;
				p = b.c + b.r * q;
			}
			else
			{
				// Two boxes are compared by their world axis-aligned bounding boxes, so a rotated
				// box touches sooner than its oriented shape would in Unity.
				Vector3 ea = a.Extents(), eb = b.Extents(), lo = Vector3.Max(a.c - ea, b.c - eb), hi = Vector3.Min(a.c + ea, b.c + eb), o = hi - lo;
				int k = o.x <= o.y && o.x <= o.z ? 0 : o.y <= o.z ? 1 : 2;
				depth = o[k];
				n = Axis(k) * (a.c[k] < b.c[k] ? -1f : 1f);
				p = (lo + hi) * 0.5f;
			}
			return depth >= -skin;
		}

		static List<Collider> Live()
		{
			List<Collider> l = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (c.Live) l.Add(c);
			}
			return l;
		}

		static void Send(Collider to, string msg, object arg)
		{
			to.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = to.Body;
			if (rb != null && rb.gameObject != to.gameObject) rb.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
		}

		static Collision Hit(Collider other, Vector3 p, Vector3 n, bool enter)
		{
			// An entering collision carries a single contact point, where Unity can report
			// several.
			return new Collision { collider = other, contacts = enter ? new[] { new ContactPoint { point = p, normal = n } } : new ContactPoint[0] };
		}

		// A live collider in this step, with its body, world shape and bounding box.
		class Entry
		{
			public Collider c;
			public Rigidbody rb;
			public Shape s;
			public Vector3 lo, hi;
			public Entry Update() { s = c.GetShape(); Vector3 e = s.Extents(); lo = s.c - e; hi = s.c + e; return this; }
			public bool Near(Entry o) { return lo.x <= o.hi.x + Skin && o.lo.x <= hi.x + Skin && lo.y <= o.hi.y + Skin && o.lo.y <= hi.y + Skin && lo.z <= o.hi.z + Skin && o.lo.z <= hi.z + Skin; }
		}

		static List<Entry> all;
		static Dictionary<Pair, bool> seen;

		// First contact of a pair in this step: remember it and tell both sides.
		static void Meet(Collider a, Collider b, bool trigger, Vector3 p, Vector3 n)
		{
			Pair key = new Pair { a = a, b = b };
			if (seen.ContainsKey(key)) return;
			seen[key] = trigger;
			if (trigger) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
			else { Send(a, "OnCollisionEnter", Hit(b, p, n, true)); Send(b, "OnCollisionEnter", Hit(a, p, -n, true)); }
		}

		/// <summary>
		/// Unlike Unity, no Stay messages are ever sent here: a pair gets one Enter message when it
		/// first touches and one Exit message once it parts.
		/// </summary>
		internal static void Simulate(float dt)
		{
			all = new List<Entry>();
			foreach (Collider c in Live()) all.Add(new Entry { c = c, rb = c.Body }.Update());
			seen = new Dictionary<Pair, bool>(touching);
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				Rigidbody rb = (Rigidbody)o;
				if (!rb.isKinematic && rb.gameObject.activeInHierarchy) Move(rb, dt);
			}
			// The pairs touching at the end of the step; triggers need a rigidbody on one side.
			Dictionary<Pair, bool> now = new Dictionary<Pair, bool>();
			foreach (Entry a in all)
			{
				if (a.rb == null || !a.c.Live) continue;
				a.Update();
				foreach (Entry b in all)
				{
					if (b.rb == a.rb || !a.Near(b)) continue;
					Pair key = new Pair { a = a.c, b = b.c };
					bool trigger = a.c.isTrigger || b.c.isTrigger, kind;
					bool known = seen.TryGetValue(key, out kind);
					Vector3 n, p;
					float depth;
					if ((!trigger && !known) || now.ContainsKey(key) || !b.c.Live || !Touch(a.s, b.s, trigger ? 0f : Skin, out n, out depth, out p)) continue;
					if (!known) Meet(a.c, b.c, true, p, n);
					now[key] = known ? kind : true;
				}
			}
			foreach (KeyValuePair<Pair, bool> kv in seen)
			{
				Collider a = kv.Key.a, b = kv.Key.b;
				if (now.ContainsKey(kv.Key) || !a.Live || !b.Live) continue;
				if (kv.Value) { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); }
				else { Send(a, "OnCollisionExit", Hit(b, Vector3.zero, Vector3.zero, false)); Send(b, "OnCollisionExit", Hit(a, Vector3.zero, Vector3.zero, false)); }
			}
			touching = now;
			all = null;
			seen = null;
		}

		// Moves one body by its velocity in steps short enough not to pass through a thin collider.
		// A solid contact pushes the body out and reflects its velocity before the messages go out.
		static void Move(Rigidbody rb, float dt)
		{
			List<Entry> own = all.FindAll(e => e.rb == rb);
			float left = dt;
			for (int guard = 0; guard < 10000 && left > 0f; guard++)
			{
				if (!rb || !rb.gameObject.activeInHierarchy) return;
				float step = Mathf.Infinity, speed = rb.velocity.magnitude;
				foreach (Entry a in own) if (a.c.Live) step = Mathf.Min(step, a.s.Step());
				float h = speed * left > step ? step / speed : left;
				// Only velocity moves a body here: no gravity, drag, mass or forces act on it,
				// unlike a Unity Rigidbody.
				rb.position += rb.velocity * h;
				left -= h;
				foreach (Entry a in own)
				{
					a.Update();
					foreach (Entry b in all)
					{
						bool trigger = a.c.isTrigger || b.c.isTrigger;
						// Two moving bodies pass through each other; only their triggers meet.
						if (b.rb == rb || !a.Near(b) || (!trigger && b.rb != null && !b.rb.isKinematic) || !a.c.Live || !b.c.Live) continue;
						Vector3 n, p;
						float depth;
						if (!Touch(a.s, b.s, trigger ? 0f : Skin, out n, out depth, out p)) continue;
						if (!trigger)
						{
							if (depth > 0f) rb.position += n * depth;
							float into = Vector3.Dot(rb.velocity, n);
							// The whole inward part of the velocity is reflected, which gives a
							// fully elastic bounce on every material, where Unity's default
							// material does not bounce.
							if (into < 0f) rb.velocity -= 2f * into * n;
							a.Update();
						}
						Meet(a.c, b.c, trigger, p, n);
					}
				}
			}
		}

		static bool Cast(Shape s, Ray ray, out float t, out Vector3 n)
		{
			t = 0f;
			n = Vector3.zero;
			if (s.sphere)
			{
				Vector3 m = ray.origin - s.c;
				float b = Vector3.Dot(m, ray.direction), c = Vector3.Dot(m, m) - s.rad * s.rad, disc = b * b - c;
				if (c <= 0f || b > 0f || disc < 0f) return false;
				t = -b - Mathf.Sqrt(disc);
				n = (ray.GetPoint(t) - s.c).normalized;
				return true;
			}
			Quaternion inv = Quaternion.Inverse(s.r);
			Vector3 o = inv * (ray.origin - s.c), d = inv * ray.direction;
			float tmin = Mathf.NegativeInfinity, tmax = Mathf.Infinity;
			int k = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-9f) { if (Mathf.Abs(o[i]) > s.h[i]) return false; continue; }
				float t1 = (-s.h[i] - o[i]) / d[i], t2 = (s.h[i] - o[i]) / d[i];
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				if (t1 > tmin) { tmin = t1; k = i; }
				tmax = Mathf.Min(tmax, t2);
			}
			if (k < 0 || tmin < 0f || tmax < tmin) return false;
			t = tmin;
			n = s.r * (Axis(k) * (d[k] > 0 ? -1f : 1f));
			return true;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit { distance = Mathf.Infinity };
			foreach (Collider c in Live())
			{
				float t;
				Vector3 n;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !Cast(c.GetShape(), ray, out t, out n) || t > distance || t >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { point = ray.GetPoint(t), normal = n, distance = t, collider = c };
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			List<Collider> l = new List<Collider>();
			Shape s = new Shape { sphere = true, c = position, rad = radius };
			foreach (Collider c in Live())
			{
				Vector3 n, p;
				float depth;
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Touch(s, c.GetShape(), 0f, out n, out depth, out p)) l.Add(c);
			}
			return l.ToArray();
		}
	}
}
