/*
 * Counts dinner objects that Poop hits through a trigger or collision, or that move more than 0.1
 * units from their start, in a static tally shared by all instances. At five, the objective
 * completes once with one cash paid. wasHit limits each instance to one count, and outside level
 * index 0 it starts true so nothing counts.
 */
using UnityEngine;

public class FamilyDinner : MonoBehaviour {
	static int numDinners = 0;
	bool wasHit;
	Vector3 startPos;
	// Use this for initialization
	void Start () {
		startPos = transform.position;
		if (GameManager.GetCurrentLevelIndex () != 0) {
			wasHit = true;
		}

	}

	void OnLevelWasLoaded(int level)
	{		
		// The tally is reset on each level load so hits from a previous load don't carry over.
		numDinners = 0;

	}

	void FixedUpdate()
	{
		if (!wasHit) {
			if (Vector3.Distance (startPos, transform.position) > 0.1f) {
				wasHit = true;
				numDinners += 1;
				CheckStatus ();
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (!wasHit) {
			if (other.tag == "Poop") {
				wasHit = true;
				numDinners += 1;
				CheckStatus ();
			} 
		}

	}

	void CheckStatus()
	{

		if (numDinners >= 5) {
			if (!GameManager.CompletedObjective ("lvl1-familydinner", false)) {
				GameManager.CompleteObjective ("lvl1-familydinner", false);
				GameManager.AddCash (1);
			}
		} 
	}

	void OnCollisionEnter(Collision collision)
	{
		if (!wasHit) {
			if (collision.collider.tag == "Poop") {
				wasHit = true;
				numDinners += 1;
				CheckStatus ();
			} 
		}

	}
}
