/*
 * Counts game time down from startTime, written as HHMMSS digits, at one game second per
 * timeDilation real seconds, and shows HH:MM on a TextMesh. StartTimer starts it and the music,
 * the pause flags halt it, and at zero it sends TimerFinished to each notifyAtZero object.
 */
using UnityEngine;

public class TimerCountdown : MonoBehaviour
{

    public int startTime = 10000;
    public float timeDilation = 0.2f;

    public TextMesh target;
    public GameObject[] notifyAtZero;

    private int curSecs = 0;
    private int curMins = 0;
    private int curHours = 0;
    private float secTimer = 0.0f;

    private bool started = false;
    private bool paused = false;
    private bool finished = false;

    public AudioClip Music;
    public AudioClip MinuteWarning;

    // Use this for initialization
    void Start()
    {
        // Example: 10000 splits into 0 seconds, 0 minutes and 1 hour; 13045 would give 45 s, 30
        // min and 1 h.
        curSecs = startTime % 100;
        curMins = ((startTime - curSecs) % 10000) / 100;
        curHours = ((startTime - curSecs - (curMins*100))%1000000)/10000;
    }

    // Update is called once per frame
    void Update()
    {
        
        if(GlobalScript.Globals.isPaused == true)
        {
            return;
        }

        if (started == true && paused == false && finished == false)
        {
            secTimer += Time.deltaTime;

            if (secTimer >= timeDilation)
            {
                // The loop catches up when a frame spans several ticks; at 0.2, one game hour
                // takes 720 real seconds.
                while (secTimer >= timeDilation)
                {
                    secTimer -= timeDilation;
                    curSecs -= 1;
                }

                // Borrowing 60 seconds drops a minute, and borrowing 60 minutes drops an hour;
                // below zero hours the timer stops at 00:00.
                if (curSecs < 0)
                {
                    curSecs += 60;
                    curMins -= 1;

                    if (curMins < 0)
                    {
                        curMins += 60;
                        curHours = curHours - 1;

                        if (curHours < 0)
                        {
                            curHours = 0;
                            curMins = 0;

                            finished = true;
                            foreach (GameObject o in notifyAtZero)
                            {
                                GlobalScript.Globals.musicSource.Stop();
                                o.SendMessage("TimerFinished", SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }


                    // Each minute rollover in the last ten minutes, including the final one, turns
                    // the text red and plays the warning.
                    if (curHours == 0 && curMins <= 10)
                    {
                        target.color = new Color(0.9f, 0.04f, 0.04f);
                        GlobalScript.Globals.sFXSource.PlayOneShot(MinuteWarning);
                    }
                }

                // The text changes only on frames where a second ticks, padding each field to two
                // digits.
                if (curHours < 10)
                {
                    target.text = "0" + curHours + ":";
                }
                else
                {
                    target.text = curHours + ":";
                }

                if (curMins < 10)
                {
                    target.text += "0" + curMins;
                }
                else
                {
                    target.text += curMins;
                }
            }
        }
    }

    public void StartTimer()
    {
        started = true;
        target.color = new Color(0.9f, 0.9f, 0.9f);
        GlobalScript.Globals.musicSource.clip = Music;
        GlobalScript.Globals.musicSource.Play();
    }

    /// <summary>
    /// Restores the startTime values but leaves finished and the shown text unchanged.
    /// </summary>
    public void StopTimer()
    {
        started = false;
        curSecs = startTime % 100;
        curMins = ((startTime - curSecs) % 10000) / 100;
        curHours = ((startTime - curSecs - (curMins * 100)) % 1000000) / 10000;
    }

    public void PauseTimer()
    {
        paused = true;
    }

    public void UnpauseTimer()
    {
        paused = false;
    }
}
