// Stand-in for the Unity engine's physics: every collider is a sphere of a set radius around
// its transform, and a cast finds the nearest one that it enters.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast (ray.origin, 0f, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool SphereCast (Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast (origin, radius, direction.normalized, out hitInfo, maxDistance, ~(1 << LayerMask.NameToLayer ("Ignore Raycast")));
		}

		// Colliders that the cast starts inside are not hit.
		static bool Cast (Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			float nearest = maxDistance;
			foreach (GameObject g in EngineHost.objects) {
				Collider c = g.GetComponent<Collider> ();
				if (c == null || !c.enabled || !g.activeInHierarchy || (layerMask & 1 << g.layer) == 0)
					continue;
				Vector3 toCenter = c.transform.position - origin;
				float reach = c.radius + radius, along = Vector3.Dot (toCenter, direction);
				float aside = toCenter.sqrMagnitude - along * along;
				if (toCenter.sqrMagnitude <= reach * reach || along < 0f || aside > reach * reach)
					continue;
				float distance = along - System.MathF.Sqrt (reach * reach - aside);
				if (distance > nearest)
					continue;
				nearest = distance;
				Vector3 normal = (origin + direction * distance - c.transform.position).normalized;
				hitInfo = new RaycastHit { point = c.transform.position + normal * c.radius, normal = normal, collider = c };
			}
			return hitInfo.collider != null;
		}
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};

		// The engine's built-in layers; any other name takes the next user layer from 8 on.
		public static int NameToLayer (string layerName)
		{
			if (!layers.ContainsKey (layerName))
				layers[layerName] = layers.Count + 3;
			return layers[layerName];
		}
	}
}
