/*
 * Data for a dish: a Food holds an ordered list of FoodTask steps, a running score and the index
 * of its current step; stations read and update these while cooking, and the judging step scores
 * them.
 */
using System.Collections.Generic;

public class FoodTask
{
    public string taskName;
    public StationID targetStation;
    public bool interactiveTask;
    public int targetAmount;
    public int value;
    public bool finished;
    
    public FoodTask(string n, StationID sID, bool isInteractive, int amount = 0, int v = 0)
    {
        taskName = n;
        targetStation = sID;
        interactiveTask = isInteractive;
        targetAmount = amount;
        value = v;
    }
}

public class Food {

    public bool finalized;
    public string foodName;
    public List<FoodTask> foodTasks;
    public int currentScore;
    public int currentTask;
    public UnityEngine.GameObject gameObject;

    public Food(string n, int cS = 0, int cT = 0)
    {
        foodName = n;
        currentScore = cS;
        currentTask = cT;
        foodTasks = new List<FoodTask>();
    }

    public FoodTask Task
    {
        get
        { 
            // The List indexer throws if currentTask is outside foodTasks, so a Food needs at
            // least one task before anything reads Task.
            return foodTasks[currentTask];
        }
    }
}
