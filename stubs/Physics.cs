// Stand-in for the Unity engine (not the engine itself): plain physics for the game's scripts.
// Bodies move by force, drag and velocity each fixed step, with no gravity since there is no
// ground; rays test the colliders' boxes; contacts are delivered by the host as Collision objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public float mass = 1;
		public bool isKinematic;
		public bool detectCollisions = true;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		Vector3 force;

		public void AddForce(Vector3 f) { force += f; }

		internal void Step(float dt)
		{
			if (!isKinematic)
			{
				velocity += force / mass * dt;
				velocity *= Mathf.Clamp01(1 - drag * dt);
				transform.position += velocity * dt;
			}
			force = Vector3.zero;
		}
	}

	/// <summary>A box of the given size around the object's position plus center.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;

		// The sideways slip is the body's velocity along the wheel's right axis.
		public bool GetGroundHit(out WheelHit hit)
		{
			Transform t = transform;
			while (t != null && t.GetComponent<Rigidbody>() == null) t = t.parent;
			hit = new WheelHit { sidewaysSlip = t == null ? 0 : Vector3.Dot(t.GetComponent<Rigidbody>().velocity, transform.right) };
			return true;
		}
	}

	public struct WheelHit
	{
		public float sidewaysSlip;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public struct Ray { }

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	/// <summary>A contact, built by the host and sent as OnCollisionEnter.</summary>
	public class Collision
	{
		public Collision(GameObject other, params Vector3[] points)
		{
			gameObject = other;
			contacts = points.Select(p => new ContactPoint { point = p }).ToArray();
		}

		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public ContactPoint[] contacts { get; private set; }
	}

	public static class Physics
	{
		internal static readonly List<Collider[]> ignored = new List<Collider[]>();

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add(new[] { a, b }); }

		public static bool GetIgnoreCollision(Collider a, Collider b)
		{
			return ignored.Any(p => (p[0] == a && p[1] == b) || (p[0] == b && p[1] == a));
		}

		// The nearest box in front of the origin; a box that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.Live().SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled))
			{
				Vector3 low = c.transform.position + c.center - c.size / 2, high = low + c.size;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					if (Mathf.Abs(d[i]) < 1e-6f)
					{
						if (origin[i] < low[i] || origin[i] > high[i]) far = float.NegativeInfinity;
						continue;
					}
					float t1 = (low[i] - origin[i]) / d[i], t2 = (high[i] - origin[i]) / d[i];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near >= 0 && near <= far && near <= distance)
				{
					distance = near;
					hitInfo = new RaycastHit { point = origin + d * near, collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
