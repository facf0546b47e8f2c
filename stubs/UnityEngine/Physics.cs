// A stand-in for the Unity engine, not the engine: bodies, colliders and the contacts the host sends.
using System.Linq;

namespace UnityEngine {

	// Mass 1: a force changes velocity by force × deltaTime.
	public class Rigidbody : Component {

		public Vector3 velocity;
		public bool useGravity = true;

		public void AddForce (float x, float y, float z) {
			velocity = velocity + new Vector3(x, y, z) * Time.deltaTime;
		}

		public void AddRelativeForce (float x, float y, float z) {
			velocity = velocity + transform.rotation * new Vector3(x, y, z) * Time.deltaTime;
		}

		internal override void Simulate () {
			if (useGravity) velocity.y -= 9.81f * Time.deltaTime;
			transform.position = transform.position + velocity * Time.deltaTime;
		}
	}

	public class Collider : Component {

		public bool enabled = true;
	}

	public class MeshCollider : Collider {
	}

	public class CapsuleCollider : Collider {

		public float height;
	}

	public class Collision {

		public ContactPoint[] contacts;
	}

	public struct ContactPoint {

		public Vector3 normal;
	}

	public static class Physics {

		// The enabled colliders of the scene whose object lies within radius of position.
		public static Collider[] OverlapSphere (Vector3 position, float radius) {
			return Scene.objects.Where(o => o.activeSelf && Vector3.Distance(o.transform.position, position) <= radius)
				.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
		}
	}
}
