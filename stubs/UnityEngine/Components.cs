// Stand-in for the Unity engine: plain physics (sphere colliders), camera, navigation on flat
// ground at y = 0, animation, audio, rendering and UI components. Nothing is drawn or heard; each
// component keeps the state that the game's scripts set and read. It is not Unity.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class CharacterController : Collider { }

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		static System.Collections.Generic.IEnumerable<Collider> All() =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Collider>().ToList();

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

		/// <summary>The nearest collider along the ray, leaving out those the ray starts inside.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (var c in All())
			{
				Vector3 to = c.transform.position - origin;
				if (to.magnitude <= c.radius) continue;
				float along = Vector3.Dot(to, d), off2 = Vector3.Dot(to, to) - along * along;
				if (along < 0 || off2 > c.radius * c.radius) continue;
				float t = along - (float)Math.Sqrt(c.radius * c.radius - off2);
				if (t <= best) { best = t; hit = new RaycastHit { collider = c, point = origin + d * t }; }
			}
			return hit.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			All().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>
		/// The viewport point is ignored in this stub, which always casts from the camera's
		/// position along its forward; Unity casts through the given point.
		/// </summary>
		public Ray ViewportPointToRay(Vector3 point) => new Ray(transform.position, transform.forward);
	}

	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

	public class NavMeshPath { public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid; }

	public struct NavMeshHit { public Vector3 position; }

	public static class NavMesh
	{
		/// <summary>The ground is the plane y = 0; a point within maxDistance of it samples onto it.</summary>
		public static bool SamplePosition(Vector3 position, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = new Vector3(position.x, 0, position.z) };
			return Math.Abs(position.y) <= maxDistance;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public bool autoRepath;
		public float acceleration, speed = 3.5f;
		bool stopped;
		Vector3 destination;
		bool moving;

		public void Stop() => stopped = true;
		public void Resume() => stopped = false;
		public bool SetDestination(Vector3 target) { destination = target; moving = true; return true; }
		/// <summary>
		/// This stub marks every path complete without checking the target, where Unity reports
		/// partial or invalid paths.
		/// </summary>
		public bool CalculatePath(Vector3 target, NavMeshPath path) { path.status = NavMeshPathStatus.PathComplete; return true; }

		/// <summary>Moves toward the destination on the ground plane at speed.</summary>
		internal override void Step()
		{
			if (stopped || !moving) return;
			Vector3 p = transform.position, to = new Vector3(destination.x - p.x, 0, destination.z - p.z);
			float step = speed * Time.deltaTime;
			transform.position = to.magnitude <= step ? new Vector3(destination.x, p.y, destination.z) : p + to.normalized * step;
		}
	}

	public class Animation : Behaviour
	{
		public string playing;
		public bool Play(string clip) { playing = clip; return true; }
		public void CrossFade(string clip) => playing = clip;
		public bool IsPlaying(string clip) => playing == clip;
	}

	public class AudioClip : Object { }
	public class Material : Object { }
	public class Texture : Object { }
	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>The last clip this source played.</summary>
		public AudioClip played;
		public void PlayOneShot(AudioClip one) => played = one;
		public void Play() => played = clip;
		/// <summary>
		/// Stop does nothing in this stub, unlike Unity, where it stops the clip started by Play.
		/// </summary>
		public void Stop() { }
	}

	public class MeshRenderer : Behaviour { }

	public static class RenderSettings
	{
		public static Material skybox;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1f;
		public Color color = Color.white;
		public Sprite sprite;
		public float fillAmount { get => fill; set => fill = Math.Max(0, Math.Min(1, value)); }
		public void SetNativeSize() { }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
