// Stand-in of the Unity engine: box and sphere colliders in world space, ray casts, overlaps and trigger events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Bounds bounds => WorldBounds();
		internal virtual Bounds WorldBounds() => new Bounds(transform.position, Vector3.zero);
		/// <summary>
		/// A collider of no overriding type is never hit by a ray here, so only BoxCollider and
		/// SphereCollider answer Raycast and RaycastAll.
		/// </summary>
		internal virtual bool RayHit(Ray r, out float d) { d = 0; return false; }
		internal virtual bool Overlaps(Collider o) => bounds.Intersects(o.bounds);
		internal virtual bool OverlapsSphere(Vector3 c, float radius) => (bounds.ClosestPoint(c) - c).sqrMagnitude <= radius * radius;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds WorldBounds()
		{
			Vector3 min = Vector3.one * float.MaxValue, max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)));
				min = Vector3.Min(min, p);
				max = Vector3.Max(max, p);
			}
			return new Bounds((min + max) / 2, max - min);
		}
		internal override bool RayHit(Ray r, out float d)
		{
			Vector3 o = transform.InverseTransformPoint(r.origin), e = transform.InverseTransformPoint(r.origin + r.direction);
			var local = new Ray(o, e - o);
			d = 0;
			var box = new Bounds(center, size);
			if (box.Contains(o) || !box.IntersectRay(local, out float ld)) return false;
			d = Vector3.Distance(r.origin, transform.TransformPoint(local.GetPoint(ld)));
			return true;
		}
		internal override bool Overlaps(Collider o) => o is SphereCollider s ? s.Overlaps(this) : bounds.Intersects(o.bounds);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal Vector3 WorldCenter => transform.TransformPoint(center);
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
		internal override Bounds WorldBounds() => new Bounds(WorldCenter, Vector3.one * WorldRadius * 2);
		internal override bool RayHit(Ray r, out float d)
		{
			Vector3 oc = r.origin - WorldCenter;
			float b = Vector3.Dot(oc, r.direction), c = oc.sqrMagnitude - WorldRadius * WorldRadius, disc = b * b - c;
			d = -b - (float)Math.Sqrt(Math.Max(disc, 0));
			return disc >= 0 && c > 0 && d >= 0;
		}
		internal override bool Overlaps(Collider o) => o.OverlapsSphere(WorldCenter, WorldRadius);
		internal override bool OverlapsSphere(Vector3 c, float r) => (c - WorldCenter).magnitude <= r + WorldRadius;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		internal const int DefaultRaycastLayers = ~(1 << 2);
		internal const int AllLayers = -1;
		static HashSet<long> touching = new HashSet<long>();

		static List<Collider> Active(int mask)
		{
			var r = new List<Collider>();
			foreach (GameObject go in Engine.objects)
				if ((mask & (1 << go.layer)) != 0 && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider col && col.enabled && !col.destroyed) r.Add(col);
			return r;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Active(layerMask))
				if (c.RayHit(ray, out float d) && d <= maxDistance)
					hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hit = default;
			bool any = false;
			foreach (RaycastHit h in RaycastAll(ray, maxDistance, layerMask))
				if (!any || h.distance < hit.distance) { hit = h; any = true; }
			return any;
		}
		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(ray, out _, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
			Active(layerMask).FindAll(c => c.OverlapsSphere(position, radius)).ToArray();

		/// <summary>
		/// Only OnTriggerEnter is ever sent, once when a pair starts touching; OnTriggerStay and
		/// OnTriggerExit never fire and no Rigidbody is needed, whereas Unity sends all three and
		/// only when one of the two objects has a Rigidbody.
		/// </summary>
		internal static void Triggers()
		{
			var cols = Active(AllLayers);
			var boxes = new List<(Collider c, Bounds b)>();
			foreach (Collider c in cols) boxes.Add((c, c.bounds));
			boxes.Sort((a, b) => a.b.min.x.CompareTo(b.b.min.x));
			var now = new HashSet<long>();
			var enter = new List<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
			{
				var (a, ab) = boxes[i];
				for (int j = i + 1; j < boxes.Count && boxes[j].b.min.x <= ab.max.x; j++)
				{
					var (b, bb) = boxes[j];
					if (!(a.isTrigger || b.isTrigger) || Under(a.transform, b.transform) || Under(b.transform, a.transform) || !ab.Intersects(bb) || !a.Overlaps(b)) continue;
					long key = (long)Math.Min(a.id, b.id) << 32 | (uint)Math.Max(a.id, b.id);
					now.Add(key);
					if (!touching.Contains(key)) enter.Add((a, b));
				}
			}
			touching = now;
			foreach (var (a, b) in enter)
			{
				Send(a, b);
				Send(b, a);
			}
		}
		static bool Under(Transform t, Transform p) => t == p || (t.parentT != null && Under(t.parentT, p));
		static void Send(Collider to, Collider other)
		{
			if (to.destroyed || other.destroyed || !to.gameObject.activeInHierarchy) return;
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Engine.Call(mb, "OnTriggerEnter", other, true);
		}
		internal static void Reset() { touching = new HashSet<long>(); }
	}
}
