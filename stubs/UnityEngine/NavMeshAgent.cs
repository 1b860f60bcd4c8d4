// Stand-in for the engine's NavMeshAgent (UnityEngine is not on this machine): walks straight at the
// destination over flat ground, with no navigation mesh.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3 m_Destination;
		bool hasDestination;
		bool stopped;

		public bool SetDestination(Vector3 target) {
			m_Destination = target;
			hasDestination = true;
			stopped = false;
			return true;
		}

		public void Stop() { stopped = true; }
		public void Stop(bool stopUpdates) { stopped = true; }

		// Moves in the XZ plane only (height kept) and halts within stoppingDistance.
		internal static void Simulate(float dt) {
			foreach(NavMeshAgent a in Engine.Live<NavMeshAgent>()) {
				if(!a.enabled || !a.hasDestination || a.stopped) continue;
				Vector3 p = a.transform.position;
				Vector3 d = new Vector3(a.m_Destination.x - p.x, 0f, a.m_Destination.z - p.z);
				float dist = d.magnitude;
				if(dist <= a.stoppingDistance || dist < 1E-05f) continue;
				a.transform.position = p + d / dist * Mathf.Min(a.speed * dt, dist);
			}
		}
	}
}
