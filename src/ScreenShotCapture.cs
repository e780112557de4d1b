using UnityEngine;

public class ScreenShotCapture : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Space))
		{
			print("ScreenShot taken");
			// Writes to a fixed file name, so each capture overwrites the previous one.
			ScreenCapture.CaptureScreenshot("NaviScreenShot1.png",1);
			print("ScreenShot completed");
		}
	}
}
