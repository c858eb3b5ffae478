/*
 * Per-scene setup: locks and hides the cursor or frees it, depending on lockOnEnter, and each
 * frame quits while Quit is held or saves a screenshot when Screenshot is released.
 */
using System;
using UnityEngine;

public class EveryScene : MonoBehaviour {

    public bool lockOnEnter = true;

	// Use this for initialization
	void Start () {
        if(lockOnEnter)
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
        else
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
	}

    private void Update()
    {
        if(Input.GetButton("Quit"))
        {
            Application.Quit();
        }

        if (Input.GetButtonUp("Screenshot"))
        {
            // The file-time stamp gives each capture a distinct name in the data folder.
            string filename = Application.dataPath + "/screenshot-" + DateTime.Now.ToFileTime() + ".png";
            Debug.Log("Screenshot saved to: " + filename);
            ScreenCapture.CaptureScreenshot(filename);
        }
    }
}
