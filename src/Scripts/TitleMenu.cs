/*
 * Title buttons: one loads the "Game" scene and the other quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleMenu : MonoBehaviour
{
	public void BeginClick ()
	{
		SceneManager.LoadScene ("Game");
	}

	public void QuitClick ()
	{
		Application.Quit ();
	}
}
