// Engine stand-in (not Unity): colliders, 2D physics queries and the navigation agent. No physics
// runs: shapes keep their values, and 2D triggers meet by their world bounds, two polygons only when their
// shapes overlap (touching edges or corners do not meet; the engine's frame sends the messages). A 2D query
// hits only what the simulated finger touches: the touched object's first enabled Collider2D, when the query
// point is the finger's point.
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		/// <summary>The shape's corners around the object, before its scale (a unit square unless the shape says otherwise).</summary>
		internal virtual Vector2[] Corners { get { return new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, 0.5f) }; } }
		/// <summary>The shape's world bounds (the object's rotation aside).</summary>
		public Bounds bounds
		{
			get
			{
				var cs = WorldCorners;
				var b = new Bounds(cs[0], Vector3.zero);
				foreach (var c in cs) b.Encapsulate(c);
				return b;
			}
		}
		/// <summary>The shape's corners in the world (the object's rotation aside).</summary>
		internal Vector2[] WorldCorners
		{
			get
			{
				Vector3 p = transform.position, s = transform.lossyScale;
				return Corners.Select(c => new Vector2(p.x + c.x * s.x, p.y + c.y * s.y)).ToArray();
			}
		}
	}
	public class BoxCollider2D : Collider2D { }
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points;
		internal override Vector2[] Corners { get { return points ?? base.Corners; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector2 point { get; set; }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>The touched object's first enabled Collider2D when point is the finger's point, else null.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			var go = Input.touchedObject;
			if (go == null || !go.activeInHierarchy || Vector2.Distance(point, Input.mousePosition) > 0.01f) return null;
			return go.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled);
		}
		public static Collider2D[] OverlapPointAll(Vector2 point)
		{
			var hit = OverlapPoint(point);
			return hit == null ? new Collider2D[0] : new[] { hit };
		}
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			var hit = OverlapPoint(origin);
			return hit == null ? new RaycastHit2D() : new RaycastHit2D { collider = hit, point = origin };
		}
	}

	/// <summary>No navigation mesh: the agent keeps its destination and does not move the object.</summary>
	public class NavMeshAgent : Behaviour
	{
		Vector3 destination;
		bool hasPath;
		public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0f; } }
	}
}
