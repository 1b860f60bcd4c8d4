/*
 * Relays hits on a body part to its paratrooper; bazooka hits always pass 100 damage.
 */
using UnityEngine;

public class ParatroopersParts : MonoBehaviour {

	public UIParatrooper refParatrooper;

	void Start ()
	{
	
	}



	public void shoot(int dmg)
	{
		refParatrooper.bulletHit (dmg);
	}

	public void Bazoookashoot(int dmg)
	{
		refParatrooper.BazoookabulletHit (100);
	}
}
