// Stand-in for the Unity engine: 2D bodies and colliders as boxes, ray and box casts over them; the 3D types a few scripts name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }
	public enum CollisionDetectionMode2D { None, Discrete = 0, Continuous = 1 }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		public bool isKinematic;
		public bool fixedAngle;
		public CollisionDetectionMode2D collisionDetectionMode;
		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		/// <summary>
		/// Both modes change velocity at once, a force as force / mass times fixedDeltaTime, while
		/// Unity gathers added forces and applies them at the next physics step.
		/// </summary>
		public void AddForce(Vector2 force, ForceMode2D mode) { velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size / 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		internal virtual Vector2 LocalSize { get { return Vector2.zero; } }
		/// <summary>
		/// Rotation is ignored here, so the box is scaled but never turned, while Unity's bounds
		/// enclose the rotated shape.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0);
				return new Bounds(c, new Vector3(Mathf.Abs(LocalSize.x * s.x), Mathf.Abs(LocalSize.y * s.y), 0));
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 LocalSize { get { return size; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		/// <summary>
		/// Casts treat a circle as the square around it, so a ray can hit its corners, which
		/// Unity's circle shape would miss.
		/// </summary>
		internal override Vector2 LocalSize { get { return new Vector2(radius * 2, radius * 2); } }
	}

	public class Collision2D
	{
		public Collider2D collider;
		public Collider2D otherCollider;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Vector2 normal;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		static IEnumerable<Collider2D> Colliders(int layerMask)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
				foreach (Component c in go.components)
					if (c is Collider2D col && col.enabled && !col.destroyed && col.LocalSize != Vector2.zero) yield return col;
			}
		}

		// The distance along a ray at which it enters a box, or -1.
		static float Enter(Vector2 origin, Vector2 dir, Bounds b, float distance, out Vector2 normal)
		{
			float tMin = 0f, tMax = distance;
			normal = Vector2.zero;
			for (int axis = 0; axis < 2; axis++)
			{
				float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? dir.x : dir.y;
				float lo = axis == 0 ? b.min.x : b.min.y, hi = axis == 0 ? b.max.x : b.max.y;
				if (Mathf.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi) return -1f;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				float sign = -1f;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; sign = 1f; }
				if (t1 > tMin) { tMin = t1; normal = axis == 0 ? new Vector2(sign, 0) : new Vector2(0, sign); }
				tMax = Mathf.Min(tMax, t2);
				if (tMin > tMax) return -1f;
			}
			return tMin;
		}

		// A box of this size swept along a direction (a ray when the size is zero): every collider box it touches, nearest first.
		static RaycastHit2D[] Cast(Vector2 origin, Vector2 size, Vector2 direction, float distance, int layerMask)
		{
			Vector2 dir = direction.normalized;
			Vector3 grow = new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), 0);
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Colliders(layerMask))
			{
				Bounds b = c.bounds;
				float t = Enter(origin, dir, new Bounds(b.center, b.size + grow), distance, out Vector2 normal);
				if (t >= 0) hits.Add(new RaycastHit2D { collider = c, distance = t, point = origin + dir * t, normal = normal });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, Vector2.zero, direction, distance, layerMask);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
			return hits.Length > 0 ? hits[0] : new RaycastHit2D();
		}

		/// <summary>
		/// The angle is ignored and the box stays axis-aligned, while Unity turns it by that many
		/// degrees.
		/// </summary>
		public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, size, direction, distance, layerMask);
		}
	}

	public class Collider : Component { public bool isTrigger; }
	public class Rigidbody : Component { public bool isKinematic; }
	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
	}
	public class ControllerColliderHit { public Collider collider; }
}
