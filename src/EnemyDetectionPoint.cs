/*
 * Logs a message when a collider tagged AttackPoint enters this trigger.
 */
using UnityEngine;

public class EnemyDetectionPoint : MonoBehaviour {
	public void OnTriggerEnter(Collider col)
	{
		if(col.tag=="AttackPoint")
		{
			Debug.Log("Yahoo");
		}
	}
}
