// Stand-in for the Unity engine, not the engine itself: plain physics with axis-aligned boxes,
// raycasts against them, layers, and gravity that stops on landing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// An axis-aligned box of the given size around its object's world position.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;

		internal Vector3 min => transform.position - size / 2;

		internal Vector3 max => transform.position + size / 2;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		internal float speed;
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;
		public Rigidbody rigidbody;
	}

	public class Collision
	{
		public Collider collider;
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "Floor", "RaycastLayer", "EnergyStationLayer" };

		public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);

		public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
	}

	public static class Physics
	{
		internal const float gravity = 9.81f;

		// Finds the nearest box that the ray enters within the distance and layer mask; boxes that
		// hold the origin are skipped.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
		{
			direction.Normalize();
			hitInfo = default(RaycastHit);
			float nearest = float.PositiveInfinity;
			foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				float enter = Enter(c, origin, direction);
				if (enter <= maxDistance && enter < nearest)
				{
					nearest = enter;
					hitInfo = new RaycastHit { distance = enter, point = origin + direction * enter, collider = c, rigidbody = c.GetComponentInParent<Rigidbody>() };
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
			Raycast(origin, direction, out hitInfo, float.PositiveInfinity);

		static IEnumerable<Collider> Colliders() => Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().ToList();

		// The distance at which the ray enters the box; infinity when it misses or starts inside.
		static float Enter(Collider c, Vector3 origin, Vector3 direction)
		{
			float near = 0, far = float.PositiveInfinity;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				float o = origin[i], d = direction[i], lo = c.min[i], hi = c.max[i];
				inside &= o > lo && o < hi;
				if (d == 0)
				{
					if (o < lo || o > hi)
						return float.PositiveInfinity;
					continue;
				}
				near = Math.Max(near, Math.Min((lo - o) / d, (hi - o) / d));
				far = Math.Min(far, Math.Max((lo - o) / d, (hi - o) / d));
			}
			return inside || near > far ? float.PositiveInfinity : near;
		}

		// A root object whose Rigidbody uses gravity falls until its box lands on another box; the
		// landing sends OnCollisionEnter to both objects.
		internal static void Step()
		{
			foreach (Rigidbody body in Engine.scene.Where(g => g.activeInHierarchy && g.transform.parent == null).SelectMany(g => g.components).OfType<Rigidbody>().ToList())
			{
				Collider own = body.GetComponent<Collider>();
				if (!body.useGravity || own == null)
					continue;
				float bottom = own.min.y;
				Collider ground = null;
				foreach (Collider c in Colliders())
					if (c.transform.root != body.transform && c.max.y <= bottom + 0.001f && Overlap(c, own, 0) && Overlap(c, own, 2) && (ground == null || c.max.y > ground.max.y))
						ground = c;
				if (ground != null && bottom - ground.max.y < 0.001f)
				{
					body.speed = 0;
					continue;
				}
				body.speed += gravity * Time.deltaTime;
				float fall = body.speed * Time.deltaTime;
				bool landed = ground != null && bottom - fall <= ground.max.y;
				if (landed)
				{
					fall = bottom - ground.max.y;
					body.speed = 0;
				}
				body.transform.position -= new Vector3(0, fall, 0);
				if (landed)
				{
					Touch(body.gameObject, ground);
					Touch(ground.gameObject, own);
				}
			}
		}

		static bool Overlap(Collider a, Collider b, int axis) =>
			Math.Abs(a.transform.position[axis] - b.transform.position[axis]) < (a.size[axis] + b.size[axis]) / 2;

		static void Touch(GameObject target, Collider other)
		{
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
				Engine.Send(b, "OnCollisionEnter", new Collision { collider = other });
		}
	}
}
