/*
 * Shows the exit window on Escape, and on pausing or quitting the app saves and reports the play
 * count through LoginScript.
 */
using UnityEngine;

public class ExitWindow : MonoBehaviour
{
	public GameObject exitWindow;
	public LoginScript loginScript;
	// Update is called once per frame
	void Update () 
		{
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			exitWindow.SetActive(true);
        }
    }

	public void exitGame(){
		// Passing true makes the pending extra games be added and uploaded before Application.Quit
		// ends the app.
		loginScript.submitNumberOfGames(true);
		Application.Quit();
	}

	public void OnApplicationPause(bool pause){
    	if(pause){
    	print("OnApplicationPause ################");
		// Saving the pending count first keeps it if the app is closed while paused; false uploads
		// only when more than ten games are pending.
		PlayerPrefs.SetInt("gamesCountExtra",loginScript.scoreController.gamesCountExtra);
		PlayerPrefs.Save();
    	loginScript.submitNumberOfGames(false);
    	}
	}	

	public void OnApplicationQuit(){
    	print("OnApplicationQuit ################");
	}	


}
