/*
 * Asset that holds the list of achievement entries, each pairing a key name with its display text.
 */
using UnityEngine;
using System.Collections.Generic;


[CreateAssetMenu]
public class AchievementList : ScriptableObject {

	[System.Serializable]
	public class AchievementKey{
		public string keyName;
		public string text;
	}

	public List<AchievementList.AchievementKey> achievements;

}
