// A stand-in for the Unity engine, not the engine: an agent that walks straight, with no navmesh.
namespace UnityEngine.AI {

	public class NavMeshAgent : Component {

		public bool autoBraking = true;
		public Vector3 destination;

		public float remainingDistance {
			get { return Vector3.Distance(transform.position, destination); }
		}

		// At the engine's default speed of 3.5 units a second.
		internal override void Simulate () {
			float step = 3.5f * Time.deltaTime, left = remainingDistance;
			transform.position = left <= step ? destination : transform.position + (destination - transform.position) * (step / left);
		}
	}
}
