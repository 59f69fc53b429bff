// Stand-in for the Unity engine's physics and camera: sphere and axis-aligned box colliders centred
// on their transforms, trigger contacts, raycasts, and a plain perspective camera.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> Active() =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Collider>().ToList();

		// OnTriggerEnter goes to the scripts of both objects once, when two colliders, one at least
		// a trigger, start to overlap.
		internal static void Step()
		{
			List<Collider> all = Active();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Unity sends trigger events only if one of the two has a Rigidbody, and it
					// respects the layer collision matrix. This stub checks neither.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b))
						now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now.Where(p => !contacts.Contains(p)).ToList())
			{
				Send(a, b);
				Send(b, a);
			}
			contacts.Clear();
			contacts.UnionWith(now);
		}

		static void Send(Collider to, Collider other)
		{
			if (to.gameObject.activeInHierarchy)
				foreach (MonoBehaviour mb in to.gameObject.components.OfType<MonoBehaviour>().ToList())
					if (mb.on) mb.Send("OnTriggerEnter", other);
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a is BoxCollider x && b is BoxCollider y)
			{
				// Boxes stay axis-aligned here and ignore rotation, scale and center, unlike
				// Unity's BoxCollider.
				Vector3 d = x.transform.position - y.transform.position, s = (x.size + y.size) / 2f;
				return System.Math.Abs(d.x) <= s.x && System.Math.Abs(d.y) <= s.y && System.Math.Abs(d.z) <= s.z;
			}
			if (a is BoxCollider) (a, b) = (b, a);
			Vector3 c = a.transform.position;
			return Vector3.Distance(Closest(b, c), c) <= ((SphereCollider)a).radius;
		}

		static Vector3 Closest(Collider c, Vector3 p)
		{
			Vector3 o = c.transform.position;
			if (c is BoxCollider box)
			{
				Vector3 h = box.size / 2f;
				return new Vector3(Mathf.Clamp(p.x, o.x - h.x, o.x + h.x), Mathf.Clamp(p.y, o.y - h.y, o.y + h.y), Mathf.Clamp(p.z, o.z - h.z, o.z + h.z));
			}
			float r = ((SphereCollider)c).radius;
			return Vector3.Distance(p, o) <= r ? p : o + (p - o).normalized * r;
		}

		// The nearest collider on the mask's layers along the ray.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit { distance = maxDistance };
			foreach (Collider c in Active().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				float d = Distance(ray, c);
				if (d >= 0f && d <= hit.distance)
					hit = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
			}
			return hit.collider != null;
		}

		// How far along the ray it enters the collider, or -1.
		static float Distance(Ray ray, Collider c)
		{
			Vector3 o = ray.origin - c.transform.position, d = ray.direction;
			if (c is SphereCollider s)
			{
				float b = Vector3.Dot(o, d), disc = b * b - Vector3.Dot(o, o) + s.radius * s.radius;
				if (disc < 0f) return -1f;
				float t = -b - (float)System.Math.Sqrt(disc);
				// Here a ray that starts inside a sphere or box hits it at distance 0, while
				// Unity's raycast misses colliders that contain its origin.
				return t >= 0f ? t : (-b + (float)System.Math.Sqrt(disc) >= 0f ? 0f : -1f);
			}
			Vector3 h = ((BoxCollider)c).size / 2f;
			float near = 0f, far = float.MaxValue;
			float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, half = { h.x, h.y, h.z };
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(dir[i]) < 1e-8f)
				{
					if (System.Math.Abs(origin[i]) > half[i]) return -1f;
					continue;
				}
				float t1 = (-half[i] - origin[i]) / dir[i], t2 = (half[i] - origin[i]) / dir[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			return near <= far ? near : -1f;
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main =>
			Engine.objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		float Tan => (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
		float Aspect => (float)Screen.width / Screen.height;

		public Ray ScreenPointToRay(Vector3 p)
		{
			var local = new Vector3((p.x / Screen.width * 2f - 1f) * Tan * Aspect, (p.y / Screen.height * 2f - 1f) * Tan, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / local.z / (Tan * Aspect) + 1f) / 2f * Screen.width, (local.y / local.z / Tan + 1f) / 2f * Screen.height, local.z);
		}
	}
}
