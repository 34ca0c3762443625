/*
 * Completes its objective once the statue drops more than 0.25 units below its starting height. It
 * starts as toppled if the objective is already done, so the objective fires at most once per
 * load.
 */
using UnityEngine;

public class Statue : MonoBehaviour {
	Vector3 startPos;
	public string achievementKeyName;
	bool toppled = false;
	// Use this for initialization
	void Start () {
		toppled = GameManager.CompletedObjective (achievementKeyName, true);

		startPos = transform.position;
	}
	
	void FixedUpdate () {
		if (!toppled) {
			if (transform.position.y < startPos.y - 0.25f) {
				GameManager.CompleteObjective (achievementKeyName, true);
				toppled = true;
			}
		}
	}
}
