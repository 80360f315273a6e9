/*
 * Runs one level's flow: it activates the car picked in saved settings, counts destroyed opponents
 * against the per-level target and handles the end of play. Winning and losing share a timed
 * sequence: a status image, an interstitial, a please-wait overlay and then the final dialog,
 * after which time is paused. A fall handled by the player script can instead open the rewarded-ad
 * panel. A finished ad leads to the rewind panel and OnStopRewindButton, while a skipped or failed
 * ad ends in failure. The static isGameComplete flag, also read by the collision scripts, keeps
 * the outcome from being decided twice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using ChartboostSDK;
public class GameplayScript : MonoBehaviour
{
	public GameObject RacingControls;
	public GameObject[] GameButtons;
	public static bool isGameStarted;
	public static bool isGameComplete;
	public Text TimeText;
	public float LevelTime;
	float currentTime;

	public GameObject GameCompleteDialog;
	public GameObject GameFailDialog;
	public Text RewardText;

	public GameObject pausedialouge;
	public GameObject nitrobutton;
	public GameObject resetbutton;
	public AudioSource nitrobuttonsound;

	public GameObject checkpointparent;
	public Text objectivetext;
	public GameObject finalbanner;

	public int EnemyCarsDestroyed;
	public int totalcarsAsOpponent;
	public GameObject OpponentCars;

	public Text warningtext;

	public Text levelfailedText;
	int currentLevel;
	public GameObject AdsPanel;

	/// <summary>
	/// Number of opponents needed to win each level, indexed by the level number minus one.
	/// </summary>
	public int[] numberOfEnenmies = new int[10];
	
	public GameObject RewindPanel;

	public bool isRewind;

	public GameObject car1,car2,car3,car4;
	// Use this for initialization
	void Awake(){
		currentLevel= PlayerPrefs.GetInt ("CurrentLevel", 1);
		Debug.Log ("Current Level "+PlayerPrefs.GetInt ("CurrentLevel", 1));
		// Values 1 to 4 each activate one car; any other value activates none.
		int bus = PlayerPrefs.GetInt ("SelectedBus");
		if(bus==1){
			car1.SetActive(true);
		}
		if(bus==2){
			car2.SetActive(true);
		}

		if(bus==3){
			car3.SetActive(true);
		}

		if(bus==4){
			car4.SetActive(true);
		}
	}
	void Start ()
	{
		Time.timeScale = 1f;
		isGameStarted 		= false;
		isGameComplete 		= false;
		HideGameButtons ();
		currentTime 		= LevelTime;
		if(GameObject.Find("Opponent")){
			totalcarsAsOpponent = GameObject.Find("Opponent").transform.childCount;
		}

	}

	public void CheckStatus(){
		print ("Enenmy Destroyed "+EnemyCarsDestroyed+ " Number Of enemies "+numberOfEnenmies[currentLevel - 1]);
		// Example: on level 3 with numberOfEnenmies[2] equal to 4, the fourth destroyed car
		// completes the level, and the flag stops later counts from completing it again.
		if(EnemyCarsDestroyed>=numberOfEnenmies[currentLevel - 1] && !isGameComplete){
			isGameComplete = true;
			print ("Game Complete");
			GameCompleteAdsCalling();
		}else{
			Debug.Log ("Other cars are left");
		}
	}

	public void ShowRewardedAd()
	{
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			
			// The game stays paused while the video plays; HandleShowResult then resumes it or
			// ends the level.
			Time.timeScale = 0;
			GoogleMobileAdsDemoScript.bannerView.Hide ();
			Advertisement.Show("rewardedVideo", options);
		}else{
			SkipButton();
		}
	}
	
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			Time.timeScale = 1;
			// Stops the level timer until OnStopRewindButton turns it back on.
			FindObjectOfType <TimeTrialScript>().iscurrenttime = false;
			AdsPanel.SetActive (false);
			RewindPanel.SetActive (true);
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			SkipButton ();
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			SkipButton ();
			break;
		}
	}

	public void OnStopRewindButton(){
		GoogleMobileAdsDemoScript.bannerView.Show ();
		if(RewindPanel.activeSelf)
			RewindPanel.SetActive (false);
		// Undoes the freeze that CollisionDetectionByPlayer's CrashPlane trigger put on the player
		// and the opponents.
		GameObject.FindWithTag("Player").GetComponent <Rigidbody> ().isKinematic = false;
		FindObjectOfType <StartingTime>().RigidbodyActiveOpponents (false);
		
		FindObjectOfType <TimeTrialScript>().iscurrenttime = true;

		// Reopens play, so falls and collisions count again.
		isGameComplete = false;
		CollisionDetectionByPlayer.isAdsPanelCalled = true;
	}
	
	public void SkipButton(){
		if(AdsPanel.activeSelf)
			AdsPanel.SetActive (false);
		Time.timeScale = 1;
		isGameComplete = true;
		GameFailAdsCalling ();
	}

	public void GameCompleteAdsCalling(){
		isGameComplete = true;
		GameObject.Find ("LevelCompleted").GetComponent <Image> ().enabled=true;
		// Invoke runs on scaled time. At about 1s AdsCalling hides the status image and shows an
		// interstitial, at 2s the wait overlay appears, and at 3s the dialog opens.
		Invoke ("AdsCalling",1f);
		Invoke ("PleaseWaitImage",2f);
		Invoke ("ShowGameComplete",3f);
	}
	
	public void GameFailAdsCalling(){
		isGameComplete = true;
		if(AdsPanel){
			AdsPanel.SetActive (false);
		}
		GameObject.Find ("LevelFailed").GetComponent <Image> ().enabled=true;
		FindObjectOfType <EVP.VehicleCameraController> ().enabled = false;
		Invoke ("AdsCalling",1f);
		Invoke ("PleaseWaitImage",2f);
		Invoke ("ShowGameOver",3f);
	}

	public void PleaseWaitImage(){
		waitImageStatus (true);
		Invoke ("AdsCalling",2f);
		Invoke ("ShowGameComplete",3f);

	}
	static void waitImageStatus(bool status){
		GameObject.Find ("PleaseWait").GetComponent <Image> ().enabled=status;
		// Child 0 of PleaseWait is switched together with its image, so both appear and disappear
		// at the same time.
		GameObject.Find ("PleaseWait").transform.GetChild (0).gameObject.SetActive (status);
	}


	void AdsCalling(){
		// Hides whichever status image the ending path turned on, before the interstitial shows.
		if(GameObject.Find ("LevelFailed").GetComponent <Image> ().enabled){
			GameObject.Find ("LevelFailed").GetComponent <Image> ().enabled=false;
		}
		if(GameObject.Find ("LevelCompleted").GetComponent <Image> ().enabled){
			GameObject.Find ("LevelCompleted").GetComponent <Image> ().enabled=false;
		}
		
		FindObjectOfType <GoogleMobileAdsDemoScript> ().ShowInterstitial ();
	}

	public void AdsPanelMethod(){
		if(!AdsPanel.activeSelf)
	      AdsPanel.SetActive (true);
	}

	void TextDisable(){
		warningtext.gameObject.SetActive (false);
	}

	public void HideGameButtons ()
	{
	
		if (this.RacingControls) {
			this.RacingControls.gameObject.SetActive (false);
		}

	}
	public void ShowGameButtons ()
	{
	
		if (this.RacingControls) {
			this.RacingControls.gameObject.SetActive (true);
		}

	}
	
	void Update ()
	{
		// Stores fixed time every frame as the Time setting.
		PlayerPrefs.SetFloat ("Time", Time.fixedTime);
	}
	
	public void ShowGameOver ()
	{
		waitImageStatus (false);
		isGameComplete = true;
		HideGameButtons ();
		GameFailDialog.SetActive (true);
		// A time scale of zero freezes physics and scaled timers behind the dialog; the dialog's
		// buttons set it back to 1.
		Time.timeScale = 0;
		if (GameObject.Find ("Racing Controls")) {
			GameObject.Find ("Racing Controls").SetActive (false);
		}

		GameObject.Find ("GPSound").GetComponent <AudioSource> ().Stop ();
		GameObject.Find ("LevelFailsound").GetComponent <AudioSource> ().Play ();
		
	}

	public void ShowGameComplete ()
	{
		waitImageStatus (false);
		Time.timeScale = 0;
		int totalLevels = PlayerPrefs.GetInt ("totalLevels", 1);
		int currentLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);
		int userCash= PlayerPrefs.GetInt ("UserCash");
		// The reward is 500 times the level number, such as 1500 added to UserCash for level 3.
		// The value is read fresh into a local that hides the field.
		userCash = userCash + (500*currentLevel);
		RewardText.text=(500*currentLevel)+"";
		PlayerPrefs.SetInt ("UserCash", userCash);
		// Levels unlock only when the newest unlocked level is beaten, not on replays; either way the
		// current level moves on to the next, which the complete dialog's Next loads.
		if (currentLevel == totalLevels) {
			totalLevels++;
			PlayerPrefs.SetInt ("totalLevels", totalLevels);
		}
		PlayerPrefs.SetInt ("CurrentLevel", currentLevel + 1);
		HideGameButtons ();
		GameCompleteDialog.SetActive (true);
		Time.timeScale = 0;
		if (GameObject.Find ("Racing Controls")) {
			GameObject.Find ("Racing Controls").SetActive (false);
		}
		
		GameObject.Find ("GPSound").GetComponent <AudioSource> ().Stop ();
		GameObject.Find ("LevelCompleteSound").GetComponent <AudioSource> ().Play ();
		
	}
	
	private string ToMinuteSeconds (float time)
	{
		// Gives whole minutes and seconds, with the seconds padded to two digits: 125 gives "2 :
		// 05" and 600 gives "10 : 00".
		int min = (int)(time / 60);
		int sec = (int)(time % 60);
		if (sec < 10) {
			return min + " : 0" + sec;
		} else {
			return min + " : " + sec;
		}
	}
	
	public void pausebuttonclicked(){
		// Pausing first keeps play frozen behind the ad and the pause dialog.
		Time.timeScale = 0;
		int adCallNo = PlayerPrefs.GetInt ("AdCallNo",0);
		// An even saved counter shows a Unity ad and an odd one the other network, so they
		// alternate across pauses.
		if(adCallNo%2==0){
			print ("Call to unity ad");
			if(Advertisement.IsReady()){
				Advertisement.Show();
			}
		}
		else{
			print ("Call to chartboost ad");
			Chartboost.showInterstitial (CBLocation.Default);
		}
		// The counter is saved in PlayerPrefs, so the alternation carries on across levels and
		// sessions.
		adCallNo++;
		PlayerPrefs.SetInt ("AdCallNo", adCallNo);
		pausedialouge.SetActive (true);
	}
}
