using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
[AddComponentMenu("Rewind Manager/Rewind Unit")]
public class RewindUnit : MonoBehaviour {
    /// <summary>
    /// Ring of snapshots, oldest at index 0 and newest at the last index; length is
    /// RewindDuration*AccuracyFactor, so 10 and 5 give 50 slots.
    /// </summary>
    public RewindTimeData[] RewData;            //array of RewindTimeData class to store all information
    private GameObject _rewManager;             //cache of RewindManager GameObject
    private float _accuracy;                    //accuracy of record
    private List<string> _thisAnimNames;        //cache with animation names
    private float[] _thisAnimSpeed;             //cache with animation speed (for revert)
    private float _thisAudioPitch;              //cache with audio pitch (for revert)
 
    //Register this unit and start recording
    void Start () {
        _rewManager = RewindManager.RewindObj;
        _rewManager.GetComponent<RewindManager>().RewUnits.Add(gameObject); //Add this GameObject with RewindUnit component in list of all Rew.Units
        // InitObj reads the manager cached just above, so it must run after that assignment.
        InitObj();
        StartCoroutine(Record());
    }
 
    //Init Object
    public void InitObj() {
        _thisAnimNames = new List<string>();
        // Zero or negative gives an empty or invalid array, and every later access to
        // RewData.Length-1 then fails.
        int count = _rewManager.GetComponent<RewindManager>().RewindDuration*_rewManager.GetComponent<RewindManager>().AccuracyFactor;
        RewData = new RewindTimeData[count];
        //Init with free data
        for (int i = 0; i < RewData.Length; i++) {
            RewData[i] = new RewindTimeData();
            RewData[i].ThisAnimPoint = string.Empty;
        }
        //If Object have dead time 0sec then is same as JustInstance always.
        if (_rewManager.GetComponent<RewindManager>().TimeToDestroyObj <= 0) {
            // Marking the newest slot makes the unit count as just spawned, so rewinding past it
            // can remove the object.
            RewData[RewData.Length - 1].JustInstantiated = true;
        }
        //Accuracy check
        switch (_rewManager.GetComponent<RewindManager>().RecAccuracy) {
            case RewindManager.Accuracy.High: _accuracy = 0.1f; break;
            case RewindManager.Accuracy.Medium: _accuracy = 0.5f; break;
            case RewindManager.Accuracy.Low: _accuracy = 1f; break;
        }
        //Get All animations and speed
        if (gameObject.GetComponent<Animation>() != null) {
            foreach (AnimationState anim in GetComponent<Animation>()) {
                _thisAnimNames.Add(anim.name);
            }
            // Original speeds are kept so a rewind can negate them and the restore can put them
            // back.
            _thisAnimSpeed = new float[_thisAnimNames.Count];
            for (int i = 0; i < _thisAnimSpeed.Length; i++) {
                _thisAnimSpeed[i] = gameObject.GetComponent<Animation>()[_thisAnimNames[i]].speed;
            }
        }
        //Get Audio pitch
        if (gameObject.GetComponent<AudioSource>() != null) {
            _thisAudioPitch = GetComponent<AudioSource>().pitch;
        }
        // Fills every slot with the current state, so an early rewind never replays default zero
        // positions.
        SetLastActivity();
    }
 
    //Record OnlyTranform and Rigidbody changing
    public void SetLastActivity() {
        for (int i = 0; i < RewData.Length; i++) {
            RewData[i].ThisPos = gameObject.transform.position;
            RewData[i].ThisRot = gameObject.transform.rotation;
            RewData[i].ThisScale = gameObject.transform.localScale;
        }
        if (gameObject.GetComponent<Rigidbody>() != null) {
            for (int i = 0; i < RewData.Length; i++) {
                RewData[i].ThisRigAngVelocity = GetComponent<Rigidbody>().angularVelocity;
                RewData[i].ThisRigVelocity = GetComponent<Rigidbody>().velocity;
                RewData[i].ThisRigMagnitue = GetComponent<Rigidbody>().velocity.magnitude;
            }
        }
    }
 
    //Reverting activity before rewind
    public void StartRewindThis() {
        //Set last object parameters before rewind anim
        SetAllParam();
 
        //Set Rigidbody to kinematic to avoid some crazy steps on rewind
        if (gameObject.GetComponent<Rigidbody>() != null) {     
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }
        //Change Audio
        if (gameObject.GetComponent<AudioSource>() != null) {
            // Negative pitch plays the clip backwards; scaling by RewindSpeed keeps sound in step
            // with the rewind.
            GetComponent<AudioSource>().pitch = -GetComponent<AudioSource>().pitch * RewindManager.RewindSpeed;
        }
        //Change animation speed to reverted speed
        if (gameObject.GetComponent<Animation>() != null) {
            for (int i = 0; i < _thisAnimSpeed.Length; i++) {
                gameObject.GetComponent<Animation>()[_thisAnimNames[i]].speed = -_thisAnimSpeed[i] * RewindManager.RewindSpeed;
            }
        }
    }
 
