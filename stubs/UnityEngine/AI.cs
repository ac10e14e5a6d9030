// Stand-in for the Unity engine (not Unity's code): a navigation agent that walks straight to its
// destination at its speed, on the ground plane, each frame.
namespace UnityEngine.AI {
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		Vector3 destination;
		bool hasPath, stopped;

		public bool SetDestination (Vector3 target) {
			destination = target;
			hasPath = true;
			return true;
		}
		public void Stop () => stopped = true;
		public void Resume () => stopped = false;

		internal void Move () {
			if (!hasPath || stopped) return;
			Vector3 position = transform.position;
			Vector3 to = new Vector3 (destination.x, position.y, destination.z), way = to - position;
			float step = speed * Time.deltaTime;
			if (way.magnitude <= step) {
				transform.position = to;
				hasPath = false;
			} else {
				transform.position = position + way.normalized * step;
			}
			if (way.magnitude > 1e-4f) transform.rotation = Quaternion.LookRotation (way);
		}
	}
}
