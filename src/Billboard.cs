using UnityEngine;

public class Billboard : MonoBehaviour {


	// Update is called once per frame
	void LateUpdate () {
		if (Camera.main != null) {
			// Copies the camera's facing instead of looking at its position.
			transform.rotation = Quaternion.LookRotation (Camera.main.transform.forward);
		}
	}
}
