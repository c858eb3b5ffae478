/*
 * Fades a CanvasGroup's alpha from its current value to a goal over a timer, then optionally loads
 * a scene; the two public methods set up the fade and Update runs it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeTransition : MonoBehaviour {

    public CanvasGroup cGroup;
    float timer;
    float speed;
    float from;
    float to;
    string targetScene;

    // Use this for initialization
    void Start () {
        // Taking the current alpha as the goal means no fade runs until a public method changes
        // it.
        to = cGroup.alpha;
        from = 1.0f - to;
        targetScene = String.Empty;
    }
	
	public void Update () {
	    if(to != cGroup.alpha)
        {
            // speed is fades per second; at 0.4 the fade lasts 2.5 seconds.
            timer += Time.deltaTime * speed;
            cGroup.alpha = Mathf.Lerp(from, to, timer);

            if (timer >= 1.0f)
            {
                timer = 0.0f;
                cGroup.alpha = to;

                // Only FadeOutTransition sets a scene, so the load happens once the panel reaches
                // full alpha.
                if (targetScene != String.Empty)
                {
                    SceneManager.LoadScene(targetScene);
                }
            }
        }
	}

    public void FadeOutTransition(string scene, float s = 1.0f)
    {
        this.from = cGroup.alpha;
        this.to = 1.0f;
        this.timer = 0.0f;
        this.speed = s;

        this.targetScene = scene;
    }

    public void FadeIn(float s = 1.0f)
    {
        this.from = cGroup.alpha;
        this.to = 0.0f;
        this.timer = 0.0f;
        this.speed = s;
        this.targetScene = String.Empty;
    }
}
