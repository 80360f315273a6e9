/*
 * Shows a one-second countdown from 4 to 0, shrinking a fill image at each step, and when it ends
 * hides the text and calls GameplayScript.GameFailAdsCalling; ResetAdsPanel refills the image and
 * runs the countdown again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StartAdsTime : MonoBehaviour {
	private bool showcountdown;
	private string countdown = string.Empty;
	public Text countdownnumbers;
	public Image showwaningImage;
	void Start () {
		Debug.Log ("in start");
		StartCoroutine ("getReady");
	}
	
	IEnumerator getReady()
	{
		showcountdown = true;
		yield return new WaitForSeconds(1f);
		countdown = "4";
		TextUpdate();
		UpdateImage ();
		yield return new WaitForSeconds(1f);
		countdown = "3";
		TextUpdate();
		UpdateImage ();
		yield return new WaitForSeconds(1f);
		countdown = "2";
		TextUpdate();
		UpdateImage ();
		yield return new WaitForSeconds(1f);
		countdown = "1";
		TextUpdate();
		UpdateImage ();
		yield return new WaitForSeconds(1f);
		countdown = "0";
		TextUpdate();
		UpdateImage ();
		yield return new WaitForSeconds(1f);
		countdown = string.Empty;
		showcountdown = false;
		TextUpdate();
		UpdateImage ();
	}
	void UpdateImage(){
		// Each run calls this six times: the fill goes from 1 to 0.8 at 4 and reaches 0 at 0, and
		// the sixth call leaves it at 0 because Image clamps fillAmount between 0 and 1.
		showwaningImage.fillAmount -= 0.2f;
	}
	void TextUpdate()
	{
		if (showcountdown) {
			countdownnumbers.gameObject.SetActive (true);
			countdownnumbers.text = countdown;		
		} else {
			countdownnumbers.gameObject.SetActive (false);
			FindObjectOfType<GameplayScript>().GameFailAdsCalling();
			Debug.Log ("GameObject false");
		}
	}
	public void ResetAdsPanel()
	{
		countdownnumbers.text = "5";
		showwaningImage.fillAmount = 1f;
		StartCoroutine ("getReady");
	}
}
