/*
 * Forwards UI control events to static flags on BasicInput, so every instance of this controller
 * writes the same shared input state; vehicle reset is handed to the first BasicInput found in the
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class RandomationVehicleInputController : MonoBehaviour {
	private bool issteering;
    void Start() {
    }

    void Awake() {
    }

    public void SetRaceInput(bool race)
    {
        BasicInput.israce = race;
    }
    public void SetReverseInput(bool reverse)
    {
        BasicInput.isreverse = reverse;
    }
    public void SetLeftInput(bool left)
    {
        BasicInput.isleft = left;
    }
    public void SetRightInput(bool right)
    {
        BasicInput.isright = right;
    }

    public void resetVehicle() {
        FindObjectOfType<BasicInput>().ResetVehicle();
    }
  public void setTilt() {
		BasicInput.istilt = true;
    }
}
