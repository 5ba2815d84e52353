// A plain stand-in for the engine's physics, written for this project's scripts; not the engine.
// Every collider is an axis-aligned box from its transform's position and scale; bodies move by
// their velocity, with no gravity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		internal Vector3 min { get { return transform.position - Size / 2; } }
		internal Vector3 max { get { return transform.position + Size / 2; } }
		Vector3 Size { get { Vector3 s = transform.localScale; return new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)); } }
	}

	public class CharacterController : Component { }

	public enum ForceMode { Force, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;

		// A force acts over the step, with a mass of 1; a velocity change acts at once.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += mode == ForceMode.Force ? force * Time.deltaTime : force;
		}
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}

		static IEnumerable<Collider> Solid()
		{
			return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => !c.isTrigger);
		}

		// Where the ray from origin along direction enters the box, if it does, and the face it
		// crosses; a ray that starts inside enters at 0 with no face.
		static bool Enter(Vector3 min, Vector3 max, Vector3 origin, Vector3 direction, out float enter, out Vector3 normal)
		{
			float far = float.MaxValue;
			enter = 0;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(direction[i]) < 1e-9f)
				{
					if (origin[i] < min[i] || origin[i] > max[i]) return false;
					continue;
				}
				float a = (min[i] - origin[i]) / direction[i], b = (max[i] - origin[i]) / direction[i];
				if (a > b) { float s = a; a = b; b = s; }
				if (a > enter)
				{
					enter = a;
					normal = Vector3.zero;
					normal[i] = direction[i] > 0 ? -1 : 1;
				}
				far = System.Math.Min(far, b);
				if (enter > far) return false;
			}
			return true;
		}

		// The nearest collider that the ray enters within distance; one that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (Collider c in Solid())
				if (Enter(c.min, c.max, origin, d, out float t, out Vector3 n) && t > 0 && t <= distance && t < hitInfo.distance)
					hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t };
			if (hitInfo.distance <= distance) return true;
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Linecast(Vector3 start, Vector3 end)
		{
			return Raycast(start, end - start, out RaycastHit hit, Vector3.Distance(start, end));
		}

		// Whether a collider's box comes within radius of the segment.
		public static bool CheckCapsule(Vector3 start, Vector3 end, float radius)
		{
			Vector3 r = Vector3.one * radius;
			return Solid().Any(c => Enter(c.min - r, c.max + r, start, end - start, out float t, out Vector3 n) && t <= 1);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		// Moves the bodies, then tells both sides of each pair whose boxes began to overlap, or,
		// where either is a trigger, that stay or leave.
		internal static void Step()
		{
			foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)))
				if (!body.isKinematic) body.transform.position += body.velocity * Time.deltaTime;
			List<Collider> all = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((!a.rigidbody && !b.rigidbody) || ignored.Contains((a, b)) || !Overlap(a, b)) continue;
					now.Add((a, b));
					bool trigger = a.isTrigger || b.isTrigger;
					if (!touching.Contains((a, b)))
					{
						World.SendToObject(a.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)b : Contact(a, b));
						World.SendToObject(b.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)a : Contact(b, a));
					}
					else if (trigger)
					{
						World.SendToObject(a.gameObject, "OnTriggerStay", b);
						World.SendToObject(b.gameObject, "OnTriggerStay", a);
					}
				}
			foreach (var (a, b) in touching)
				if (a && b && !now.Contains((a, b)) && (a.isTrigger || b.isTrigger))
				{
					World.SendToObject(a.gameObject, "OnTriggerExit", b);
					World.SendToObject(b.gameObject, "OnTriggerExit", a);
				}
			touching = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			for (int i = 0; i < 3; i++)
				if (amax[i] <= bmin[i] || bmax[i] <= amin[i]) return false;
			return true;
		}

		// The contact lies on the other's surface, along the axis of least depth; the normal points
		// out of that surface toward self.
		static Collision Contact(Collider self, Collider other)
		{
			Vector3 smin = self.min, smax = self.max, omin = other.min, omax = other.max;
			int axis = 0;
			float least = float.MaxValue, side = 1;
			for (int i = 0; i < 3; i++)
			{
				float below = smax[i] - omin[i], above = omax[i] - smin[i];
				if (System.Math.Min(below, above) < least)
				{
					least = System.Math.Min(below, above);
					axis = i;
					side = below < above ? -1 : 1;
				}
			}
			Vector3 point = Vector3.zero, normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
				point[i] = (System.Math.Max(smin[i], omin[i]) + System.Math.Min(smax[i], omax[i])) / 2;
			point[axis] = side > 0 ? omax[axis] : omin[axis];
			normal[axis] = side;
			return new Collision { contacts = new[] { new ContactPoint { point = point, normal = normal } } };
		}
	}
}
