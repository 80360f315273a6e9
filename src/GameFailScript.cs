/*
 * Handles the level-failed dialog buttons. Restart reloads the current scene, and Home shows a
 * Unity ad when one is ready and then loads MainMenu; both set the time scale back to 1 before
 * loading.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameFailScript : MonoBehaviour {
	public Transform cars;

	public void RestartButtonClicked(){
		Time.timeScale = 1f;
		GameObject.Find("buttonclick").GetComponent <AudioSource> ().Play ();
		Application.LoadLevel (Application.loadedLevel);
	}
	
	public void HomeButtonClicked(){
		GameObject.Find("buttonclick").GetComponent <AudioSource> ().Play ();
		Time.timeScale = 1f;
		if(Advertisement.IsReady()){
			Advertisement.Show();
		}	Application.LoadLevel ("MainMenu");
	}
}
