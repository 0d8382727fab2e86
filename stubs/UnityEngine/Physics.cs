// Stand-in for the engine (UnityEngine): bodies, box colliders, wheels and ray casts. There is no
// physics simulation: bodies move only where the host puts them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyConstraints { FreezeRotation = 112 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public Vector3 centerOfMass;
		public float maxAngularVelocity = 7;
		public RigidbodyConstraints constraints;
	}

	// A box in its object's space.
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;

		/// <summary>
		/// Always reports no ground contact and an empty hit, unlike Unity, which returns true and
		/// fills the hit while the wheel touches a collider.
		/// </summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			return false;
		}
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float force;
		public float forwardSlip;
		public float sidewaysSlip;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}

		// The nearest box collider of an active object that the ray enters; wheels and triggers are
		// not hit, nor a box the ray starts in.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			Vector3 dir = direction.normalized;
			foreach (GameObject go in EngineHost.objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					Collider box = c as Collider;
					// Triggers are always skipped here, while Unity by default lets ray casts hit
					// trigger colliders.
					if (box == null || box is WheelCollider || box.isTrigger) continue;
					Vector3 normal;
					float distance = Enter(box, origin, dir, out normal);
					if (distance < 0 || distance > maxDistance || (found && distance >= hitInfo.distance)) continue;
					found = true;
					hitInfo.point = origin + dir * distance;
					hitInfo.normal = normal;
					hitInfo.distance = distance;
					hitInfo.collider = box;
				}
			}
			return found;
		}

		static float Enter(Collider box, Vector3 origin, Vector3 dir, out Vector3 normal)
		{
			Transform t = box.transform;
			Vector3 start = t.InverseTransformPoint(origin);
			Vector3 o = start - box.center;
			Vector3 d = t.InverseTransformPoint(origin + dir) - start;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] face = new float[3];
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < -hs[i] || os[i] > hs[i]) return -1;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				float side = -1;
				if (t1 > t2) { float swap = t1; t1 = t2; t2 = swap; side = 1; }
				if (t1 > near) { near = t1; face = new float[3]; face[i] = side; }
				if (t2 < far) far = t2;
			}
			if (near > far || near < 0) return -1;
			normal = (t.rotation * new Vector3(face[0], face[1], face[2])).normalized;
			return near;
		}
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };

		public static int NameToLayer(string layerName)
		{
			int layer;
			return layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}
}
