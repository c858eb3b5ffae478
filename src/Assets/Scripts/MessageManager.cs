using System;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Pages through text, one page per key press, for the intro, the outro and an ending. Each
/// sequence hands off to GlobalScript when it runs out.
/// </summary>
public class MessageManager : MonoBehaviour
{
    public string[] IntroMessages;
    public string[] OutroMessages;

    public GameObject MessagePanel;
    public Text MessageText;

    private int curMessage = 0;
    private bool introFinished = false;
    private bool outroStarted = false;
    private bool outroFinished = false;

    private bool goodEndStarted = false;
    private bool goodEndFinished = false;

    private bool badEndStarted = false;
    private bool badEndFinished = false;

    private bool finalEndStarted = false;

    private string[] endMessages;

    // Use this for initialization
    void Start()
    {
        // The game stays paused until the intro is paged through. IntroMessages needs at least one
        // entry.
        MessagePanel.SetActive(true);
        MessageText.text = IntroMessages[curMessage];
        GlobalScript.Globals.isPaused = true;
    }

    // Update is called once per frame
    void Update()
    {


        // All sequences share curMessage, and each sets it to 0 when it starts and when it
        // finishes.
        if (introFinished == false)
        {
            if (Input.anyKeyDown)
            {
                curMessage++;
                if (curMessage >= IntroMessages.Length)
                {
                    curMessage = 0;
                    introFinished = true;
                    MessageText.text = String.Empty;
                    MessagePanel.SetActive(false);
                    GlobalScript.Globals.isPaused = false;
                    // The countdown starts only once the intro is done and play is unpaused.
                    GlobalScript.Globals.Countdown.StartTimer();
                }
                else
                {
                    MessageText.text = IntroMessages[curMessage];
                }
            }
        }

        if (outroStarted == true)
        {
            if (outroFinished == false)
            { 
                if (Input.anyKeyDown)
                {
                    curMessage++;
                    if (curMessage >= OutroMessages.Length)
                    {
                        curMessage = 0;
                        outroFinished = true;
                        MessageText.text = String.Empty;
                        MessagePanel.SetActive(false);
                        // JudgeFood starts an ending from inside this Update. isPaused stays true
                        // from TimerFinished.
                        GlobalScript.Globals.JudgeFood();
                    }
                    else
                    {
                        MessageText.text = OutroMessages[curMessage];
                    }
                }
            }
        }

        if (goodEndStarted == true && goodEndFinished == false)
        {
            if (Input.anyKeyDown)
            {
                curMessage++;
                if(curMessage >= endMessages.Length)
                {
                    curMessage = 0;
                    goodEndFinished = true;
                    MessageText.text = String.Empty;
                    MessagePanel.SetActive(false);
                    GlobalScript.Globals.PickSpy();
                }
                else
                {
                    MessageText.text = endMessages[curMessage];
                }
            }
        }

        if (badEndStarted == true && badEndFinished == false)
        {
            if (Input.anyKeyDown)
            {
                curMessage++;
                if (curMessage >= endMessages.Length)
                {
                    curMessage = 0;
                    badEndFinished = true;
                    MessageText.text = String.Empty;
                    MessagePanel.SetActive(false);
                    GlobalScript.Globals.DeathSequence();
                }
                else
                {
                    MessageText.text = endMessages[curMessage];
                }
            }
        }

        // There is no finished flag here. After the last page, keys only move curMessage on, and
        // the scene change comes from the Credits fade started in GlobalScript.Update.
        if (finalEndStarted ==  true)
        {
            if (Input.anyKeyDown)
            {
                curMessage++;
                if (curMessage < endMessages.Length)
                {
                    MessageText.text = endMessages[curMessage];
                }
            }
        }
    }

    /// <summary>
    /// Reached via the "TimerFinished" message at zero. It pauses play and shows outro page 0.
    /// </summary>
    public void TimerFinished()
    {
        curMessage = 0;
        outroStarted = true;
        MessagePanel.SetActive(true);
        MessageText.text = OutroMessages[curMessage];
        GlobalScript.Globals.isPaused = true;
    }

    public void PlayBadEnd(string[] messages)
    {
        badEndStarted = true;
        curMessage = 0;
        endMessages = messages;
        MessagePanel.SetActive(true);
        MessageText.text = endMessages[curMessage];
        // Set to -1 because the key or click that led here is usually counted by Update in the
        // same frame, which brings it back to 0. Without this, page 0 would be skipped.
        curMessage--;
        GlobalScript.Globals.isPaused = true;
    }

    public void PlayGoodEnd(string[] messages)
    {
        goodEndStarted = true;
        curMessage = 0;
        endMessages = messages;
        MessagePanel.SetActive(true);
        MessageText.text = endMessages[curMessage];
        // Same -1 offset as PlayBadEnd.
        curMessage--;
        GlobalScript.Globals.isPaused = true;
    }
	
	public void PlayFinalEnd(string[] messages)
    {
        finalEndStarted = true;
        curMessage = 0;
        endMessages = messages;
        MessagePanel.SetActive(true);
        MessageText.text = endMessages[curMessage];
        // Same -1 offset. The judge click that triggers this also counts as anyKeyDown.
        curMessage--;
        GlobalScript.Globals.isPaused = true;
    }
}
