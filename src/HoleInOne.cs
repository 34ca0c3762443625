/*
 * Completes its objective when a Poop enters this trigger falling faster than 4 units per second
 * downward.
 */
using UnityEngine;

public class HoleInOne : MonoBehaviour {
	public string achievementKeyName;




	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Poop") {
			if (other.GetComponentInParent<Poop2> ().Velocity.y < -4f) {
				GameManager.CompleteObjective (achievementKeyName, true);
			}
		}
	}
}
