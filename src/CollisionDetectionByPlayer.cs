/*
 * Handles the player car's physical events. A fall onto CrashPlane during play either opens the
 * rewarded-ad panel or fails the level when no rewarded video is ready. The ad panel path freezes
 * the player and the opponents until GameplayScript.OnStopRewindButton releases them. Ramming an
 * Opponent-tagged body takes 0.15 off that opponent's bar, plays a random hit sound and may detach
 * the opponent's tagged parts. An opponent whose bar reaches zero is counted once and destroyed
 * three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CollisionDetectionByPlayer : MonoBehaviour {
	public Image healthbar;
	bool collisiondetection;
	public float minimumthreshold;
	public static	bool isAdsPanelCalled;

	public static bool isReversing;
	AudioSource hitSound;

	// Use this for initialization
	void Awake(){
	
		minimumthreshold = healthbar.fillAmount/5;
	}
	void Start () {
		isAdsPanelCalled = false;
	}

	void OnTriggerEnter(Collider other){
		// Ignored while a rewind is running or after the level is decided, so one fall cannot fail
		// the level or reopen the panel twice.
		if(other.gameObject.name=="CrashPlane" && !GameplayScript.isGameComplete && !FindObjectOfType<GameplayScript> ().isRewind){
			if(Advertisement.IsReady("rewardedVideo")){
				isAdsPanelCalled = true;
				FindObjectOfType <GameplayScript> ().AdsPanelMethod();
				FindObjectOfType <StartAdsTime> ().ResetAdsPanel ();
				// Kinematic keeps physics from moving the car while the panel is up.
				// OnStopRewindButton sets it back to false.
				transform.GetComponent <Rigidbody> ().isKinematic = true;
				FindObjectOfType <StartingTime>().RigidbodyActiveOpponents (true);
			}else {
				FindObjectOfType <GameplayScript> ().GameFailAdsCalling ();
			}
		}
	}

	void OnCollisionEnter(Collision other){
		if(other.gameObject.tag=="Opponent" && !collisiondetection)	{
			collisiondetection = true;
			// From a full bar the opponent drops to 0.85, then 0.70, and so on. There is one
			// deduction per contact, because collisiondetection stays set until OnCollisionExit.
			other.transform.GetComponent <CollisionDetectionByEnemy>().healthbar.fillAmount = other.transform.GetComponent <CollisionDetectionByEnemy>().healthbar.fillAmount - 0.15f;

			if(hitSound==null){
				// The source is added to the first opponent that is hit and then cached, so later
				// hits on any opponent play through that same source.
				hitSound=other.gameObject.AddComponent <AudioSource>();
				hitSound.PlayOneShot(FindObjectOfType <HitSoundManage> ().RandomHitSound());
			}else{
				hitSound.PlayOneShot(FindObjectOfType <HitSoundManage> ().RandomHitSound());
			}
			CheckHealthStatus(other.gameObject,other.transform.GetComponent <CollisionDetectionByEnemy>().healthbar.fillAmount);
			if(other.collider.tag=="hitcollide"){
				Debug.Log(other.gameObject.tag);
				other.collider.transform.GetComponent <Collider>().enabled = false;
				other.collider.transform.parent = null;
			}
			if(other.collider.tag=="hitcollidebody"){
				// Example: with the opponent's threshold at 0.2, body parts are detached only from
				// the sixth hit on, when the bar is near 0.1.
				if(other.transform.GetComponent <CollisionDetectionByEnemy>().healthbar.fillAmount <= other.transform.GetComponent <CollisionDetectionByEnemy>().minimumthreshold){
					other.collider.transform.GetComponent <Collider>().enabled = false;
					other.collider.transform.parent = null;
				}
			}
		}
		
	}
	
	
	void CheckHealthStatus (GameObject enemy, float health) {
		if(health <=0) {
			// The opponent's own flag counts each car once, whether it is rammed to zero or falls.
			if(!enemy.GetComponent <CollisionDetectionByEnemy>().isTriggerAlready){
				enemy.GetComponent <CollisionDetectionByEnemy>().isTriggerAlready=true;
			enemy.transform.FindChild("Particles").gameObject.SetActive(true);
				checkGameStatus ();

			Destroy(enemy,3f);
			}
		}
	}

	void checkGameStatus(){

		FindObjectOfType <GameplayScript> ().EnemyCarsDestroyed++;
		FindObjectOfType <GameplayScript> ().CheckStatus ();
	}


	void OnCollisionExit(Collision other){
		
		if(other.gameObject.tag=="Opponent"){
			collisiondetection = false;
		}
	}
}
