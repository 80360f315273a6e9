/*
 * Drives whole levels through text commands passed to Program.Run and checks the scene,
 * PlayerPrefs, Time.timeScale and printed ad messages afterwards. Play is the single entry point:
 * it captures console output, so ad checks read its returned text. Race and Complete chain Play
 * calls to reach a running race or an open complete dialog. The small lookup helpers query
 * components by object name. Tests depend on the order of commands, because every wait advances
 * the frames that all running scripts share.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep state in statics and the engine stand-in is one per process.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each job played through the example host's level and commands, from a fresh load; time passes by
/// frames.
/// </summary>
public class LevelTests {
	/// <summary>
	/// A static constructor runs once, before the first test touches the class, so the commands are
	/// registered only once per process.
	/// </summary>
	static LevelTests () {
		Program.Register ();
	}

	// Runs the host's commands and returns what they printed.
	static string Play (params string[] lines) {
		// Every call swaps in a fresh writer, so the returned text holds only what these lines
		// printed. Output stays redirected after the call returns.
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		foreach (string line in lines) {
			Program.Run (line);
		}
		return output.ToString ();
	}

	// Loads the level with car1 chosen and plays past the starting countdown.
	static void Race (int level = 1, int totalLevels = 1) {
		// The ad state is set to none so that a fall goes straight to the fail flow, and UserCash
		// is set to 0 so reward checks start from zero. By the first test's timings, the countdown
		// starts 1.5 s after the click and the player is released at 7.5 s, which is exactly where
		// this wait ends.
		Play ("ad none", "tilt 0", "pref SelectedBus 1", "pref CurrentLevel " + level, "pref totalLevels " + totalLevels, "pref UserCash 0", "load Level" + level, "click ok", "wait 7.5");
	}

	/// <summary>
	/// The repeated command is passed as one batch, so the returned text covers all the hits.
	/// </summary>
	static string Hit (string opponent, int times) => Play (Enumerable.Repeat ("hit " + opponent, times).ToArray ());
	static void Complete (int level, int totalLevels) {
		Race (level, totalLevels);
		// Three falls cover every opponent on any level. The extra 3.1 s passes the banner (1.1 s)
		// and the wait screen (2.1 s), so the complete dialog is open when this returns.
		Play ("fall opponent1", "fall opponent2", "fall opponent3", "wait 3.1");
	}

	static GameObject Find (string name) => GameObject.Find (name);
	/// <summary>
	/// Each lookup assumes the named object exists; a missing one throws before the assertion runs.
	/// </summary>
	static bool Shows (string image) => Find (image).GetComponent<Image> ().enabled;
	static float Health (string car) => Find (car).transform.FindChild ("HealthBar").GetComponent<Image> ().fillAmount;
	static bool Frozen (string car) => Find (car).GetComponent<Rigidbody> ().isKinematic;
	static bool Playing (string sound) => Find (sound).GetComponent<AudioSource> ().isPlaying;
	/// <summary>
	/// Found anew on each use, because a load replaces the scene's objects.
	/// </summary>
	static GameplayScript Gameplay => UnityEngine.Object.FindObjectOfType<GameplayScript> ();

	[Fact]
	public void LevelStartEnablesTheChosenCarAndCountsDownToGo () {
		Play ("pref SelectedBus 3", "pref CurrentLevel 1", "load Level1");
		Assert.Equal (new[] { "car3" }, GameObject.FindGameObjectsWithTag ("Player").Select (car => car.name));
		Assert.Equal (3, Gameplay.totalcarsAsOpponent);
		Assert.Null (Find ("Racing Controls"));
		Assert.NotNull (Find ("ObjectiveDialog"));
		// The countdown reads 5 at 1.5 s, 1 at 5.5 s and GO at 6.5 s. Opponents unfreeze at GO,
		// the player one second later.
		Play ("click ok", "wait 1.5");
		Assert.Null (Find ("ObjectiveDialog"));
		Assert.Equal ("5", Level.Countdown.text);
		Play ("wait 4");
		Assert.Equal ("1", Level.Countdown.text);
		Assert.True (Frozen ("opponent1"));
		Play ("wait 1");
		Assert.Equal ("GO", Level.Countdown.text);
		Assert.False (Frozen ("opponent1"));
		Assert.True (Frozen ("car3"));
		Assert.Null (Find ("Racing Controls"));
		Play ("wait 1");
		Assert.NotNull (Find ("Racing Controls"));
		Assert.False (Frozen ("car3"));
	}

	[Fact]
	public void RammingAnOpponentDrainsItsBarDropsItsPartsAndDestroysIt () {
		// Level 5 drains 0.15 per ram, so the bar reads 0.85 after one hit and the first hit
		// already removes the bumper.
		Race (level: 5);
		Hit ("opponent1", 1);
		Assert.Equal (0.85f, Health ("opponent1"), 3);
		AudioSource sound = Find ("opponent1").GetComponent<AudioSource> ();
		Assert.True (sound.isPlaying);
		Assert.Contains (sound.clip, Find ("GameManager").GetComponent<HitSoundManage> ().hitsounds);
		Assert.Null (Find ("opponent1").transform.FindChild ("Bumper"));
		// The body part stays on until the bar is at a fifth: 0.25 after five hits, 0.10 after six.
		Hit ("opponent1", 4);
		Assert.NotNull (Find ("opponent1").transform.FindChild ("Body"));
		// The sixth hit leaves 0.10, below a fifth, so the body goes while the car still counts as
		// alive.
		Hit ("opponent1", 1);
		Assert.Null (Find ("opponent1").transform.FindChild ("Body"));
		Assert.Equal (0, Gameplay.EnemyCarsDestroyed);
		// The seventh hit empties the bar, which counts the kill and turns on the particles.
		Hit ("opponent1", 1);
		Assert.True (Find ("opponent1").transform.FindChild ("Particles").gameObject.activeSelf);
		Assert.Equal (1, Gameplay.EnemyCarsDestroyed);
		// A second car destroyed at once counts too; the dead car hit again before its removal does not.
		Hit ("opponent2", 7);
		Assert.Equal (2, Gameplay.EnemyCarsDestroyed);
		// After 2.5 s opponent1 still exists, so this hit reaches a dead car and must not raise
		// the count.
		Play ("wait 2.5");
		Hit ("opponent1", 1);
		Assert.Equal (2, Gameplay.EnemyCarsDestroyed);
		// Removal lands between 2.9 s and 3.1 s after the kill.
		Play ("wait 0.4");
		Assert.NotNull (Find ("opponent1"));
		Play ("wait 0.2");
		Assert.Null (Find ("opponent1"));
	}

	[Fact]
	public void AnOpponentFallingOntoTheCrashPlaneIsCountedOnce () {
		Race (level: 2);
		// The second fall of the same car tests the duplicate guard.
		Play ("fall opponent1", "fall opponent1");
		Assert.Equal (1, Gameplay.EnemyCarsDestroyed);
		Assert.True (Find ("opponent1").transform.FindChild ("Particles").gameObject.activeSelf);
		// A car already rammed to zero is not counted again when it falls.
		Hit ("opponent2", 7);
		Play ("fall opponent2");
		Assert.Equal (2, Gameplay.EnemyCarsDestroyed);
	}

	[Fact]
	public void OpponentsEmptyingThePlayersBarFailTheLevelTwoSecondsLater () {
		Race (level: 2);
		// On level 2 each ram takes 0.05 from the player's bar: nineteen leave 0.05, and the
		// twentieth empties it.
		Hit ("opponent1", 19);
		Assert.Equal (0.05f, Health ("car1"), 3);
		Hit ("opponent1", 1);
		// The fail banner waits about two seconds after the bar empties, landing between 1.9 s and
		// 2.1 s.
		Play ("wait 1.9");
		Assert.False (Shows ("LevelFailed"));
		Play ("wait 0.2");
		Assert.True (Shows ("LevelFailed"));
	}

	[Fact]
	public void ThePlayersBarEmptiedAfterTheLevelIsWonDoesNotFailIt () {
		Race (level: 1);
		// The seventh hit wins level 1; the later hits empty the player's bar after the win, and
		// no fail follows.
		Hit ("opponent1", 20);
		Play ("wait 2.1");
		Assert.False (Shows ("LevelFailed"));
		Play ("wait 1");
		Assert.NotNull (Find ("GameCompleteDialog"));
	}

	[Fact]
	public void DestroyingTheTargetCompletesTheLevelPaysAndUnlocksTheNext () {
		Race (level: 1);
		Hit ("opponent1", 7);
		Assert.True (Shows ("LevelCompleted"));
		// The banner stays for about one second, and the interstitial is printed as it closes.
		Assert.Contains ("Interstitial ad shows", Play ("wait 1.1"));
		Assert.False (Shows ("LevelCompleted"));
		Play ("wait 1");
		Assert.True (Shows ("PleaseWait"));
		Play ("wait 1");
		Assert.False (Shows ("PleaseWait"));
		Assert.NotNull (Find ("GameCompleteDialog"));
		// Level 1 pays 500 on a zero balance and raises both totalLevels and CurrentLevel from 1
		// to 2.
		Assert.Equal ("500", Level.Reward.text);
		Assert.Equal (500, PlayerPrefs.GetInt ("UserCash"));
		Assert.Equal (2, PlayerPrefs.GetInt ("totalLevels"));
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.True (Playing ("LevelCompleteSound"));
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void ReplayingAnOlderLevelPaysButUnlocksNothing () {
		// Level 2 pays 1000. With totalLevels already 5, completing level 2 leaves it unchanged.
		Complete (2, 5);
		Assert.Equal ("1000", Level.Reward.text);
		Assert.Equal (1000, PlayerPrefs.GetInt ("UserCash"));
		Assert.Equal (5, PlayerPrefs.GetInt ("totalLevels"));
		Play ("click next");
		Assert.Equal ("Level3", Application.loadedLevelName);
	}

	[Fact]
	public void FallingWithNoVideoReadyRunsTheFailFlowAtOnce () {
		// Race leaves the ad state at none, so no offer comes up.
		Race ();
		Play ("fall car1");
		Assert.True (Shows ("LevelFailed"));
		Assert.False (Camera.main.GetComponent<EVP.VehicleCameraController> ().enabled);
		// As on a win, the interstitial comes about one second after the banner, and the dialog
		// follows within two more seconds.
		Assert.Contains ("Interstitial ad shows", Play ("wait 1.1"));
		Play ("wait 2");
		Assert.NotNull (Find ("GameFailDialog"));
		Assert.False (Playing ("GPSound"));
		Assert.True (Playing ("LevelFailsound"));
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void TheRaceClockCountsDownAndFailsTheLevelAtZero () {
		Race ();
		// 0.3 s after release the clock reads 1 : 59. It reaches 0 : 00 after 119 more seconds,
		// and the fail shows within half a second of that.
		Play ("wait 0.3");
		Assert.Equal ("1 : 59", Level.Clock.text);
		Play ("wait 119");
		Assert.Equal ("0 : 00", Level.Clock.text);
		Assert.False (Shows ("LevelFailed"));
		Play ("wait 0.5");
		Assert.True (Shows ("LevelFailed"));
	}

	[Fact]
	public void FallingWithAVideoReadyOffersItWithTheCarsFrozenUntilItsCountdownRunsOut () {
		Race ();
		// With a video ready, a fall opens the offer instead of the fail banner, and every car is
		// frozen.
		Play ("ad ready", "fall car1");
		Assert.NotNull (Find ("AdsPanel"));
		Assert.True (Frozen ("car1"));
		Assert.True (Frozen ("opponent2"));
		// The offer's countdown reads 4 at 1.5 s and fails the level between 5.5 s and 6.5 s after
		// the fall.
		Play ("wait 1.5");
		Assert.Equal ("4", Find ("AdsCountdown").GetComponent<Text> ().text);
		Play ("wait 4");
		Assert.False (Shows ("LevelFailed"));
		Play ("wait 1");
		Assert.True (Shows ("LevelFailed"));
		Assert.Null (Find ("AdsPanel"));
	}

	[Fact]
	public void AFinishedVideoStopsTheClockAndOpensTheRewindPanel () {
		Race ();
		// Clicking watch hides the banner and sets timeScale to 0 until the video ends.
		Play ("ad ready", "fall car1", "click watch");
		Assert.False (GoogleMobileAdsDemoScript.bannerView.shown);
		Assert.Equal (0f, Time.timeScale);
		// A finished video restores timeScale to 1, stops the race clock and swaps the offer for
		// the rewind panel.
		Play ("ad finished");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (UnityEngine.Object.FindObjectOfType<TimeTrialScript> ().iscurrenttime);
		Assert.Null (Find ("AdsPanel"));
		Assert.NotNull (Find ("RewindPanel"));
		// The closed offer's countdown no longer fails the level.
		Play ("wait 6");
		Assert.False (Shows ("LevelFailed"));
	}

	[Fact]
	public void ASkippedOrFailedVideoFailsTheLevel () {
		// Each pass reloads with Race, so the two endings run from the same fresh start.
		foreach (string end in new[] { "skipped", "failed" }) {
			Race ();
			Play ("ad ready", "fall car1", "click watch", "ad " + end);
			Assert.True (Shows ("LevelFailed"));
			Assert.Null (Find ("RewindPanel"));
		}
	}

	[Fact]
	public void RewindPlaysTheCarsBackAndContinueGoesOn () {
		Race ();
		// One second of throttle brings the car to about z = 10, by the driving test. The video is
		// then finished and rewind is held.
		Play ("press race", "wait 1", "release race", "ad ready", "fall car1", "click watch", "ad finished", "press rewind", "wait 0.3");
		Vector3 reached = Find ("car1").transform.position;
		Assert.Equal (0f, reached.y);
		// After 0.3 s of rewind the car is back between 1 and 9, and further rewind moves it lower
		// still.
		Assert.InRange (reached.z, 1f, 9f);
		Play ("wait 0.3");
		Assert.True (Find ("car1").transform.position.z < reached.z);
		Play ("release rewind");
		// Releasing leaves the car with its forward speed of 10 on z.
		Assert.Equal (10f, Find ("car1").GetComponent<Rigidbody> ().velocity.z);
		Play ("click continue");
		Assert.True (GoogleMobileAdsDemoScript.bannerView.shown);
		Assert.Null (Find ("RewindPanel"));
		Assert.False (Frozen ("car1"));
		Assert.False (Frozen ("opponent1"));
		string clock = Level.Clock.text;
		Play ("wait 1.1");
		Assert.NotEqual (clock, Level.Clock.text);
	}

	[Fact]
	public void PauseStopsTimeAlternatesTheAdsAndRestartsOrGoesHome () {
		Race ();
		// AdCallNo 0 makes the next pause show the Unity video. The following pause instead gives
		// the Chartboost interstitial about a second after resume, with no video.
		Play ("pref AdCallNo 0", "ad ready");
		Assert.Contains ("Unity video ad shows", Play ("click pause"));
		Assert.NotNull (Find ("PauseDialog"));
		Assert.Equal (0f, Time.timeScale);
		Play ("click resume");
		Assert.Null (Find ("PauseDialog"));
		Assert.Equal (1f, Time.timeScale);
		string log = Play ("click pause", "click resume", "wait 1.1");
		Assert.Contains ("Chartboost interstitial shows", log);
		Assert.DoesNotContain ("Unity video ad", log);
		// Restart reloads the same level back at its objective dialog, and home loads MainMenu.
		Play ("wait 1", "click pause", "click restart");
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.NotNull (Find ("ObjectiveDialog"));
		Play ("click pause", "click home");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheCompleteDialogsNextLoadsTheNextLevelAndMainMenuAfterTheLast () {
		Complete (1, 1);
		Play ("click next");
		Assert.Equal ("Level2", Application.loadedLevelName);
		// Level 10 of 10 is the last one, so next goes to MainMenu rather than a further level.
		Complete (10, 10);
		Play ("click next");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Complete (1, 1);
		Play ("click home");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheFailDialogRestartsTheLevelOrShowsAReadyVideoAndGoesHome () {
		Race (level: 3);
		// Waiting 3.1 s after the fall lets the fail dialog appear before its buttons are clicked.
		Play ("fall car1", "wait 3.1", "click restart");
		Assert.Equal ("Level3", Application.loadedLevelName);
		Assert.NotNull (Find ("ObjectiveDialog"));
		Race ();
		// The video is made ready after the dialog opens, and home shows it before loading
		// MainMenu.
		Play ("fall car1", "wait 3.1", "ad ready");
		Assert.Contains ("Unity video ad shows", Play ("click home"));
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void DrivingButtonsAndTiltMoveTheCarAndResetRightsIt () {
		Race ();
		// One second forward and one second of left leave the car near z = 10 and x = -10.
		Play ("press race", "wait 1", "release race", "press left", "wait 1", "release left");
		Transform car = Find ("car1").transform;
		Assert.InRange (car.position.z, 9f, 11f);
		Assert.InRange (car.position.x, -11f, -9f);
		// Tilt 0.5 held for two seconds steers the car back to near x = 0.
		Play ("click tilt", "tilt 0.5", "wait 2", "tilt 0");
		Assert.InRange (car.position.x, -1f, 1f);
		// A quaternion with only x = 1 is a half turn about x, which leaves the car upside down.
		car.rotation = new Quaternion { x = 1f };
		Play ("press reverse", "wait 1", "click reset");
		// Reset clears the velocity even with reverse held, and restores the identity rotation (w
		// = 1) near z = 0.
		Assert.Equal (0f, car.GetComponent<Rigidbody> ().velocity.z);
		Assert.Equal (1f, car.rotation.w);
		Assert.InRange (car.position.z, -1f, 1f);
		Play ("release reverse");
	}
}
