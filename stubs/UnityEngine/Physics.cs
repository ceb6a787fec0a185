// Stand-in for Unity's cameras, colliders and rays. No dynamics: rays are cast against enabled colliders' world boxes,
// a CharacterController moves its transform, a Rigidbody keeps its values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }

		// A unit box through the transform, scaled by it.
		public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }

		protected static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(transform.lossyScale, size))); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;

		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(transform.lossyScale, new Vector3(radius * 2f, height, radius * 2f)))); }
		}
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;
		public Vector3 velocity;

		/// <summary>
		/// Moves through anything, always returns None and never sets isGrounded, unlike Unity,
		/// which stops the controller at colliders and sets both the flags and isGrounded from the
		/// move.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.None;
		}
	}

	/// <summary>
	/// Plain numbers 0 to 3 with no Flags attribute, unlike Unity, where Below is 4 and the values
	/// combine as bits.
	/// </summary>
	public enum CollisionFlags { None, Sides, Above, Below }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, force;
		bool kinematic;

		// A kinematic body is held still: it keeps no velocity of its own.
		public bool isKinematic
		{
			get { return kinematic; }
			set { kinematic = value; if (value) velocity = angularVelocity = Vector3.zero; }
		}

		public void AddForce(Vector3 f) { force = force + f; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void WakeUp() { }
		/// <summary>
		/// Gives the body's velocity at any point, unlike Unity, which adds the part due to angular
		/// velocity at that point.
		/// </summary>
		public Vector3 GetPointVelocity(Vector3 point) { return velocity; }
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 point, moveDirection;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>
		/// Overloads without a mask pass -1, which takes in layer 2 as well, unlike Unity, whose
		/// default mask leaves out the Ignore Raycast layer.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, -1); }

		// The nearest enabled collider on the layers of the mask whose box the ray enters within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (GameObject go in Host.Objects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					if (!c.enabled || !Enter(ray, c.bounds, out float d) || d > distance || d >= hit.distance) continue;
					hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return hit.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(new Ray(origin, direction), out RaycastHit hit, distance, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(new Ray(origin, direction), out hit, distance, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hit, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out RaycastHit hit, distance, layerMask); }

		public static bool Linecast(Vector3 start, Vector3 end) { return Linecast(start, end, out RaycastHit hit, -1); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return Linecast(start, end, out RaycastHit hit, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) { return Linecast(start, end, out hit, -1); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask) { return Raycast(new Ray(start, end - start), out hit, (end - start).magnitude, layerMask); }

		// Slab test: the distance at which the ray enters the box (0 when it starts on a face). A box that holds the start
		// strictly inside is not hit, as the engine's rays pass over it.
		static bool Enter(Ray ray, Bounds b, out float d)
		{
			float near = 0f, far = float.PositiveInfinity;
			bool inside = true;
			Vector3 lo = b.min, hi = b.max;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, dir = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { lo.x, lo.y, lo.z }, max = { hi.x, hi.y, hi.z };
			d = 0f;
			for (int i = 0; i < 3; i++)
			{
				inside &= min[i] < o[i] && o[i] < max[i];
				if (Math.Abs(dir[i]) < 1e-8f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / dir[i], t2 = (max[i] - o[i]) / dir[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				near = Math.Max(near, t1);
				far = Math.Min(far, t2);
				if (near > far) return false;
			}
			d = near;
			return !inside;
		}
	}

	// A perspective camera looking down its transform's forward axis.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f;
		public bool orthographic;

		/// <summary>
		/// Always projects in perspective and ignores orthographic, unlike Unity, which casts
		/// parallel rays from an orthographic camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
			float x = (p.x / Screen.width * 2f - 1f) * tan * aspect, y = (p.y / Screen.height * 2f - 1f) * tan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f), aspect = (float)Screen.width / Screen.height;
			return new Vector3((local.x / (local.z * tan * aspect) + 1f) * 0.5f, (local.y / (local.z * tan) + 1f) * 0.5f, local.z);
		}
	}
}
