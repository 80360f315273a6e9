/*
 * Decrements the static currenttime from leveltime each frame and shows it on this object's Text;
 * at zero it clears iscurrenttime, so GameFailAdsCalling is called once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeTrialScript : MonoBehaviour {
	public float leveltime;
	public static float currenttime;
	private Text mytext;

	public bool iscurrenttime;
	void Start () {
		iscurrenttime = true;
		mytext = transform.GetComponent<Text> ();
		currenttime = leveltime;
	}

	void Update () {
		if (currenttime >= 0 && iscurrenttime) {
			currenttime -= Time.deltaTime;
			mytext.text = ToMinuteSeconds (currenttime);
		}

		if (currenttime <= 0 && iscurrenttime) {
			showgameover ();
		}
	}

	/// <summary>
	/// Truncates to whole seconds first: 75.9 shows 1 : 15, 65 shows 1 : 05, and -0.3 shows 0 : 00.
	/// </summary>
	string ToMinuteSeconds(float time){
		int minutes = (int)time / 60;

		int seconds = (int)time % 60;

		if( seconds < 10 )
			return minutes+" : "+"0"+seconds;
		else
			return  minutes+" : "+seconds;
	}

	public void showgameover(){
		iscurrenttime = false;

		FindObjectOfType<GameplayScript>().GameFailAdsCalling ();
	}
}
