/*
 * Handles the level-complete dialog buttons. Each plays the click sound and restores the time
 * scale, which the dialog left at zero, before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameCompleteScript : MonoBehaviour {
	int currentLevel;
	int currentMode;
	// Use this for initialization
	void OnStart () {
	}

	public void NextButtonClicked(){
		GameObject.Find("buttonclick").GetComponent <AudioSource> ().Play ();
		Time.timeScale = 1f;

				currentLevel = PlayerPrefs.GetInt ("CurrentLevel",1);
		// Only ten numbered level scenes are loaded. After level 10 the saved value is 11, so Next
		// returns to MainMenu.
		if(currentLevel <= 10){
			Application.LoadLevel ("Level"+(currentLevel));
		}else {
			Application.LoadLevel ("MainMenu");
		}

	}

	public void HomeButtonClicked(){
		GameObject.Find("buttonclick").GetComponent <AudioSource> ().Play ();
		Time.timeScale = 1f;
		Application.LoadLevel ("MainMenu");
	}
}
