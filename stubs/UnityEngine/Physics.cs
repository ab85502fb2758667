// Part of the stand-in for the Unity engine: colliders, raycasts and overlaps (no physics engine: boxes and circles
// on the x,y plane, rotation ignored), Rigidbody2D velocity, layers.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] names = new string[32];
		static LayerMask()
		{
			names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
			names[8] = "Enemy"; names[9] = "CirlceCollider"; names[10] = "FireCreacker"; names[11] = "Slow"; names[12] = "Land";
		}

		int mask;
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { mask = intVal }; }

		public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
		internal static bool Has(int mask, int layer) { return (mask & (1 << layer)) != 0; }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public override string ToString() { return "Origin: " + origin + ", Dir: " + direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider?.transform; } }
	}

	/// <summary>3D collider (only BoxCollider here).</summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		internal virtual bool Bounds2D(out Vector2 min, out Vector2 max, out float nearZ) { min = max = Vector2.zero; nearZ = 0f; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
		/// <summary>x,y bounds from position + center*scale and size*scale, rotation ignored; nearZ = the face towards -z.</summary>
		internal override bool Bounds2D(out Vector2 min, out Vector2 max, out float nearZ)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			Vector3 half = Vector3.Scale(size, s) * 0.5f;
			half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
			min = new Vector2(c.x - half.x, c.y - half.y);
			max = new Vector2(c.x + half.x, c.y + half.y);
			nearZ = c.z - half.z;
			return true;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Ray ray) { return RaycastCore(ray, float.PositiveInfinity, DefaultRaycastLayers, out _); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return RaycastCore(ray, float.PositiveInfinity, DefaultRaycastLayers, out hitInfo); }

		/// <summary>Every enabled BoxCollider on an active object whose x,y bounds hold the ray's origin, nearest (lowest z) first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			var hits = new List<(RaycastHit hit, float z, int order)>();
			int order = 0;
			foreach (Collider c in EngineHost.colliders)
			{
				order++;
				if (c.destroyed || !c.enabled || !c.go.activeInHierarchy || !LayerMask.Has(layerMask, c.go.layer)) continue;
				if (!c.Bounds2D(out Vector2 min, out Vector2 max, out float nearZ)) continue;
				// Only the ray's origin is tested against each box's x,y bounds and its direction
				// is ignored, unlike Unity, which traces along the direction; a box whose near
				// face lies behind the origin gives a negative distance and is still hit.
				Vector3 o = ray.origin;
				if (o.x < min.x || o.x > max.x || o.y < min.y || o.y > max.y) continue;
				float distance = nearZ - o.z;
				if (distance > maxDistance) continue;
				hits.Add((new RaycastHit { collider = c }, nearZ, order));
			}
			// Nearest first; at equal z the collider made later (drawn on top) first.
			hits.Sort((a, b) => a.z != b.z ? a.z.CompareTo(b.z) : b.order.CompareTo(a.order));
			return hits.ConvertAll(h => h.hit).ToArray();
		}

		internal static bool RaycastCore(Ray ray, float maxDistance, int layerMask, out RaycastHit hit)
		{
			RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask);
			hit = all.Length > 0 ? all[0] : default(RaycastHit);
			return all.Length > 0;
		}

		/// <summary>Enabled BoxColliders on active objects within radius of position (x,y distance to the box).</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			var found = new List<Collider>();
			foreach (Collider c in EngineHost.colliders)
			{
				if (c.destroyed || !c.enabled || !c.go.activeInHierarchy || !LayerMask.Has(layerMask, c.go.layer)) continue;
				if (!c.Bounds2D(out Vector2 min, out Vector2 max, out _)) continue;
				// Distance is measured on x,y only and z is ignored, unlike Unity's
				// three-dimensional sphere test; rotation is also ignored.
				float dx = Mathf.Max(min.x - position.x, 0f, position.x - max.x);
				float dy = Mathf.Max(min.y - position.y, 0f, position.y - max.y);
				if (dx * dx + dy * dy <= radius * radius) found.Add(c);
			}
			return found.ToArray();
		}
	}

	/// <summary>A 2D collider's shape in world space: a circle or an axis-aligned box.</summary>
	internal struct Shape2D
	{
		public bool circle;
		public Vector2 center;
		public float radius;
		public Vector2 half;

		public static bool Overlap(Shape2D a, Shape2D b)
		{
			if (a.circle && b.circle)
			{
				float r = a.radius + b.radius;
				return (a.center - b.center).sqrMagnitude <= r * r;
			}
			if (a.circle) return CircleBox(a.center, a.radius, b);
			if (b.circle) return CircleBox(b.center, b.radius, a);
			return Mathf.Abs(a.center.x - b.center.x) <= a.half.x + b.half.x && Mathf.Abs(a.center.y - b.center.y) <= a.half.y + b.half.y;
		}
		public static bool CircleBox(Vector2 c, float r, Shape2D box)
		{
			float dx = Mathf.Max(Mathf.Abs(c.x - box.center.x) - box.half.x, 0f);
			float dy = Mathf.Max(Mathf.Abs(c.y - box.center.y) - box.half.y, 0f);
			return dx * dx + dy * dy <= r * r;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		internal Vector2 WorldCenter(Vector3 scale)
		{
			Vector3 p = transform.position;
			return new Vector2(p.x + offset.x * scale.x, p.y + offset.y * scale.y);
		}
		internal virtual Shape2D WorldShape() { return new Shape2D { center = WorldCenter(transform.lossyScale) }; }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		/// <summary>Radius times the larger of |lossyScale.x|, |lossyScale.y|.</summary>
		internal override Shape2D WorldShape()
		{
			Vector3 s = transform.lossyScale;
			return new Shape2D { circle = true, center = WorldCenter(s), radius = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)) };
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		internal override Shape2D WorldShape()
		{
			Vector3 s = transform.lossyScale;
			return new Shape2D { center = WorldCenter(s), half = new Vector2(Mathf.Abs(size.x * s.x) / 2f, Mathf.Abs(size.y * s.y) / 2f) };
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			Collider2D[] all = OverlapCircleAll(point, radius, layerMask);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>Enabled 2D colliders (circles and boxes) on active objects in layerMask that touch the circle.</summary>
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
		{
			var probe = new Shape2D { circle = true, center = point, radius = radius };
			var found = new List<Collider2D>();
			foreach (Collider2D c in EngineHost.colliders2D)
			{
				// Only CircleCollider2D and BoxCollider2D shapes are tested, as axis-aligned
				// circles and boxes, so a rotated box is treated as unrotated, unlike Unity.
				if (c.destroyed || !c.enabled || !c.go.activeInHierarchy || !LayerMask.Has(layerMask, c.go.layer)) continue;
				if (Shape2D.Overlap(probe, c.WorldShape())) found.Add(c);
			}
			return found.ToArray();
		}
	}

	/// <summary>Moves its object by velocity each frame (no gravity, no collisions).</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public bool isKinematic { get; set; }
	}
}
