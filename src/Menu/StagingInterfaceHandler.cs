/*
 * Drives the staging station's menu. A StagingInteraction opens it, and the menu then frees the
 * cursor, binds to that station and builds its panels from the globally held food and the
 * station's staged food. Staged food with no recipe shows the style panel, where onSelectStyle
 * followed by onFinalizeStyle fills the food's task list and marks it finalized. Finalized food is
 * shown as a column of toggles in which only the current unfinished task can be checked, and
 * checking it moves currentTask on. onActivate must run before the other handlers, since they all
 * read the stored activator that onClose clears.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StagingInterfaceHandler : MonoBehaviour
{
	public GameObject TakeButton;
	public GameObject LeaveButton;
	public GameObject StationButton;
	public GameObject StylePanel;
	public GameObject TasksPanel;
	public Transform TasksLayout;
	public GameObject InformationText;
	public GameObject TasksPrefab;

	/// <summary>
	/// Rows built by LoadStationedFood, in the same order as the staged food's foodTasks, so
	/// currentTask indexes both.
	/// </summary>
	private List<StagedTask> Tasks;

	public Text StationName;
	public Text HeldFood;
	public Text StationedFood;

	/// <summary>
	/// Reset to -1 on each activation; onFinalizeStyle with -1 matches no case, so the food stays
	/// unfinalized with its tasks cleared.
	/// </summary>
	private int selectedStyle;

	private StagingInteraction activator;


	void Awake ()
	{
		// Created here so that ClearTasks in onActivate always has a list to walk.
		Tasks = new List<StagedTask> ();
	}


	public void onActivate (StagingInteraction SI)
	{
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;
		activator = SI;
		SI.activeInterface = this;
		StationName.text = activator.stationName;
		selectedStyle = -1;
		// Removes rows left over from the previous time the menu was opened.
		ClearTasks ();
		SetUpUI ();
	}

	public void onClose (bool removeFood)
	{
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
		ClearTasks ();
		// The flag is handed to StopUsing on the station's object, and activator is nulled only
		// after that call.
		activator.SendMessage ("StopUsing", removeFood);
		activator = null;
	}

	public void onStation ()
	{
		activator.StationFood ();
		// StationFood changes the held or staged food, so both labels and all buttons are rebuilt
		// from the new state.
		SetUpUI ();
	}

	private void LoadStationedFood ()
	{
		if (activator.stationedFood.finalized) {
			ClearTasks ();
			for (int i = 0; i < activator.stationedFood.foodTasks.Count; i++) {
				// Passing false for worldPositionStays lets the layout group place each row.
				var newTask = GameObject.Instantiate (TasksPrefab, TasksLayout, false);
				StagedTask newST = newTask.GetComponent<StagedTask> ();
				newST.TaskText.text = activator.stationedFood.foodTasks [i].taskName;
				// Finished rows are checked and locked, and only the row at currentTask is open.
				// With 4 tasks and currentTask 1, row 0 is checked and locked, row 1 is open, and
				// rows 2 and 3 are unchecked and locked.
				if (activator.stationedFood.foodTasks [i].finished) {
					newST.TaskToggle.isOn = true;
					newST.TaskToggle.interactable = false;
				} else {
					newST.TaskToggle.isOn = false;
					if (i == activator.stationedFood.currentTask) {
						newST.TaskToggle.interactable = true;
					} else {
						newST.TaskToggle.interactable = false;
					}
				}
				// The listener is added after isOn is set, so pre-checking finished rows doesn't
				// fire onCheckTask.
				newST.TaskToggle.onValueChanged.AddListener (onCheckTask);
				Tasks.Add (newST);
			}
		} else {
			ClearTasks ();
		}
	}

	public void onSelectStyle (int style)
	{
		selectedStyle = style;
	}

	public void onFinalizeStyle ()
	{
		var food = activator.stationedFood;
		// Finalizing always replaces the earlier list; a style outside 0–5 leaves it empty and
		// finalized untouched.
		food.foodTasks.Clear ();
		switch (selectedStyle) {
		case 0:
			food.foodName = "Blanched Dish";
			// Each task's number matches the amount in its text, such as 2 pieces or 3 minutes.
			food.foodTasks.Add (new FoodTask ("Gather 2 pieces of the special ingredient.", StationID.SpecialIngredient, true, 2, 0));
			food.foodTasks.Add (new FoodTask ("Gather 3 cups of water.", StationID.Sink, true, 3, 0));
			food.foodTasks.Add (new FoodTask ("Gather 2 cold ingredients for taste.", StationID.Fridge, true, 2, 0));
			food.foodTasks.Add (new FoodTask ("Prepare the food for 3 minutes.", StationID.PrepTable, true, 3, 0));
			food.foodTasks.Add (new FoodTask ("Leave boiling on the stove for 5 minutes.", StationID.Stove, false, 5, 0));
			food.foodTasks.Add (new FoodTask ("Place in water and drain for 3 minutes.", StationID.Sink, true, 3, 0));
			food.finalized = true;
			break;
		case 1:
			food.foodName = "Braised Dish";
			food.foodTasks.Add (new FoodTask ("Gather 4 pieces of the special ingredient.", StationID.SpecialIngredient, true, 4, 0));
			food.foodTasks.Add (new FoodTask ("Prepare the food for 2 minutes.", StationID.PrepTable, true, 2, 0));
			food.foodTasks.Add (new FoodTask ("Sear on the stove for 2 minutes", StationID.Stove, true, 2, 0));
			food.foodTasks.Add (new FoodTask ("Leave in oven for 45 minutes.", StationID.Oven, false, 45, 0));
			food.finalized = true;
			break;
		case 2:
			food.foodName = "Carmelized Dish";
			food.foodTasks.Add (new FoodTask ("Gather 3 pieces of the special ingredient.", StationID.SpecialIngredient, true, 3, 0));
			food.foodTasks.Add (new FoodTask ("Prepare the food for 6 minutes.", StationID.PrepTable, true, 6, 0));
			food.foodTasks.Add (new FoodTask ("Leave in oven for 20 minutes.", StationID.Oven, false, 20, 0));
			food.foodTasks.Add (new FoodTask ("Prepare the food for 2 minutes.", StationID.PrepTable, true, 2, 0));
			food.foodTasks.Add (new FoodTask ("Gather 2 items from the shelves.", StationID.Shelves, true, 2, 0));
			food.foodTasks.Add (new FoodTask ("Prepare the food for 2 minutes (again).", StationID.PrepTable, true, 2, 0));
			food.finalized = true;
			break;
		case 3:
			food.foodName = "Chilled Dish";
			food.foodTasks.Add (new FoodTask ("Gather 6 pieces of the special ingredient.", StationID.SpecialIngredient, true, 6, 0));
			food.foodTasks.Add (new FoodTask ("Gather 4 cold ingredients from the refrigerator.", StationID.Fridge, true, 4, 0));
			food.foodTasks.Add (new FoodTask ("Prepare the food for 10 minutes.", StationID.PrepTable, true, 10, 0));
			// "One hour" is given as 60, the same unit as the minute counts.
			food.foodTasks.Add (new FoodTask ("Leave in refrigerator for one hour.", StationID.Fridge, false, 60, 0));
			food.finalized = true;
			break;
		case 4:
			food.foodName = "Poached Dish";
			food.foodTasks.Add (new FoodTask ("Gather 4 pieces of the special ingredient.", StationID.SpecialIngredient, true, 4, 0));
			food.foodTasks.Add (new FoodTask ("Gather 2 cups of water.", StationID.Sink, true, 2, 0));
			food.foodTasks.Add (new FoodTask ("Prepare the food for 5 minutes.", StationID.PrepTable, true, 5, 0));
			food.foodTasks.Add (new FoodTask ("Cook on the stove for 5 minutes.", StationID.Stove, true, 5, 0));
			food.foodTasks.Add (new FoodTask ("Stage and then leave simmering on the stove for 20 minutes.", StationID.Stove, false, 20, 0));
			food.finalized = true;
			break;
		case 5:
			food.foodName = "Sous-Vide";
			food.foodTasks.Add (new FoodTask ("Gather 4 pieces of the special ingredient.", StationID.SpecialIngredient, true, 4, 0));
			food.foodTasks.Add (new FoodTask ("Gather 3 items from the shelves.", StationID.Shelves, true, 3, 0));
			food.foodTasks.Add (new FoodTask ("Prepare the food for 4 minutes.", StationID.PrepTable, true, 4, 0));
			food.foodTasks.Add (new FoodTask ("Gather 4 cups of water.", StationID.Sink, true, 4, 0));
			food.foodTasks.Add (new FoodTask ("Leave cooking on prep table for 1 hour.", StationID.PrepTable, false, 60, 0));
			food.foodTasks.Add (new FoodTask ("Stage to remove bags and then prepare the food for another 5 minutes.", StationID.PrepTable, false, 5, 0));
			food.finalized = true;
			break;
		}
		// SetUpUI runs only when a case matched, so an unchosen style leaves the style panel
		// showing.
		if (food.finalized) {
			SetUpUI ();
		}
	}

	/// <summary>
	/// The flag is ignored: the toggle that fires is always the current task's, because it is the
	/// only open one.
	/// </summary>
	public void onCheckTask (bool check)
	{
		Tasks [activator.stationedFood.currentTask].TaskToggle.interactable = false;
		activator.stationedFood.Task.finished = true;
		// Example: with 6 tasks, finishing index 5 sets currentTask to 6, which equals
		// Tasks.Count, so the Station and Take buttons hide.
		activator.stationedFood.currentTask++;
		if (activator.stationedFood.currentTask < Tasks.Count) {
			Tasks [activator.stationedFood.currentTask].TaskToggle.interactable = true;
		} else {
			StationButton.SetActive (false);
			TakeButton.SetActive (false);
		}
	}

	private void ClearTasks ()
	{
		foreach (var t in Tasks) {
			// Destroy removes the objects at the end of the frame, but the list is emptied at
			// once.
			Destroy (t.gameObject);
		}
		Tasks.Clear ();
	}

	private void SetUpUI ()
	{
		// The Station button is shown when food is held and the station is empty or holds
		// finalized food; the branches below can still hide it.
		if (GlobalScript.Globals.heldFood == null) {
			HeldFood.text = "Nothing!";
			StationButton.SetActive (false);
		} else {
			HeldFood.text = GlobalScript.Globals.heldFood.foodName;
			if (activator.stationedFood != null) {
				if (!activator.stationedFood.finalized) {
					StationButton.SetActive (false);
				} else {
					StationButton.SetActive (true);
				}
			} else {
				StationButton.SetActive (true);
			}
		}

		if (activator.stationedFood == null) {
			StationedFood.text = "Nothing!";
			InformationText.SetActive (true);
			StylePanel.SetActive (false);
			TasksPanel.SetActive (false);
			TakeButton.SetActive (false);
		} else {
			// Rows are rebuilt before the currentTask < Tasks.Count check below, so the count
			// matches the staged food.
			LoadStationedFood ();
			StationedFood.text = activator.stationedFood.foodName;

			if (!activator.stationedFood.finalized) {
				TakeButton.SetActive (false);
				StationButton.SetActive (false);
				InformationText.SetActive (false);
				StylePanel.SetActive (true);
				TasksPanel.SetActive (false);
			} else {
				// Take is offered only while tasks remain, and a fully finished dish shows just
				// its checked list.
				if (activator.stationedFood.currentTask < Tasks.Count) {
					TakeButton.SetActive (true);
					InformationText.SetActive (false);
					StylePanel.SetActive (false);
					TasksPanel.SetActive (true);
				} else {
					TakeButton.SetActive (false);
					StationButton.SetActive (false);
					InformationText.SetActive (false);
					StylePanel.SetActive (false);
					TasksPanel.SetActive (true);
				}

			}
		}
	}

	public void TimerFinished ()
	{
		// Hides the whole menu without calling onClose, so the cursor and activator are left as
		// they were.
		gameObject.SetActive (false);
	}

}
