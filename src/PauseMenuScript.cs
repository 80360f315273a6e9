/*
 * Pause menu button handlers: pausing shows the dialog, sets Time.timeScale to 0 and raises the
 * static isGamePaused flag, while resume, restart and home clear the flag and set the time scale
 * back to 1. Every button first plays the AudioSource on the object named buttonclick.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PauseMenuScript : MonoBehaviour {
    public GameObject PauseDialog;
    /// <summary>
    /// Static, so it is shared by all instances and readable from other scripts; Start clears it
    /// when this component starts.
    /// </summary>
    public static bool isGamePaused;
    public GameObject buttonsTick;
    public GameObject steeringTick;
    public GameObject TiltTick;
    public GameObject LeftButton;
    public GameObject RightButton;
	public GameObject buttonopotionimage;
	public GameObject steeringoptionimage;
	public GameObject Tiltoptionimage;
	public GameObject Steering;
    bool isplayeractive;
    void Start () 
    {
        isGamePaused = false;
    }

    public void ShowPauseDailog() {
        PauseDialog.SetActive(true);
        Time.timeScale = 0.0f;
    }

    public void HidePauseDialog() {
        PauseDialog.SetActive(false);
        Time.timeScale=1.0f;
    }
    public void PauseButtonClicked() {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        isGamePaused = true;
        ShowPauseDailog();      
    }
    public void ResumeButtonClicked() {
        Time.timeScale = 1;
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        FindObjectOfType<GameplayScript>().ShowGameButtons();
        isGamePaused = false;
        HidePauseDialog();
    }
    public void RestartButtonClicked() {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        isGamePaused = false;
        // Time scale survives a scene load, so it is restored before reloading or the reloaded
        // scene would start frozen.
        Time.timeScale = 1.0f;
        Application.LoadLevel(Application.loadedLevel);
    }
    public void HomeButtonClicked() {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        isGamePaused = false;
        Time.timeScale = 1.0f;
        Application.LoadLevel("MainMenu");
    }
	public void playerisactive(){
	}
}
