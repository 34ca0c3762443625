/*
 * Renders one checklist line in a TextMeshPro label: a done or not-done sprite tag plus the
 * achievement name, white when done and gray otherwise. In toilet-paper mode it counts the
 * completed keys in toiletAchievementKeyNames and shows "N of 3 Toilet Papers" instead. The text
 * is set at Start and again on every level load.
 */
using UnityEngine;
using TMPro;

public class AchievementText : MonoBehaviour {
	private TextMeshProUGUI proText;

	public bool isToiletPaper;
	public string[] toiletAchievementKeyNames;
	public string achievementKeyName = string.Empty;
	string achievementName = string.Empty;
	[HideInInspector]
	public bool achievementCompleted;

	// Use this for initialization
	void Start () {
		if (!isToiletPaper) {
			// The name is looked up only in normal mode, because toilet-paper mode builds its own
			// label.
			achievementName = GameManager.GetAchievementName (achievementKeyName);
		}
		SetText ();

	}

	void OnLevelWasLoaded()
	{
		SetText ();
	}

	void SetText()
	{
		if (proText == null) {
			proText = GetComponent<TextMeshProUGUI> ();
		}
		// An inactive label is left unchanged until the next Start or level load.
		if (isActiveAndEnabled) {
			if (!isToiletPaper) {
				if (GameManager.CompletedObjective(achievementKeyName,false)) {
					proText.text = "<sprite=1>"+achievementName;
				} else {
					proText.text = "<sprite=0>"+achievementName;
				}
				if (GameManager.CompletedObjective(achievementKeyName,false)) {
					proText.color = Color.white;
				} else {
					proText.color = Color.gray;
				}
			} else {
				int papers = GetPaperCount();
				string spriteTag;
				// At 3 or more the done sprite is shown. For example, 2 completed keys show sprite
				// 0 and gray text.
				if (papers >= 3) {
					spriteTag = "<sprite=1>";
				} else {
					spriteTag = "<sprite=0>";
				}
				proText.text = spriteTag+papers.ToString()+" of 3 Toilet Papers";
				if (!GetCompleted()) {
					proText.color = Color.gray;
				} else {
					proText.color = Color.white;
				}
			}

		}

	}

	int GetPaperCount()
	{
		int count = 0;
		foreach (string keyName in toiletAchievementKeyNames) {
			count += GameManager.CompletedObjective (keyName, false) ? 1 : 0;
		}
		return count;
	}

	/// <summary>
	/// Completion needs exactly 3 keys done, so an array with four completed keys shows sprite 1
	/// but stays gray.
	/// </summary>
	bool GetCompleted()
	{
		int count = 0;
		foreach (string keyName in toiletAchievementKeyNames) {
			count += GameManager.CompletedObjective (keyName, false) ? 1 : 0;
		}
		return count == 3;
	}
}
