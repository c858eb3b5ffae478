/*
 * Shows the target only while the game is neither paused nor has the player at a station, and
 * hides it as soon as either shared flag turns on, checking every frame.
 */
using UnityEngine;

public class HideReticle : MonoBehaviour {

    public GameObject target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(target.activeSelf == true)
        {
            if (GlobalScript.Globals.isPaused == true)
            {
                target.SetActive(false);
            }
            if (GlobalScript.Globals.playerIsStationed == true)
            {
                target.SetActive(false);
            }
        }
        else
        {
            if(GlobalScript.Globals.isPaused == false && GlobalScript.Globals.playerIsStationed == false)
            {
                target.SetActive(true);
            }
        }
	}
}
