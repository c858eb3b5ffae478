/*
 * Runs the menu for a plain station, which has no recipe tasks. onActivate binds a
 * StationInteraction, frees the cursor, and sets the food labels and the Station and Take buttons
 * from the held and stationed food. onStation repeats that after the station moves food. While the
 * menu is active, Update turns arrow presses into a bitmask for the station's ActiveCook.
 */
using UnityEngine;
using UnityEngine.UI;

public class StationInterfaceHandler : MonoBehaviour
{
	public Image buttonImage;
	public Sprite[] images;
	public GameObject TakeButton;
	public GameObject LeaveButton;
	public GameObject StationButton;
	public Text StationName;
	public Text HeldFood;
	public Text StationedFood;

	private StationInteraction activator;

	public void onActivate (StationInteraction SI)
	{
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;
		activator = SI;
		SI.activeInterface = this;
		StationName.text = activator.stationName;
		if (GlobalScript.Globals.heldFood == null) {
			HeldFood.text = "Nothing!";
			StationButton.SetActive (false);
		} else {
			HeldFood.text = GlobalScript.Globals.heldFood.foodName;
			StationButton.SetActive (true);
		}
		if (activator.stationedFood == null) {
			StationedFood.text = "Nothing!";
			TakeButton.SetActive (false);
		} else {
			StationedFood.text = activator.stationedFood.foodName;
			TakeButton.SetActive (true);
		}
	}

	public void Update ()
	{
		// Bits are Up 1, Left 2, Down 4 and Right 8. Pressing Up and Right in the same frame sends
		// 9, and a frame with no press sends nothing.
		int button = 0;
		if (Input.GetKeyDown (KeyCode.UpArrow)) {
			button |= 0x01;
		}
		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			button |= 0x02;
		}
		if (Input.GetKeyDown (KeyCode.DownArrow)) {
			button |= 0x04;
		}
		if (Input.GetKeyDown (KeyCode.RightArrow)) {
			button |= 0x08;
		}
		if (button != 0) {
			activator.ActiveCook (button);
		}
	}

	public void onClose (bool removeFood)
	{
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
		// The button image is hidden before control returns to the station.
		buttonImage.gameObject.SetActive (false);
		activator.SendMessage ("StopUsing", removeFood);
		activator = null;
	}

	public void onStation ()
	{
		activator.StationFood ();
		if (GlobalScript.Globals.heldFood == null) {
			HeldFood.text = "Nothing!";
			StationButton.SetActive (false);
		} else {
			HeldFood.text = GlobalScript.Globals.heldFood.foodName;
			StationButton.SetActive (true);
		}
		if (activator.stationedFood == null) {
			StationedFood.text = "Nothing!";
			TakeButton.SetActive (false);
		} else {
			StationedFood.text = activator.stationedFood.foodName;
			TakeButton.SetActive (true);
		}
	}

	public void TimerFinished ()
	{
		gameObject.SetActive (false);
	}
}