    //Revert All parameters after Rewind
    public void RestoreAllParam(int rewPoint, bool rewriteAllData) {
        // Kinematic is cleared here because StartRewindThis set it during playback.
        if (gameObject.GetComponent<Rigidbody>() != null) { 
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            gameObject.GetComponent<Rigidbody>().velocity = RewData[rewPoint].ThisRigVelocity;
            gameObject.GetComponent<Rigidbody>().angularVelocity = RewData[rewPoint].ThisRigAngVelocity;
        }
        if (gameObject.GetComponent<AudioSource>() != null) {
            GetComponent<AudioSource>().pitch = _thisAudioPitch;
        }
        if (gameObject.GetComponent<Animation>() != null) {
            for (int i = 0; i < _thisAnimSpeed.Length; i++) {
                gameObject.GetComponent<Animation>()[_thisAnimNames[i]].speed = _thisAnimSpeed[i];
            }
        }
        if (rewriteAllData) {
            gameObject.GetComponent<RewindUnit>().SetLastActivity();
        }
    }
 
    //Set All parameters -> In case what system store NULL param and start rewind 
    //problem with freezorate in the same time
    //Store last changing in last array element
    public void SetAllParam() {
        RewData[RewData.Length-1].ThisPos = gameObject.transform.position;
        RewData[RewData.Length-1].ThisRot = gameObject.transform.rotation;
        RewData[RewData.Length-1].ThisScale = gameObject.transform.localScale;
        if (gameObject.GetComponent<Rigidbody>() != null) {
            RewData[RewData.Length-1].ThisRigAngVelocity = GetComponent<Rigidbody>().angularVelocity;
            RewData[RewData.Length-1].ThisRigVelocity = GetComponent<Rigidbody>().velocity;
            RewData[RewData.Length-1].ThisRigMagnitue = GetComponent<Rigidbody>().velocity.magnitude;
        }
    }
 
    //sound & anim controll in separate processes
    public void StopAllAnim() {
        if (gameObject.GetComponent<Animation>() != null) {
            for (int i = 0; i < _thisAnimSpeed.Length; i++) {
                gameObject.GetComponent<Animation>()[_thisAnimNames[i]].speed = 0;
            }
        }
    }
    public void StopAllSound() {
        if (gameObject.GetComponent<AudioSource>() != null) {
            GetComponent<AudioSource>().pitch = 0;
        }
    }
	// Simple Shiftin operation to store and store all obj activity
    private IEnumerator Record() {
        while (true) {
            //If rewind do not started then we will record transform normally
            if (!RewindManager.RewindStarted && RewindManager.Enabled && !RewindManager.Freezed) {
                //Store and Shifting Transform parameters at start
                for (int i = 0; i < RewData.Length-1; i++) {
                    RewData[i].ThisPos = RewData[i + 1].ThisPos;
                    RewData[i].ThisRot = RewData[i + 1].ThisRot;
                    RewData[i].ThisScale = RewData[i + 1].ThisScale;
                    RewData[i].JustInstantiated = RewData[i + 1].JustInstantiated;
                    // The spawn flag moves down with its snapshot so it is not duplicated in the
                    // newest slot.
                    RewData[i + 1].JustInstantiated = false;
                }
                //store and Shifting Rigidbody parameters at start
                if (gameObject.GetComponent<Rigidbody>() != null) {
                    for (int i = 0; i < RewData.Length-1; i++) {
                        RewData[i].ThisRigVelocity = RewData[i + 1].ThisRigVelocity;
                        RewData[i].ThisRigMagnitue = RewData[i + 1].ThisRigMagnitue;
                        RewData[i].ThisRigAngVelocity = RewData[i + 1].ThisRigAngVelocity;
                    }
                }
                //Animation name
                if (gameObject.GetComponent<Animation>() != null) {
                    for (int i = 0; i < RewData.Length-1; i++) {
                        RewData[i].ThisAnimPoint = RewData[i + 1].ThisAnimPoint;
                    }
                }
                //Store aktual values
                if (!RewindManager.Freezed) {
                    SetAllParam();
                }
                yield return new WaitForSeconds(_accuracy);
            }//if not Rewinding
            else {
                // While rewinding or frozen nothing is recorded; the short wait just polls the
                // flags again.
                yield return new WaitForSeconds(0.0001f);
            }
        }//while(true)
    }
}
