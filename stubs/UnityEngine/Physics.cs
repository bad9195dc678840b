// Stand-in for the Unity engine (not available here): plain physics. Rigidbodies fall and take forces, colliders
// are spheres and axis-aligned boxes that send OnTriggerEnter when they start to overlap, rays hit colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public float mass = 1;
		public Vector3 velocity;
		Vector3 force;

		/// <summary>Unity's default mode: the force acts over the next physics step.</summary>
		public void AddForce(Vector3 f) { force = force + f; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddRelativeForce(Vector3 f) { AddForce(transform.rotation * f); }

		internal void Step(float dt)
		{
			if (isKinematic) { force = Vector3.zero; return; }
			velocity = velocity + force / mass * dt + (useGravity ? Physics.gravity * dt : Vector3.zero);
			force = Vector3.zero;
			transform.position = transform.position + velocity * dt;
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			var r = (Rigidbody)src;
			isKinematic = r.isKinematic; useGravity = r.useGravity; mass = r.mass; velocity = r.velocity;
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
		/// <summary>Half sizes of the axis-aligned box around the collider, in world units.</summary>
		internal abstract Vector3 extents { get; }
		internal virtual bool sphere { get { return false; } }

		internal bool Overlaps(Collider o)
		{
			Vector3 a = worldCenter, b = o.worldCenter, ea = extents, eb = o.extents;
			if (sphere && o.sphere) return Vector3.Distance(a, b) <= ea.x + eb.x;
			if (sphere || o.sphere)
			{
				Collider s = sphere ? this : o, box = sphere ? o : this;
				Vector3 c = s.worldCenter, bc = box.worldCenter, e = box.extents;
				var p = new Vector3(Mathf.Clamp(c.x, bc.x - e.x, bc.x + e.x), Mathf.Clamp(c.y, bc.y - e.y, bc.y + e.y), Mathf.Clamp(c.z, bc.z - e.z, bc.z + e.z));
				return Vector3.Distance(p, c) <= s.extents.x;
			}
			return Math.Abs(a.x - b.x) <= ea.x + eb.x && Math.Abs(a.y - b.y) <= ea.y + eb.y && Math.Abs(a.z - b.z) <= ea.z + eb.z;
		}

		/// <summary>Distance along the ray to the first point inside the collider, or -1.</summary>
		internal float Intersect(Ray ray)
		{
			Vector3 c = worldCenter, e = extents, o = ray.origin, d = ray.direction;
			if (sphere)
			{
				Vector3 oc = o - c;
				float b = Vector3.Dot(oc, d), q = Vector3.Dot(oc, oc) - e.x * e.x, disc = b * b - q;
				if (disc < 0) return -1;
				float t = -b - Mathf.Sqrt(disc);
				if (t < 0) t = -b + Mathf.Sqrt(disc);
				return t;
			}
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < c[i] - e[i] || o[i] > c[i] + e[i]) return -1; continue; }
				float t1 = (c[i] - e[i] - o[i]) / d[i], t2 = (c[i] + e[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			return tmax < Math.Max(tmin, 0) ? -1 : Math.Max(tmin, 0);
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			var c = (Collider)src;
			enabled = c.enabled; center = c.center;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override bool sphere { get { return true; } }
		internal override Vector3 extents { get { float r = radius * transform.maxScale; return new Vector3(r, r, r); } }
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { base.CopyFrom(src, map); radius = ((SphereCollider)src).radius; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Boxes stay axis-aligned here, ignoring the object's rotation, unlike Unity, whose box
		/// colliders turn with their transform.
		/// </summary>
		internal override Vector3 extents { get { return Vector3.Scale(size, transform.absScale) / 2; } }
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { base.CopyFrom(src, map); size = ((BoxCollider)src).size; }
	}

	/// <summary>Upright capsule, taken as its bounding box.</summary>
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;
		internal override Vector3 extents { get { return Vector3.Scale(new Vector3(radius, Math.Max(radius, height / 2), radius), transform.absScale); } }
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			radius = ((CapsuleCollider)src).radius; height = ((CapsuleCollider)src).height;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static List<Collider> Live()
		{
			return Engine.SceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (var c in Live())
			{
				float t = c.Intersect(ray);
				// A ray starting inside a collider still hits it here, at distance zero for a box
				// or at the far side for a sphere, unlike Unity, which does not detect colliders
				// that contain the ray's origin.
				if (t >= 0 && t <= maxDistance && t < hit.distance) hit = new RaycastHit { distance = t, point = ray.GetPoint(t), collider = c };
			}
			return hit.collider != null;
		}

		/// <summary>One fixed step: moves rigidbodies, then sends OnTriggerEnter to both sides of each new overlap.</summary>
		internal static void Step(float dt)
		{
			foreach (var r in Engine.SceneObjects.Where(g => g.activeInHierarchy).Select(g => g.rigidbody).Where(r => r != null).ToList()) r.Step(dt);
			var cs = Live();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					Collider a = cs[i], b = cs[j];
					if (a.gameObject == b.gameObject) continue;
					// Any two overlapping colliders on different objects get OnTriggerEnter here,
					// with no isTrigger flag and no rigidbody needed, unlike Unity, which sends it
					// only when a trigger collider is involved and at least one side has a
					// rigidbody.
					if (!Engine.TrackOverlap(a, b, a.Overlaps(b))) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				}
		}
	}
}
