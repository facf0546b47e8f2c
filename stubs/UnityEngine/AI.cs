// A stand-in for the Unity engine, not the engine: an agent that walks straight, with no navmesh.
namespace UnityEngine.AI {

	public class NavMeshAgent : Component {

		public bool autoBraking = true;
		// A new destination's path is found at the end of the next frame; until then the old path stands.
		public bool pathPending;
		Vector3 target, pathEnd;
		int askedAt;

		public Vector3 destination {
			get { return target; }
			set { target = value; pathPending = true; askedAt = Time.frameCount; }
		}

		// Along the current path.
		public float remainingDistance {
			get { return Vector3.Distance(transform.position, pathEnd); }
		}

		// At the engine's default speed of 3.5 units a second.
		internal override void Simulate () {
			if (Time.frameCount == askedAt) return;
			pathEnd = target;
			pathPending = false;
			float step = 3.5f * Time.deltaTime, left = remainingDistance;
			transform.position = left <= step ? pathEnd : transform.position + (pathEnd - transform.position) * (step / left);
		}
	}
}
