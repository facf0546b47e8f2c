// A stand-in for the Unity engine, not the engine: bodies, colliders and the contacts the host sends.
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

	public class MeshCollider : Component {

		public bool enabled = true;
	}

	public class CapsuleCollider : Component {

		public float height;
	}

	public class Collision {

		public ContactPoint[] contacts;
	}

	public struct ContactPoint {

		public Vector3 normal;
	}
}
