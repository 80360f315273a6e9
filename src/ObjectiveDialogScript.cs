/*
 * Shows and hides the objective dialog. Its OK button resumes time, plays the click sound, reveals
 * the racing controls and enables the StartingTime component on the main camera.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {
	public GameObject ObjectiveDialog ;
	int selectedmode;
	
	// Use this for initialization
	void Start () {
		// Read once at Start, with 0 when nothing is saved.
		selectedmode = PlayerPrefs.GetInt ("SelectedMode", 0);
	}
	
	public void ShowObjectiveDialog ()
	{
		Debug.Log ("Show");
		ObjectiveDialog.SetActive (true);
		if(GameObject.Find("ObjectiveText") && (selectedmode==1 || selectedmode==2)){
		
		}
		
	}
	
	public void HideObjectiveDialog ()
	{
		ObjectiveDialog.SetActive (false);
	}
	
	public void OkButtonClicked ()
	{
		Time.timeScale = 1;
		GameObject.Find ("buttonclick").GetComponent <AudioSource> ().Play ();
		FindObjectOfType <GameplayScript> ().ShowGameButtons ();
		HideObjectiveDialog ();
		Camera.main.GetComponent<StartingTime> ().enabled = true;
	}
}
