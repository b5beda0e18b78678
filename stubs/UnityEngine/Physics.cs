// Stand-in for the Unity engine's physics (colliders, rigidbodies, the character controller, raycasts,
// the nav mesh), done plainly with no engine: colliders are spheres of a radius and the floor is y = 0.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;
		public void Move(Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			isGrounded = to.y <= 0;
			if (isGrounded) to.y = 0;
			transform.position = to;
			foreach (Collider c in Engine.Live<Collider>())
				if (c.isTrigger && c.gameObject != gameObject && Vector3.Distance(to, c.transform.position) <= c.radius + radius
					&& Vector3.Distance(from, c.transform.position) > c.radius + radius)
					Engine.Send(gameObject, "OnTriggerEnter", c);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(Vector3 force) { velocity = velocity + force * Time.fixedDeltaTime; }
	}

	public class Collision
	{
		public Transform transform;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>
		/// layerMask is ignored, unlike Unity, which skips colliders on layers outside the mask.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			float t = direction.y < 0 ? -origin.y / direction.y : -1;
			hitInfo = new RaycastHit { point = origin + direction * t };
			return t >= 0 && t <= maxDistance;
		}

		// Each body moves one fixed step; the first collider its path passes within reach of is hit.
		internal static void Step()
		{
			foreach (Rigidbody body in Engine.Live<Rigidbody>())
			{
				Vector3 from = body.transform.position, path = body.velocity * Time.fixedDeltaTime;
				Collider hit = null;
				float first = 2;
				foreach (Collider c in Engine.Live<Collider>())
				{
					if (c.isTrigger || c.gameObject == body.gameObject) continue;
					Vector3 p = c.transform.position;
					float t = path.magnitude > 0 ? Mathf.Clamp01(Vector3.Dot(p - from, path) / Vector3.Dot(path, path)) : 0;
					if (t < first && Vector3.Distance(from + path * t, p) <= c.radius)
					{
						first = t;
						hit = c;
					}
				}
				body.transform.position = from + path;
				if (hit == null) continue;
				Engine.Send(body.gameObject, "OnCollisionEnter", new Collision { transform = hit.transform });
				Engine.Send(hit.gameObject, "OnCollisionEnter", new Collision { transform = body.transform });
			}
		}
	}
}

namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public static class NavMesh
	{
		/// <summary>
		/// This stub always succeeds and ignores maxDistance and areaMask, unlike Unity, which
		/// returns false when no nav mesh point lies within maxDistance.
		/// </summary>
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
			return true;
		}
	}
}
