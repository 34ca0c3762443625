/*
 * When a person's Poop Detector trigger enters this one, it calls HitByPoop(false) on that Person2
 * and awards 150 points with a "Bonk!" popup 1.5 units above the detector. For a busker on level
 * index 0, it also completes the musician objective.
 */
using UnityEngine;

public class CarDetector : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Poop Detector") {
			Person2 person = other.GetComponentInParent<Person2> ();
			if (person != null) {
				person.HitByPoop (false);
				GameManager.AddScore (150, transform.position + Vector3.up * 1.5f, "Bonk!", 15);
				if (person.isBusker) {
					if (GameManager.GetCurrentLevelIndex () == 0) {
						if (!GameManager.CompletedObjective ("lvl1-musician", true)) {
							GameManager.CompleteObjective ("lvl1-musician", true);
						}
					}
				}
			}
		}
	}
}
