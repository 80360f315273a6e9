using UnityEngine;

/// <summary>
/// One snapshot of a RewindUnit's object.
/// </summary>
public class RewindTimeData {
	public Vector3 ThisPos;
	public Quaternion ThisRot;
	public Vector3 ThisScale;
	public Vector3 ThisRigVelocity;
	public Vector3 ThisRigAngVelocity;
	public float ThisRigMagnitue;
	public string ThisAnimPoint;
	public bool JustInstantiated;
}
