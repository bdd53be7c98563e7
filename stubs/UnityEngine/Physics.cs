// Stand-in for the game engine (see README.md): plain physics. Rigidbodies (mass 1) integrate
// forces with no gravity and no collision response; colliders are boxes of their object's world
// scale; contacts become collision and trigger messages; rays and spheres query the boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		internal Vector3 force;

		public void AddForce(Vector3 force)
		{
			this.force += force;
		}

		/// <summary>Pushes away from the point, weaker with distance, nothing beyond the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (distance <= explosionRadius)
				AddForce((distance > 0 ? away / distance : Vector3.up) * explosionForce * (1 - distance / explosionRadius));
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;

		internal Vector3 Min { get { return transform.position - Half; } }
		internal Vector3 Max { get { return transform.position + Half; } }

		Vector3 Half
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
			}
		}

		internal bool HasBody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					if (t.gameObject.GetComponent<Rigidbody>() != null)
						return true;
				}
				return false;
			}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		const float Touching = 1e-4f;

		internal static readonly Dictionary<string, Collider[]> contacts = new Dictionary<string, Collider[]>();

		internal static void Step(float deltaTime)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
			{
				body.velocity += body.force / body.mass * deltaTime;
				body.force = Vector3.zero;
				body.transform.position += body.velocity * deltaTime;
			}
			Collider[] colliders = Object.FindObjectsOfType<Collider>();
			var touching = new Dictionary<string, Collider[]>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !(a.HasBody || b.HasBody) || !Overlap(a, b))
						continue;
					string key = a.GetInstanceID() + ":" + b.GetInstanceID();
					touching[key] = new[] { a, b };
					bool before = contacts.ContainsKey(key);
					// Trigger pairs send only OnTriggerEnter, once, on the step they start
					// touching. Unity also sends OnTriggerStay while they touch and OnTriggerExit
					// when they part. This stub sends neither, and the exit loop below skips
					// trigger pairs.
					if (a.isTrigger || b.isTrigger)
					{
						if (!before)
						{
							Scene.SendAll(a.gameObject, "OnTriggerEnter", b);
							Scene.SendAll(b.gameObject, "OnTriggerEnter", a);
						}
						continue;
					}
					string message = before ? "OnCollisionStay" : "OnCollisionEnter";
					// Each contact carries a single point, the center of the region where the two
					// boxes overlap. Unity reports the points where the shapes actually touch.
					Vector3 point = (Max(a.Min, b.Min) + Min(a.Max, b.Max)) * 0.5f;
					Scene.SendAll(a.gameObject, message, Contact(b, point));
					Scene.SendAll(b.gameObject, message, Contact(a, point));
				}
			}
			foreach (KeyValuePair<string, Collider[]> ended in contacts.Where(c => !touching.ContainsKey(c.Key)))
			{
				Collider a = ended.Value[0], b = ended.Value[1];
				if (a.isTrigger || b.isTrigger)
					continue;
				if (a != null)
					Scene.SendAll(a.gameObject, "OnCollisionExit", Contact(b, b.transform.position));
				if (b != null)
					Scene.SendAll(b.gameObject, "OnCollisionExit", Contact(a, a.transform.position));
			}
			contacts.Clear();
			foreach (KeyValuePair<string, Collider[]> pair in touching)
				contacts.Add(pair.Key, pair.Value);
		}

		static Collision Contact(Collider other, Vector3 point)
		{
			return new Collision { collider = other, contacts = new[] { new ContactPoint { point = point } } };
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
			return aMin.x <= bMax.x + Touching && bMin.x <= aMax.x + Touching
				&& aMin.y <= bMax.y + Touching && bMin.y <= aMax.y + Touching
				&& aMin.z <= bMax.z + Touching && bMin.z <= aMax.z + Touching;
		}

		static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
		static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }

		/// <summary>The nearest box that the ray enters within maxDistance; boxes holding the origin are passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			if (d == Vector3.zero)
				return false;
			float nearest = maxDistance;
			foreach (Collider collider in Object.FindObjectsOfType<Collider>())
			{
				float enter = Enter(origin, d, collider.Min, collider.Max);
				if (enter > 0 && enter <= nearest)
				{
					nearest = enter;
					hitInfo = new RaycastHit { point = origin + d * enter, distance = enter, collider = collider };
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}

		/// <summary>Where the ray enters the box, or -1 when it misses it.</summary>
		static float Enter(Vector3 origin, Vector3 d, Vector3 min, Vector3 max)
		{
			float enter = float.MinValue, exit = float.MaxValue;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			return enter <= exit ? enter : -1;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Object.FindObjectsOfType<Collider>()
				.Where(c => Vector3.Distance(Min(Max(position, c.Min), c.Max), position) <= radius).ToArray();
		}
	}
}
