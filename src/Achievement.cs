/*
 * Marks an objective complete when a Poop-tagged collider enters this trigger or hits it, and can
 * hide itself at load if its objective is already done. In toilet-paper mode, cash is paid only
 * once.
 */
using UnityEngine;

public class Achievement : MonoBehaviour {
	public bool isSecret = true;
	public string achievementKeyName;
	public bool disableIfCompleted = false;
	public bool isToiletPaper = false;
	// Use this for initialization
	void Awake () {
		// Checked in Awake, so a finished objective's object is deactivated before anything can
		// hit it again.
		if (disableIfCompleted) {
			if (GameManager.CompletedObjective(achievementKeyName,false)) {
				gameObject.SetActive(false);
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (!isToiletPaper) {
			if (other.tag == "Poop") {
				GameManager.CompleteObjective(achievementKeyName,isSecret);
			}
		} else {
			if (other.tag == "Poop") {
				int papers = GameManager.GetNumCompletedToiletPapers();
				// At exactly 2 papers, cash is paid only if this key isn't already complete, so
				// hitting a finished paper again pays nothing. Any other count completes the key
				// without cash.
				if (papers == 2) {
					if (!GameManager.CompletedObjective(achievementKeyName,false)) {					
						GameManager.CompleteObjective(achievementKeyName,false);
						GameManager.AddCash(1);
					}
				} else {
					GameManager.CompleteObjective(achievementKeyName,false);
				}
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.tag == "Poop") {
			GameManager.CompleteObjective(achievementKeyName,isSecret);
		}
	}
}
