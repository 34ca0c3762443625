/*
 * Pressing F saves a PNG named from filePath, fileName and the current tick count, so successive
 * captures get different names.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour {
    public string filePath;
    public string fileName;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.F))
        {
            string imageName = filePath + fileName + System.DateTime.Now.Ticks + ".png";
            Debug.Log(imageName);
            Application.CaptureScreenshot(imageName);
        }
	}

   
}
