/*
 * Build creates the whole level in one pass: a manager object with the gameplay, dialog, pause,
 * sound, ad and rewind scripts, the camera with the countdown, the racing controls with the clock,
 * then the dialogs and panels that it wires into GameplayScript's fields, four player cars and
 * three opponents. Every object goes through Make, and Car gives each car the same child parts,
 * colliders and scripts. The static texts let the host print the clock, countdown and reward
 * without searching, since inactive objects are hidden from searches.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's scene, laid out in code with the names, tags and components the scripts look up, as
/// Unity would load it from the scene file (which is not in this project).
/// </summary>
public static class Level {
	/// <summary>
	/// Reassigned by every Build, so they point at the newest scene's texts, and they stay null
	/// until the first Build.
	/// </summary>
	public static Text Clock, Countdown, Reward;

	/// <summary>
	/// The active flag is set after parenting. An object that is inactive, or sits under an
	/// inactive parent, is skipped by searches and frame updates.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, string tag = "Untagged", bool active = true) {
		GameObject go = new GameObject (name) { tag = tag };
		go.transform.parent = parent;
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Starts disabled. The host's show command lists such an object only while its Image is
	/// enabled.
	/// </summary>
	static Image HiddenImage (string name) {
		Image image = Make (name).AddComponent<Image> ();
		image.enabled = false;
		return image;
	}

	static GameObject Car (string name, bool player, Transform parent = null) {
		// Player cars start inactive and opponents active, so searches by the Player tag find no
		// car until one is activated. Player and Opponent are the tags that the host's hit and
		// show commands search by.
		GameObject car = Make (name, parent, player ? "Player" : "Opponent", !player);
		// Kinematic, so neither the host's physics step nor BasicInput moves the car until this
		// flag is cleared.
		car.AddComponent<Rigidbody> ().isKinematic = true;
		car.AddComponent<Collider> ();
		Make ("Particles", car.transform, active: false);
		// Children keep this order, and the host's Part takes the first child that has a Collider.
		// A hit therefore lands on the Bumper while it exists, then on the Body, and then on the
		// car's own collider.
		Make ("Bumper", car.transform, "hitcollide").AddComponent<Collider> ();
		Make ("Body", car.transform, "hitcollidebody").AddComponent<Collider> ();
		// The show command looks this child up by the name HealthBar and prints its fillAmount.
		Image health = Make ("HealthBar", car.transform).AddComponent<Image> ();
		if (player) {
			car.AddComponent<CollisionDetectionByPlayer> ().healthbar = health;
			car.AddComponent<BasicInput> ();
		} else {
			car.AddComponent<CollisionDetectionByEnemy> ().healthbar = health;
		}
		car.AddComponent<RewindUnit> ();
		return car;
	}

	/// <summary>
	/// Registered for every level. It runs while Host.loading is set, so Awake waits until the
	/// whole scene exists.
	/// </summary>
	public static void Build () {
		GameObject manager = Make ("GameManager");
		GameplayScript gameplay = manager.AddComponent<GameplayScript> ();
		ObjectiveDialogScript objective = manager.AddComponent<ObjectiveDialogScript> ();
		PauseMenuScript pause = manager.AddComponent<PauseMenuScript> ();
		// The clips carry names so that show can print which one a car's sound holds.
		manager.AddComponent<HitSoundManage> ().hitsounds = new[] { new AudioClip { name = "hit1" }, new AudioClip { name = "hit2" }, new AudioClip { name = "hit3" } };
		manager.AddComponent<GoogleMobileAdsDemoScript> ();
		RewindManager rewind = manager.AddComponent<RewindManager> ();
		// 10 × 5 gives 50 snapshot slots, and StartRewind begins playback at index 49.
		rewind.RewindDuration = 10;
		rewind.AccuracyFactor = 5;
		rewind.TimeToDestroyObj = 1f;

		GameObject camera = Make ("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera> ();
		StartingTime startingTime = camera.AddComponent<StartingTime> ();
		// While it is disabled, its Start and Update are not called.
		startingTime.enabled = false;
		Countdown = startingTime.text = Make ("Countdown", active: false).AddComponent<Text> ();
		camera.AddComponent<EVP.VehicleCameraController> ();

		gameplay.RacingControls = Make ("Racing Controls");
		gameplay.RacingControls.AddComponent<RandomationVehicleInputController> ();
		GameObject clock = Make ("Clock", gameplay.RacingControls.transform);
		Clock = clock.AddComponent<Text> ();
		clock.AddComponent<TimeTrialScript> ().leveltime = 120f;

		objective.ObjectiveDialog = Make ("ObjectiveDialog");
		// One object serves both scripts. Because it starts inactive, the host's Find sees it only
		// while the pause dialog is open.
		pause.PauseDialog = gameplay.pausedialouge = Make ("PauseDialog", active: false);
		gameplay.GameCompleteDialog = Make ("GameCompleteDialog", active: false);
		gameplay.GameCompleteDialog.AddComponent<GameCompleteScript> ();
		Reward = gameplay.RewardText = Make ("RewardText", gameplay.GameCompleteDialog.transform).AddComponent<Text> ();
		gameplay.GameFailDialog = Make ("GameFailDialog", active: false);
		gameplay.GameFailDialog.AddComponent<GameFailScript> ();
		gameplay.AdsPanel = Make ("AdsPanel", active: false);
		StartAdsTime offer = gameplay.AdsPanel.AddComponent<StartAdsTime> ();
		offer.countdownnumbers = Make ("AdsCountdown", gameplay.AdsPanel.transform).AddComponent<Text> ();
		offer.showwaningImage = Make ("AdsTimer", gameplay.AdsPanel.transform).AddComponent<Image> ();
		gameplay.RewindPanel = Make ("RewindPanel", active: false);

		HiddenImage ("LevelFailed");
		HiddenImage ("LevelCompleted");
		// An inactive child under the disabled PleaseWait image.
		Make ("Please wait", HiddenImage ("PleaseWait").transform, active: false);
		// The only sound that plays from the start.
		Make ("GPSound").AddComponent<AudioSource> ().Play ();
		foreach (string sound in new[] { "LevelFailsound", "LevelCompleteSound", "buttonclick" }) {
			Make (sound).AddComponent<AudioSource> ();
		}

		gameplay.car1 = Car ("car1", true);
		gameplay.car2 = Car ("car2", true);
		gameplay.car3 = Car ("car3", true);
		gameplay.car4 = Car ("car4", true);
		gameplay.OpponentCars = Make ("Opponent");
		for (int i = 1; i <= 3; i++) {
			// With i = 1, 2 and 3, the opponents stand at x −10, 0 and 10, all at z 20.
			Car ("opponent" + i, false, gameplay.OpponentCars.transform).transform.position = new Vector3 (10f * i - 20f, 0f, 20f);
		}
		gameplay.numberOfEnenmies = new[] { 1, 2, 2, 2, 3, 3, 3, 3, 3, 3 };
		// At y −10. The host's fall command moves a car to this height and sends it this collider.
		Make ("CrashPlane").AddComponent<Collider> ().transform.position = new Vector3 (0f, -10f, 0f);
	}
}
