/*
 * Main registers a scene builder for each level name and then reads console lines until input
 * ends. It hands each line to Run, and a command that throws prints its message without stopping
 * the loop. Run dispatches on the first word. Most commands call the scripts' button handlers or
 * set stub state such as PlayerPrefs, Input.acceleration or the ad state, and wait advances the
 * host one frame at a time. Hit and Fall fake physics contacts through SendMessage, and Show
 * prints state from Level's texts and the active objects.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for one level: registers the level's scene for Level1 to Level10, runs the frames
/// and turns typed commands into the player's touches and the cars' contacts.
/// </summary>
public static class Program {
	/// <summary>
	/// wait 1 runs Math.Round(1 / 0.02) = 50 frames. Each frame's deltaTime is 0.02 ×
	/// Time.timeScale, so with a time scale of 0, frames pass but scripts see no time.
	/// </summary>
	const float FrameTime = 0.02f;
	const string Help = "commands: pref NAME VALUE | load SCENE | wait SECONDS | show\n"
		+ "  click ok|pause|resume|restart|home|next|watch|skip|continue|tilt|reset\n"
		+ "  press|release race|reverse|left|right|rewind\n"
		+ "  hit OPPONENT | fall CAR | ad ready|none|finished|skipped|failed | tilt X";
	/// <summary>
	/// Each name counts as showing when an active object has it and that object either has no Image
	/// or has an enabled one.
	/// </summary>
	static readonly string[] Shown = { "Racing Controls", "ObjectiveDialog", "PauseDialog", "GameCompleteDialog", "GameFailDialog", "AdsPanel", "RewindPanel", "LevelCompleted", "LevelFailed", "PleaseWait" };

	public static void Main () {
		Register ();
		Console.WriteLine (Help);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				Run (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	public static void Register () {
		for (int level = 1; level <= 10; level++) {
			// All ten names share one builder, so the levels differ only in
			// Application.loadedLevel and loadedLevelName.
			Host.Register ("Level" + level, Level.Build);
		}
	}

	static T Find<T> () where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T> ();

	public static void Run (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Missing words become "". A pref command with fewer than three words throws when it reads
		// words[2], and Main prints that error.
		string command = words.Length > 0 ? words[0] : "", name = words.Length > 1 ? words[1] : "";
		switch (command) {
		case "pref": PlayerPrefs.SetInt (name, int.Parse (words[2])); break;
		case "load": Application.LoadLevel (name); break;
		case "wait":
			for (int frame = (int)Math.Round (float.Parse (name) / FrameTime); frame > 0; frame--) {
				Host.Frame (FrameTime);
			}
			break;
		case "click": Click (name); break;
		case "press": case "release": Press (name, command == "press"); break;
		// GameObject.Find sees only active objects. An unknown or inactive name passes null, and
		// Part then throws.
		case "hit": Hit (GameObject.Find (name)); break;
		case "fall": Fall (GameObject.Find (name)); break;
		case "ad": Ad (name); break;
		// Sets only x, which is the value that tilt steering reads.
		case "tilt": Input.acceleration = new Vector3 (float.Parse (name), 0f, 0f); break;
		case "show": Show (); break;
		default: Console.WriteLine (Help); break;
		}
	}

	static void Click (string button) {
		// The implicit bool conversion is true only while the pause dialog is active. It decides
		// which script's restart and home handlers get the click.
		bool paused = GameObject.Find ("PauseDialog");
		switch (button) {
		case "ok": Find<ObjectiveDialogScript> ().OkButtonClicked (); break;
		case "pause":
			Find<PauseMenuScript> ().PauseButtonClicked ();
			Find<GameplayScript> ().pausebuttonclicked ();
			break;
		case "resume": Find<PauseMenuScript> ().ResumeButtonClicked (); break;
		case "restart":
			if (paused) {
				Find<PauseMenuScript> ().RestartButtonClicked ();
			} else {
				Find<GameFailScript> ().RestartButtonClicked ();
			}
			break;
		case "home":
			if (paused) {
				Find<PauseMenuScript> ().HomeButtonClicked ();
			} else if (Find<GameFailScript> ()) {
				Find<GameFailScript> ().HomeButtonClicked ();
			} else {
				Find<GameCompleteScript> ().HomeButtonClicked ();
			}
			break;
		case "next": Find<GameCompleteScript> ().NextButtonClicked (); break;
		case "watch": Find<GameplayScript> ().ShowRewardedAd (); break;
		case "skip": Find<GameplayScript> ().SkipButton (); break;
		case "continue": Find<GameplayScript> ().OnStopRewindButton (); break;
		case "tilt": Find<RandomationVehicleInputController> ().setTilt (); break;
		case "reset": Find<RandomationVehicleInputController> ().resetVehicle (); break;
		default: Console.WriteLine (Help); break;
		}
	}

	// The driving buttons' pointer down and up, and holding the rewind button.
	static void Press (string button, bool down) {
		RandomationVehicleInputController input = Find<RandomationVehicleInputController> ();
		switch (button) {
		case "race": input.SetRaceInput (down); break;
		case "reverse": input.SetReverseInput (down); break;
		case "left": input.SetLeftInput (down); break;
		case "right": input.SetRightInput (down); break;
		case "rewind":
			if (down) {
				Find<RewindManager> ().StartRewind ();
			} else {
				Find<RewindManager> ().StopRewind ();
			}
			break;
		default: Console.WriteLine (Help); break;
		}
	}

	// The part of the car that is still attached, or the car's own collider once none is.
	static Collider Part (GameObject car) {
		for (int i = 0; i < car.transform.childCount; i++) {
			Collider part = car.transform.GetChild (i).GetComponent<Collider> ();
			// A destroyed child is unparented when it is removed, so it drops out of this loop.
			if (part) {
				return part;
			}
		}
		return car.GetComponent<Collider> ();
	}

	static void Hit (GameObject opponent) {
		// The first active Player; inactive player cars are skipped.
		GameObject player = GameObject.FindWithTag ("Player");
		// Collision walks up from the part to the nearest Rigidbody, so each side sees the other
		// car as gameObject and the struck part as collider.
		Collision byOpponent = new Collision (Part (opponent)), byPlayer = new Collision (Part (player));
		// Both enters come before both exits, all within one command, with no frame between them.
		player.SendMessage ("OnCollisionEnter", byOpponent);
		opponent.SendMessage ("OnCollisionEnter", byPlayer);
		player.SendMessage ("OnCollisionExit", byOpponent);
		opponent.SendMessage ("OnCollisionExit", byPlayer);
	}

	static void Fall (GameObject car) {
		GameObject plane = GameObject.Find ("CrashPlane");
		// Keeps x and z and drops the car to the plane's height of −10.
		car.transform.position = new Vector3 (car.transform.position.x, plane.transform.position.y, car.transform.position.z);
		car.SendMessage ("OnTriggerEnter", plane.GetComponent<Collider> ());
	}

	static void Ad (string state) {
		// Only these two words set readiness. Every other word ends the video that is playing.
		if (state == "ready" || state == "none") {
			Advertisement.ready = state == "ready";
		} else if (Advertisement.playing == null) {
			Console.WriteLine ("No video ad plays");
		} else {
			ShowOptions video = Advertisement.playing;
			// Cleared before the callback, so a callback that starts another video keeps its own
			// options in playing.
			Advertisement.playing = null;
			// Parsed ignoring case: finished gives Finished. An unknown word throws, and Main
			// prints the error.
			video.resultCallback ((ShowResult)Enum.Parse (typeof (ShowResult), state, true));
		}
	}

	static void Show () {
		Console.WriteLine ("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale);
		Console.WriteLine ("prefs: " + string.Join (", ", new[] { "SelectedBus", "CurrentLevel", "totalLevels", "UserCash" }.Select (key => key + " " + PlayerPrefs.GetInt (key))));
		// −1 before any load or after an unknown scene. The scene is then empty, so nothing
		// further is printed.
		if (Application.loadedLevel < 0) {
			return;
		}
		Console.WriteLine ("clock " + Level.Clock.text + ", countdown " + (Level.Countdown.gameObject.activeSelf ? Level.Countdown.text : "-") + ", reward " + Level.Reward.text);
		Console.WriteLine ("showing: " + string.Join (", ", Shown.Where (name => GameObject.Find (name) && GameObject.Find (name).GetComponent<Image> ()?.enabled != false)));
		foreach (GameObject car in GameObject.FindGameObjectsWithTag ("Player").Concat (GameObject.FindGameObjectsWithTag ("Opponent"))) {
			AudioSource sound = car.GetComponent<AudioSource> ();
			// Only cars that have an AudioSource print a sound. Build adds none to them.
			Console.WriteLine (car.name + ": health " + car.transform.FindChild ("HealthBar").GetComponent<Image> ().fillAmount.ToString ("0.00") + " at " + car.transform.position + (sound ? ", sound " + sound.clip.name : ""));
		}
		// bannerView is set in GoogleMobileAdsDemoScript.Start.
		Console.WriteLine ("destroyed " + Find<GameplayScript> ().EnemyCarsDestroyed + ", banner " + (GoogleMobileAdsDemoScript.bannerView.shown ? "shown" : "hidden"));
		Console.WriteLine ("sounds playing: " + string.Join (", ", new[] { "GPSound", "LevelFailsound", "LevelCompleteSound", "buttonclick" }.Where (name => GameObject.Find (name).GetComponent<AudioSource> ().isPlaying)));
	}
}
