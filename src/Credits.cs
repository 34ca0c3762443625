/*
 * Button handler that forwards a credits click to GameManager.Credits.
 */
using UnityEngine;

public class Credits : MonoBehaviour {

	public void ClickedCredits () {
		GameManager.Credits ();
	}
}
