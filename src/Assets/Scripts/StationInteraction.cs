/*
 * A cooking station holding at most one Food. While the player uses it, every cookInterval seconds
 * Update shows one of four random prompts, and ActiveCook records the player's key, which the next
 * Update scores against the food's current task. While unused, the same interval cooks the food
 * passively. StartUsing and StopUsing toggle the shared stationed flag that freezes movement and
 * interaction, and StationFood swaps the station's food with the one the player carries.
 */
using UnityEngine;
using System;

public class StationInteraction : MonoBehaviour {

    public string stationName;
    public StationID stationID;
    public Transform goTarget;
    public GameObject stationedInterface;
    protected bool beingUsed;
    public Food stationedFood;
    private float foodTimer;
    public float cookInterval = 6.0f;

    private float delayTimer;
    public float delayDuration = 2.0f;
    /// <summary>
    /// Points added or removed per scored event.
    /// </summary>
    private int awardAmount = 1;

    /// <summary>
    /// Index of the shown prompt, 0 to 3, or -1 when none is waiting.
    /// </summary>
    [NonSerialized]
    public int actionIndex = -1;
    [NonSerialized]
    public StationInterfaceHandler activeInterface;
    /// <summary>
    /// correctKey and receivedInput are set by ActiveCook and consumed by the next Update, which is
    /// where scoring happens.
    /// </summary>
    private bool correctKey = false;
    private bool receivedInput = false;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(GlobalScript.Globals.isPaused == true)
        {
            return;
        }

	    if(beingUsed == true)
        {
            if (stationedFood != null)
            {
                foodTimer += Time.deltaTime;
                // Subtracting cookInterval keeps the leftover time, so ticks stay on a steady
                // cookInterval rhythm.
                if (foodTimer >= cookInterval)
                {
                    foodTimer -= cookInterval;
                    actionIndex = UnityEngine.Random.Range(0, 4);
                    // activeInterface must be assigned by now; a new prompt replaces any
                    // unanswered one and restarts the response clock.
                    activeInterface.buttonImage.sprite = activeInterface.images[actionIndex];
                    activeInterface.buttonImage.gameObject.SetActive(true);
                    delayTimer = 0.0f;
                }

                if (actionIndex != -1)
                {
                    delayTimer += Time.deltaTime;
                    if (receivedInput == true)
                    {
                        actionIndex = -1;
                        receivedInput = false;
                        if (correctKey == true)
                        {
                            if (stationedFood.Task.interactiveTask == false)
                            {
                                stationedFood.currentScore -= awardAmount;
                            }
                            else if(stationID == stationedFood.Task.targetStation)
                            {
                                // A correct key at the task's target station gains only while
                                // value is under targetAmount and the answer came within
                                // delayDuration; late or surplus answers still advance value but
                                // lose a point. Example: target 3, value 2, answer after 1.5 s
                                // gives +1 and value 3; the next correct answer gives -1.
                                if(stationedFood.Task.targetAmount > stationedFood.Task.value)
                                {
                                    if(delayTimer < delayDuration)
                                    {
                                        stationedFood.currentScore += awardAmount;
                                        stationedFood.Task.value += awardAmount;
                                    }
                                    else
                                    {
                                        stationedFood.currentScore -= awardAmount;
                                        stationedFood.Task.value += awardAmount;
                                    }
                                }
                                else
                                {
                                    stationedFood.currentScore -= awardAmount;
                                    stationedFood.Task.value += awardAmount;
                                }
                            }
                            else
                            {
                                stationedFood.currentScore -= awardAmount;
                            }
                        }
                        else
                        {
                            // A wrong key always loses a point, and still advances value when this
                            // is the task's interactive station.
                            stationedFood.currentScore -= awardAmount;
                            if (stationedFood.Task.interactiveTask == true &&
                                stationedFood.Task.targetStation == this.stationID)
                            {
                                stationedFood.Task.value += awardAmount;
                            }
                        }
                        Debug.Log("ProperInput");
                        Debug.Log(stationedFood.currentScore);
                    }
                }
                else if (receivedInput == true)
                {
                    // Input with no prompt showing counts as too early: a point is lost and the
                    // task's value advances.
                    receivedInput = false;
                    stationedFood.currentScore -= awardAmount;
                    stationedFood.Task.value += awardAmount;
                    Debug.Log("Too Early!");
                    Debug.Log(stationedFood.currentScore);
                }
            }
		}
        else if(stationedFood != null)
        {
            foodTimer += Time.deltaTime;
            if (foodTimer >= cookInterval)
            {
                foodTimer -= cookInterval;
                // Passive cooking: interactive tasks lose a point each tick; others gain at their
                // target station until value reaches targetAmount, then lose. Example: target 2
                // here gives +1 at 6 s, +1 at 12 s and -1 at 18 s.
                if(stationedFood.Task.interactiveTask == true)
                {
                    stationedFood.currentScore -= awardAmount;
                }
                else
                {
                    if(stationID == stationedFood.Task.targetStation)
                    {
                        if (stationedFood.Task.targetAmount > stationedFood.Task.value)
                        {
                            stationedFood.currentScore += awardAmount;
                            stationedFood.Task.value += awardAmount;
                        }
                        else
                        {
                            stationedFood.currentScore -= awardAmount;
                            stationedFood.Task.value += awardAmount;
                        }
                    }
                    else
                    {
                        stationedFood.currentScore -= awardAmount;
                    }
                }

                
                Debug.Log(stationName + ": " + stationedFood.currentScore);
            }
        }
	}

    public Food StartUsing()
    {
        beingUsed = true;
        GlobalScript.Globals.playerIsStationed = true;
        stationedInterface.SetActive(true);
        stationedInterface.SendMessage("onActivate", this);

        return null;
    }

    public void StopUsing(bool takeFood = false)
    {
        beingUsed = false;
        GlobalScript.Globals.playerIsStationed = false;
        stationedInterface.SetActive(false);
        // Resetting the timer makes the next tick a full interval after leaving.
        foodTimer = 0.0f;
        if (takeFood == true && stationedFood != null)
        {
            StationFood();
        }
    }

    /// <summary>
    /// key is one of 1, 2, 4 or 8, matching prompts 0 to 3; key 4 with prompt 2 is correct, and any
    /// other pair is wrong. Any call with food present counts as input, even with no prompt
    /// showing.
    /// </summary>
    public void ActiveCook(int key)
    {
        if(stationedFood == null)
        {
            return;
        }

        correctKey = false;
        receivedInput = true;
        activeInterface.buttonImage.gameObject.SetActive(false);

        if (key == 1 && actionIndex == 0)
        {
            correctKey = true;
        }
        if (key == 2 && actionIndex == 1)
        {
            correctKey = true;
        }
        if (key == 4 && actionIndex == 2)
        {
            correctKey = true;
        }
        if (key == 8 && actionIndex == 3)
        {
            correctKey = true;
        }
    }

    public void StationFood()
    {
        // Swaps food with the player; a null held food leaves the station empty. Clearing the
        // prompt state stops a pending answer from scoring the new food.
        Food temp = GlobalScript.Globals.heldFood;
        foodTimer = 0.0f;
        delayTimer = 0.0f;
        actionIndex = -1;
        correctKey = false;
        receivedInput = false;

        GlobalScript.Globals.heldFood = stationedFood;
        stationedFood = temp;
    }
}
