/*
 * Scene-wide hub reached through the static Globals property: it holds the pause and stationed
 * flags that other scripts check, the food the player carries, and the stations, and it runs the
 * ending. JudgeFood averages the scores of every food, picks one of four judges at random and
 * plays a good or bad ending. PickSpy then lets the player click a judge, SelectJudge records the
 * pick, and the next Update compares it with the random judge. DeathSequence drops the player and
 * fades to the credits.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GlobalScript : MonoBehaviour {
    private static GlobalScript _self;
    public Transform heldTargetTransform;
    public Transform playerTransform;
    public Transform JudgingTarget;
    public Collider[] JudgeColliders;
    public FadeTransition fadePanel;
    public AudioSource musicSource;
    public AudioSource sFXSource;

    public TimerCountdown Countdown;
    public MessageManager messages;

    public bool playerIsStationed;
    public bool isPaused;
	public Food heldFood;

    /// <summary>
    /// Per-food ratio of score to target total, filled by JudgeFood in the same order as the food
    /// list.
    /// </summary>
    private float[] scores;
    private float totalScore;

    /// <summary>
    /// Index 0 to 3 of the judge chosen by JudgeFood; -1 until then.
    /// </summary>
    public int randJudge = -1;
    /// <summary>
    /// -1 means no pending pick; SelectJudge sets it and Update resets it after acting.
    /// </summary>
    private int selectedJudge = -1;

    public StationInteraction[] Stations;

    public static GlobalScript Globals
    {
        get
        {
            return _self;
        }
    }

    public void Start()
    {
        fadePanel.FadeIn(1.0f);
    }

    /// <summary>
    /// Awake runs before any Start, so other scripts can use Globals from their Start on; with more
    /// than one instance, the last one to wake wins.
    /// </summary>
    void Awake()
    {
        _self = this;
    }

    void Update()
    {
        // Resetting selectedJudge to -1 in each branch makes the ending run once per pick.
        if (selectedJudge != -1)
        {
            if (selectedJudge == randJudge)
            {

            	List<string> curMessages = new List<string>();
                curMessages.Add("<color=#113311><i>Excellent work Sparrow!</i></color>");
                messages.PlayFinalEnd(curMessages.ToArray());
				// At speed 0.4 the fade lasts 2.5 seconds before the Credits scene loads.
				this.fadePanel.FadeOutTransition("Credits", 0.4f);
                selectedJudge = -1;

            }
            else
            {
            	List<string> curMessages = new List<string>();
            	curMessages.Add("<color=#113311><i>What? No! Sparrow that was the wrong judge! We're compromised! Sherry's in on it! Look out!</i></color>");
                messages.PlayBadEnd(curMessages.ToArray());
                selectedJudge = -1;

            }
        }
    }

    public void JudgeFood()
    {
        // Moves the player to the judging spot before any message plays.
        playerTransform.position = JudgingTarget.position;
        playerTransform.rotation = JudgingTarget.rotation;

        List<Food> foods = new List<Food>();

        // The carried food counts first, then each station's food in Stations order.
        if (heldFood != null)
        {
            foods.Add(heldFood);
        }

        foreach(StationInteraction station in Stations)
        {
            if(station.stationedFood != null)
            {
                foods.Add(station.stationedFood);
            }
        }

        scores = new float[foods.Count];
        totalScore = 0;
        for(int i = 0; i < foods.Count; i++)
        {
            // A food with zero or negative score counts as 0 but still enters the average.
            if (foods[i].currentScore <= 0)
            {
                scores[i] = 0.0f;
            }
            else
            {
                int totalPossible = 0;
                for (int j = 0; j < foods[i].foodTasks.Count; j++)
                {
                    totalPossible += foods[i].foodTasks[j].targetAmount;
                }
                // Example: score 3 with task targets 4 and 2 gives 3 / 6 = 0.5.
                scores[i] = ((float)foods[i].currentScore / totalPossible);
                totalScore += scores[i];
            }
        }
        // Mean over all foods; with scores 0.5 and 0 the result is 0.25, which falls in the lowest
        // tier.
        totalScore /= foods.Count;
        

        {
	        List<string> messages = new List<string>();
	        messages.Add("Some fair words from the judges! It's time to hear the judges on Sparrow Endive's dishes! From left to right, here are their reactions to your food.");

	        // The int overload excludes the upper bound, so randJudge is 0 to 3, one per judge
	        // message.
	        randJudge = UnityEngine.Random.Range(0, 4);
	        // Tiers: below 0.3, below 0.5, below 0.75, and 0.75 or more.
	        if (totalScore < 0.3f)
	        {
	            // Bad
                messages.Add("'Oh, goodness this is just terrible!'");
                messages.Add("'Is this even cooked properly? I was rather dubious of your activity in the kitchen.'");
                messages.Add("'How did you even manage to get on this program with food like this?'");
                messages.Add("'It's a first. My readers and I would agree on something: that this is the worst meal we've ever had.'");
	        }
	        else if (totalScore < 0.5f)
	        {
	            // Meh
                messages.Add("'I hope this doesn't make me sick.'");
                messages.Add("'Your technique is lacking. There's much room to grow.'");
                messages.Add("'It might be possible to like this if you were starving. Perhaps.'");
                messages.Add("'I rather liked it, but I know my readers wouldn't.'");
	        }
	        else if (totalScore < 0.75f)
	        {
	            // Passing
                messages.Add("'It was delightful, I suppose. Nothing special.'");
                messages.Add("'I could see what you were getting at, but the execution was off.'");
                messages.Add("'I didn't have hope, really, and this meal did not help.'");
                messages.Add("'I'm very neutral about the whole experience.'");
	        }
	        else
	        {
	            // Good
                for(int i = 0; i < 4; i++)
                {
                    // In the top tier, the judge at randJudge gives the one negative reaction,
                    // which marks the judge the later pick must match.
                    if (i == randJudge)
                    {
                        messages.Add("'It might be possible to like this if you were starving. No, not even then.'");
                        continue;
                    }

                    if (i == 0)
                    {
                        messages.Add("'There was such nuanced flavor to every dish.'");
                    }
                    else if (i == 1)
                    {
                        messages.Add("'It was like an explosion of raw good taste with every bite.'");
                    }
                    else if (i == 2)
                    {
                        messages.Add("'I'm surprised. I actually tasted talent tonight.'");
                    }
                    else if (i == 3)
                    {
                        messages.Add("'My readers would love this, those debase philistines.'");
                    }
                }
	        }

            // Every tier below 0.75 ends through PlayBadEnd; only the top tier reaches
            // PlayGoodEnd.
            if (totalScore < 0.3f)
            {
                messages.Add("Unfortunately for you, Sparrow Endive, your dish just doesn't stack up. Better luck next time!");
                messages.Add("Oh, wait, there won't be a next time! As per your contract, your life ends today. Let's have a moment of silence for our intrepid contestant.");
                messages.Add("<color=#113311><i>I'm so sorry Sparrow.</i></color>");
                this.messages.PlayBadEnd(messages.ToArray());
            }
            else if (totalScore < 0.5f)
            {
                messages.Add("Unfortunately for you, Sparrow Endive, your dish just doesn't stack up. Better luck next time!");
                messages.Add("Oh, wait, there won't be a next time! As per your contract, your life ends today. Let's have a moment of silence for our intrepid contestant.");
                messages.Add("<color=#113311><i>I'm so sorry Sparrow.</i></color>");
                this.messages.PlayBadEnd(messages.ToArray());
            }
            else if (totalScore < 0.75f)
            {
                messages.Add("Unfortunately for you, Sparrow Endive, your dish just doesn't stack up. Better luck next time!");
                messages.Add("Oh, wait, there won't be a next time! As per your contract, your life ends today. Let's have a moment of silence for our intrepid contestant.");
                messages.Add("<color=#113311><i>I'm so sorry Sparrow.</i></color>");
                this.messages.PlayBadEnd(messages.ToArray());
            }
            else
            {
                messages.Add("It's amazing! Sparrow Endive has bested out beloved master! With a heavy heart, we must bid farewell to Sherry Carbonara.");
                messages.Add("Let's have a moment of silence for our fearless leader in cuisine.");
                messages.Add("<color=#113311><i>Quick, Sparrow, grab the counter agent! The one you couldn't please!</i></color>");
                this.messages.PlayGoodEnd(messages.ToArray());
            }
        }
    }

	/// <summary>
	/// Unlocks and shows the cursor and turns the judge colliders on, readying the scene for the
	/// player to click a judge.
	/// </summary>
	public void PickSpy()
    {
		Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
		
		foreach (Collider collider in JudgeColliders)
		{
            collider.enabled = true;
		}
	}

    /// <summary>
    /// Only records the pick; the comparison with randJudge happens in Update.
    /// </summary>
    public void SelectJudge(int selection)
    {
        Debug.Log("Selected: " + selection);
        selectedJudge = selection;
    }

    public void DeathSequence()
    {
		// Switching to the FallThrough layer and turning on gravity sets the player falling; the
		// player must carry a Rigidbody, as GetComponent returns null otherwise.
		playerTransform.gameObject.layer = LayerMask.NameToLayer("FallThrough");
		playerTransform.gameObject.GetComponent<Rigidbody>().useGravity = true;
        
		fadePanel.FadeOutTransition("Credits", 0.4f);
    }
}
