/*
 * Checks the score every physics step. The first time it reaches scoreSize, the goal key is
 * completed and one cash is paid. The component disables itself at Start if the goal is already
 * done.
 */
using UnityEngine;

public class ScoreGoal : MonoBehaviour {
	public int scoreSize = 10000;
	public string goalKeyName;

	void Start () {
		if (GameManager.CompletedObjective (goalKeyName, true)) {
			this.enabled = false;
		}
	}

	void FixedUpdate () {		
		if (!GameManager.CompletedObjective (goalKeyName, false)) {

			if (GameManager.GetScore () >= scoreSize) {
				GameManager.CompleteObjective (goalKeyName, false);
				GameManager.AddCash (1);
			}
		}
	}
}
