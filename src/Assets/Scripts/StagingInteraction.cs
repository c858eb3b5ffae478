using UnityEngine;
using System;

public class StagingInteraction : StationInteraction {

    [NonSerialized]
    public StagingInterfaceHandler activeInterface;

    // Use this for initialization
    void Start () {
        // Starts with a placeholder dish that has no tasks.
        stationedFood = new Food("Choose a Style!", 0, 0);
    }
	
	// Update is called once per frame
	void Update () {
    }
}
