// Stand-in for Unity's Physics, colliders and layers (UnityEngine): a ray cast against the box
// colliders of active objects (world box from position, scale, center and size; rotation ignored).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider;
		internal float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject go in StubEngine.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					BoxCollider box = c as BoxCollider;
					float distance;
					// Layers are not checked in this stub, so a collider on the Ignore Raycast
					// layer is still hit, unlike Unity's default raycast mask.
					if (box == null || !box.enabled || !Hits(ray, box, out distance)) continue;
					if (found && distance >= hitInfo.distance) continue;
					found = true;
					hitInfo = new RaycastHit { collider = box, distance = distance };
				}
			}
			return found;
		}

		static bool Hits(Ray ray, BoxCollider box, out float distance)
		{
			Vector3 scale = box.transform.lossyScale;
			Vector3 center = box.transform.TransformPoint(box.center);
			Vector3 half = new Vector3(Math.Abs(box.size.x * scale.x), Math.Abs(box.size.y * scale.y), Math.Abs(box.size.z * scale.z)) / 2f;
			// With near starting at 0, an origin inside the box hits it at distance 0 in this
			// stub, while Unity does not detect colliders the ray starts inside.
			float near = 0f, far = float.MaxValue;
			distance = 0f;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { center.x - half.x, center.y - half.y, center.z - half.z }, max = { center.x + half.x, center.y + half.y, center.z + half.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			distance = near;
			return true;
		}
	}

	public static class LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static int NameToLayer(string layerName)
		{
			return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtIn, layerName);
		}
	}
}
