/*
 * Handles an opponent car's physical events. Falling onto the object named CrashPlane counts the
 * car as destroyed once. Ramming a Player-tagged body takes 0.05 off that player's health bar and
 * may detach the player's tagged parts. When the player's bar reaches zero, a failure is raised
 * two seconds later unless the level is already complete. Scoring and end-of-game decisions go
 * through the scene's GameplayScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollisionDetectionByEnemy : MonoBehaviour {
	public Image healthbar;
	bool collisiondetection;
	public float minimumthreshold;
	public bool isTriggerAlready;
	bool isOver;
	// Use this for initialization
	void Awake(){

		// A fifth of the starting fill, so a full bar of 1 gives 0.2. The player script reads this
		// opponent's copy to decide when the opponent's body parts come off.
		minimumthreshold = healthbar.fillAmount/5;
	}
	void Start () {
	
	}


	void OnTriggerEnter(Collider other){
		print (other.gameObject.name);
	
		// The flag, also set when the player rams this car to zero, counts it only once.
		if(other.gameObject.name=="CrashPlane" && !isTriggerAlready){
			isTriggerAlready = true;
			transform.FindChild("Particles").gameObject.SetActive(true);
			checkGameStatus ();

		}
	}

	void checkGameStatus(){
			
		FindObjectOfType <GameplayScript> ().EnemyCarsDestroyed++;
		FindObjectOfType <GameplayScript> ().CheckStatus ();
	}

	void OnCollisionEnter(Collision other){
		if(other.gameObject.tag=="Player" && !collisiondetection)	{
			// Stays set until OnCollisionExit with the player, so one continuous contact deducts
			// health only once.
			collisiondetection = true;
			other.transform.GetComponent <CollisionDetectionByPlayer>().healthbar.fillAmount = other.transform.GetComponent <CollisionDetectionByPlayer>().healthbar.fillAmount - 0.05f;
			if(other.collider.tag=="hitcollide"){
				other.collider.transform.GetComponent <Collider>().enabled = false;
				other.collider.transform.parent = null;
			}
			CheckHealthStatus(other.gameObject,other.transform.GetComponent <CollisionDetectionByPlayer>().healthbar.fillAmount);

			if(other.collider.tag=="hitcollidebody"){
				// Body parts come off only once the player's bar is at or below the player's own
				// threshold, such as 0.2 for a bar that started full.
				if(other.transform.GetComponent <CollisionDetectionByPlayer>().healthbar.fillAmount <= other.transform.GetComponent <CollisionDetectionByPlayer>().minimumthreshold){
					other.collider.transform.GetComponent <Collider>().enabled = false;
					other.collider.transform.parent = null;
				}
			}
		
		}
	
	}
	void CheckHealthStatus (GameObject player, float health) {
		if(health <=0) {
			// Ensures the delayed failure is scheduled only once, even if later contacts still
			// find the bar at zero.
			if(!isOver){
				isOver=true;
			
				Invoke ("checkPlayerGameStatus",2f);
			}
		}
	}

	void checkPlayerGameStatus(){
		isTriggerAlready= false;
		if(!GameplayScript.isGameComplete){

			FindObjectOfType <GameplayScript>().GameFailAdsCalling ();
		}
	}
	
	void OnCollisionExit(Collision other){
		
		if(other.gameObject.tag=="Player"){
			collisiondetection = false;
		}
	}

}
