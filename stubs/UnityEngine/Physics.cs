// Stand-in for the Unity engine's physics: every Collider is an axis-aligned box centred on its
// object with its world scale as size; Rigidbody and WheelCollider values are plain fields the
// host sets in place of a physics engine.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal Vector3 Min => transform.position - Half;
		internal Vector3 Max => transform.position + Half;
		private Vector3 Half { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; } }

		internal bool Overlaps(Collider other)
		{
			Vector3 min = Min, max = Max, otherMin = other.Min, otherMax = other.Max;
			return min.x < otherMax.x && otherMin.x < max.x && min.y < otherMax.y && otherMin.y < max.y && min.z < otherMax.z && otherMin.z < max.z;
		}

		internal bool Holds(Vector3 p)
		{
			Vector3 min = Min, max = Max;
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}

		/// <summary>Slab test: the distance along the unit direction where the ray enters the box, or -1.</summary>
		internal float Enter(Vector3 origin, Vector3 direction)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			Vector3 low = Min, high = Max;
			float[] min = { low.x, low.y, low.z }, max = { high.x, high.y, high.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < min[i] || o[i] > max[i])
						return -1;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public static class Physics
	{
		/// <summary>The nearest box within maxDistance, skipping WheelColliders and boxes that hold the origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			direction = direction.normalized;
			hitInfo = default;
			float best = float.MaxValue;
			foreach (var box in PlayerLoop.Boxes.Where(c => !c.Holds(origin)).ToList())
			{
				float t = box.Enter(origin, direction);
				if (t >= 0 && t <= maxDistance && t < best)
				{
					best = t;
					hitInfo = new RaycastHit { point = origin + direction * t, distance = t, collider = box };
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				case "UI": return 5;
				case "IgnoreCollision": return 8;
				default: return -1;
			}
		}
	}
}
