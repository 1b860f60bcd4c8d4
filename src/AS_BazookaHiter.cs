using UnityEngine;

/// <summary>
/// On a part that rockets can hit: the particle spawned at the hit and the object it is parented to.
/// </summary>
public class AS_BazookaHiter : MonoBehaviour {

	public GameObject ParticleHit;
	public GameObject RootObject;
}
