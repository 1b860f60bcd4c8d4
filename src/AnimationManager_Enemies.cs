/*
 * Plays an enemy's five action clips on the object's legacy Animation component, looking each clip
 * up by the name held in its public field. The defaults are idle, walk, hit, die and attack, and
 * each field can be set to another clip name.
 */
using UnityEngine;

/// <summary>
/// Plays an enemy's clips on its Animation by name.
/// </summary>
public class AnimationManager_Enemies : MonoBehaviour {

	public string idleAnimation = "idle";
	public string walkAnimation = "walk";
	public string hitAnimation = "hit";
	public string dieAnimation = "die";
	public string attackAnimation = "attack";

	public void PlayIdleAnimation () {
		animation.Play(idleAnimation);
	}

	public void PlayWalkingAnimation () {
		animation.Play(walkAnimation);
	}

	public void PlayHittedAnimation () {
		animation.Play(hitAnimation);
	}

	public void PlayDiedAnimation () {
		animation.Play(dieAnimation);
	}

	public void PlayAttckingAnimation () {
		animation.Play(attackAnimation);
	}
}
