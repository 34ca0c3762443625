/*
 * Checks the score multiplier every physics step. The first time it reaches comboSize, the goal
 * key is completed and one cash is paid. The component disables itself at Start if the goal is
 * already done.
 */
using UnityEngine;

public class ComboGoal : MonoBehaviour {
	public int comboSize = 10;
	public string goalKeyName;

	void Start () {
		if (GameManager.CompletedObjective (goalKeyName, true)) {
			this.enabled = false;
		}
	}

	void FixedUpdate () {		
		if (!GameManager.CompletedObjective (goalKeyName, false)) {
			
			if (GameManager.GetScoreMultiplier() >= comboSize) {
				GameManager.CompleteObjective (goalKeyName, false);
				GameManager.AddCash (1);
			}
		}
	}
}
