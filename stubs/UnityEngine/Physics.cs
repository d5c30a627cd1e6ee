// Stand-in for the Unity engine's physics: colliders and rigidbodies as plain data, Raycast and Linecast against colliders taken as spheres.
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		/// <summary>Every collider is a sphere of this radius around its transform's position for the queries.</summary>
		public float radius { get; set; } = 0.5f;
	}

	public class SphereCollider : Collider { }

	public enum RigidbodyConstraints
	{
		FreezeRotation = 112
	}

	/// <summary>Data only: nothing integrates the velocity; the vehicle stand-ins move their transforms themselves.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public RigidbodyConstraints constraints { get; set; }
	}

	public struct LayerMask
	{
		int m_Mask;
		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider is null ? null : collider.transform;
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		/// <summary>The nearest active, enabled collider in layerMask the ray enters within maxDistance (a ray starting inside one misses it).</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default;
			Vector3 dir = direction.normalized;
			bool hit = false;
			foreach (Collider c in EngineHost.all.OfType<Collider>().ToList())
			{
				GameObject go = c.m_GameObject;
				if (!c.enabled || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				Vector3 center = go.m_Transform.position, oc = origin - center;
				float r2 = c.radius * c.radius, b = Vector3.Dot(oc, dir), disc = b * b - (oc.sqrMagnitude - r2);
				if (oc.sqrMagnitude <= r2 || disc < 0f) continue;
				float d = -b - Mathf.Sqrt(disc);
				if (d < 0f || d > maxDistance || (hit && d >= hitInfo.distance)) continue;
				hitInfo = new RaycastHit { collider = c, distance = d };
				hit = true;
			}
			return hit;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) =>
			Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
	}
}
