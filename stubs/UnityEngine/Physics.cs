// Stand-in for the Unity engine (UnityEngine): colliders and physics queries, in 2D (x and y).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Colliders test overlap in x and y only, and OverlapSphere checks a sphere against every
	/// collider Engine reports as active.
	/// </summary>
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool isTrigger;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		internal virtual bool Overlaps(Vector3 point, float radius) { return false; }
		internal virtual bool Overlaps(Collider other) { return false; }
		internal bool Active { get { return m_Enabled && !destroyed && go.inScene && go.activeInHierarchy; } }
		internal static float Scale2D(Transform t) { Vector3 s = t.lossyScale; return Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal float WorldRadius { get { return radius * Scale2D(transform); } }

		internal override bool Overlaps(Vector3 point, float r)
		{
			Vector3 d = WorldCenter - point;
			float reach = WorldRadius + r;
			return d.x * d.x + d.y * d.y <= reach * reach;
		}
		internal override bool Overlaps(Collider other)
		{
			return other is SphereCollider ? other.Overlaps(WorldCenter, WorldRadius) : other.Overlaps(this);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal Vector2 HalfExtents
		{
			get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
		}

		internal override bool Overlaps(Vector3 point, float r)
		{
			Vector3 c = WorldCenter;
			Vector2 h = HalfExtents;
			float dx = Math.Max(Math.Abs(point.x - c.x) - h.x, 0), dy = Math.Max(Math.Abs(point.y - c.y) - h.y, 0);
			return dx * dx + dy * dy <= r * r;
		}
		internal override bool Overlaps(Collider other)
		{
			BoxCollider b = other as BoxCollider;
			if (b == null) { SphereCollider s = other as SphereCollider; return s != null && Overlaps(s.WorldCenter, s.WorldRadius); }
			Vector3 c1 = WorldCenter, c2 = b.WorldCenter;
			Vector2 h1 = HalfExtents, h2 = b.HalfExtents;
			// Both boxes are treated as axis-aligned, ignoring rotation, unlike Unity, whose box
			// colliders turn with their transform.
			return Math.Abs(c1.x - c2.x) <= h1.x + h2.x && Math.Abs(c1.y - c2.y) <= h1.y + h2.y;
		}
	}

	public class Collision
	{
		internal Collision(Collider other) { collider = other; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Physics
	{
		/// Every enabled collider, trigger or not, that the sphere touches in x/y.
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> hits = new List<Collider>();
			foreach (Collider c in Engine.ActiveColliders()) if (c.Overlaps(position, radius)) hits.Add(c);
			return hits.ToArray();
		}
	}
}
