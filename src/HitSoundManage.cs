using UnityEngine;

public class HitSoundManage : MonoBehaviour {
	public AudioClip[] hitsounds;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public AudioClip RandomHitSound(){
		// The int overload excludes the upper bound, so any clip can be chosen; an empty array
		// throws.
		return hitsounds[Random.Range (0,hitsounds.Length)];
	}
}
