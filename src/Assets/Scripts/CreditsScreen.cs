/*
 * Button handlers that either reload the Game scene or quit the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CreditsScreen : MonoBehaviour {
    
    public void onRestart()
    {
        SceneManager.LoadScene("Game");
    }
    
    public void onQuit()
    {
        Application.Quit();
    }
}
