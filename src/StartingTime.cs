/*
 * Pre-race countdown: Start caches cars tagged Opponent, hides the Racing Controls object and runs
 * getReady, which releases the opponents on GO and, one second later, restores time scale, shows
 * the controls, unfreezes the Player rigidbody and sets the started flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StartingTime : MonoBehaviour {
	private bool showcountdown;
	public Text text;
    private GameObject Opponent;
    private GameObject[] opponentsCars;
	private string countdown = string.Empty;
	public GameObject controlsActive;
	public Image showwaningImage;
	public static bool okclicked;
	void Start () {
        if (GameObject.FindGameObjectWithTag("Opponent"))
        {
            opponentsCars = GameObject.FindGameObjectsWithTag("Opponent");
        }
		// GameObject.Find only sees active objects, so the controls are looked up while still
		// active and the reference is kept so TextUpdate can enable them again.
		controlsActive = GameObject.Find ("Racing Controls");
		controlsActive.SetActive (false);
		StartCoroutine ("getReady");
	}
	
	/// <summary>
	/// Each value is set before its wait and shown after it: 5 appears at 1 s, 1 at 5 s and GO at 6
	/// s, and the race starts at 7 s while GO is still on screen.
	/// </summary>
	IEnumerator getReady()
	{
		showcountdown = true;
		countdown = "5";
		yield return new WaitForSeconds(1f);
		TextUpdate();
		countdown = "4";
		yield return new WaitForSeconds(1f);
		TextUpdate();
		countdown = "3";
		yield return new WaitForSeconds(1f);
		TextUpdate();
		countdown = "2";
		yield return new WaitForSeconds(1f);
		TextUpdate();
		countdown = "1";
		yield return new WaitForSeconds(1f);
		TextUpdate();
		countdown = "GO";
		yield return new WaitForSeconds(1f);
        RigidbodyActiveOpponents(false);
		TextUpdate();
		countdown = string.Empty;
		yield return new WaitForSeconds(1f);
		showcountdown = false;
		TextUpdate();
	}
	void TextUpdate()
	{
		if (showcountdown) {
			text.gameObject.SetActive (true);
			text.text = countdown;		
		} else {
			Time.timeScale = 1f;
			text.gameObject.SetActive (false);
			controlsActive.SetActive (true);
            GameObject.FindWithTag("Player").GetComponent<Rigidbody>().isKinematic = false;
			GameplayScript.isGameStarted = true;
			okclicked = true;
		}
	}
	public void ResetAdsPanel()
	{
		text.text = "5";
		showwaningImage.fillAmount = 1f;
		StartCoroutine ("getReady");
	}
    public void RigidbodyActiveOpponents(bool rigidbodyStatus)
    {
        if (opponentsCars == null)
        {
            return;
        }
        foreach (GameObject opponent in opponentsCars)
        {
            opponent.transform.GetComponent<Rigidbody>().isKinematic = rigidbodyStatus;
        }
    }
}
