using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives every RewindUnit of the level: while the rewind button is held it plays their snapshots back
/// from newest to oldest, and on release physics resumes from the snapshot reached.
/// </summary>
public class RewindManager : MonoBehaviour {
	public enum Accuracy { High, Medium, Low }

	public static GameObject RewindObj;
	public static float RewindSpeed = 1f;
	public static bool RewindStarted;
	public static bool Enabled = true;
	public static bool Freezed;

	public List<GameObject> RewUnits = new List<GameObject> ();
	public int RewindDuration;
	public int AccuracyFactor;
	public float TimeToDestroyObj;
	public Accuracy RecAccuracy;

	// Seconds between two snapshots for each Accuracy, as RewindUnit records them.
	static readonly float[] snapshotTimes = { 0.1f, 0.5f, 1f };
	int rewPoint;
	float playedTime;

	void Awake () {
		RewindObj = gameObject;
	}

	GameObject[] Units () {
		RewUnits.RemoveAll (unit => !unit);
		return RewUnits.ToArray ();
	}

	public void StartRewind () {
		RewindStarted = true;
		foreach (GameObject unit in Units ()) {
			unit.GetComponent<RewindUnit> ().StartRewindThis ();
		}
		rewPoint = RewindDuration * AccuracyFactor - 1;
		playedTime = 0;
	}

	void Update () {
		if (!RewindStarted) {
			return;
		}
		// One snapshot back for each recorded interval played; playback waits at the oldest.
		for (playedTime += Time.deltaTime * RewindSpeed; playedTime >= snapshotTimes[(int)RecAccuracy] && rewPoint > 0; playedTime -= snapshotTimes[(int)RecAccuracy]) {
			rewPoint--;
		}
		foreach (GameObject unit in Units ()) {
			RewindTimeData data = unit.GetComponent<RewindUnit> ().RewData[rewPoint];
			if (data.JustInstantiated) {
				// The object did not exist before this snapshot.
				RewUnits.Remove (unit);
				Destroy (unit);
			} else {
				unit.transform.position = data.ThisPos;
				unit.transform.rotation = data.ThisRot;
				unit.transform.localScale = data.ThisScale;
			}
		}
	}

	public void StopRewind () {
		RewindStarted = false;
		foreach (GameObject unit in Units ()) {
			unit.GetComponent<RewindUnit> ().RestoreAllParam (rewPoint, true);
		}
	}
}
