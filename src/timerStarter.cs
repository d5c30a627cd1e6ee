/*
 * Acts as a start-line trigger. When the Player enters after the game has started and before the
 * timer has, it schedules a camera effect after 0.15 s and the timer start after 0.5 s, hides the
 * turn prompt, and shows the arrow unless in free mode. In ChildMode it also disables the selected
 * car's damage component and first damage collider.
 */
using UnityEngine;
using MadLevelManager;
using UnitySampleAssets.Vehicles.Car;
using UnitySampleAssets.CrossPlatformInput;
using DarkTonic.MasterAudio;

public class timerStarter : MonoBehaviour {
    public RectTransform turnRight;

    void OnTriggerEnter(Collider other) {
        // Checking RotateToPoint.timeStart keeps re-entries from scheduling the calls again, but
        // only once gameStarter has run.
        if (other.gameObject.tag == "Player" && !RotateToPoint.timeStart && RotateToPoint.gameStart) {
            Invoke("startEffect", 0.15f);
            if(MadLevel.arguments != "FreeModeActive"){
                RotateToPoint.Instance.fixArrow();
                RotateToPoint.Instance.textureGameObject.SetActive(true);
            }
            turnRight.gameObject.SetActive(false);
            Invoke("gameStarter", 0.5f);
            if(MadLevel.arguments == "ChildMode"){
                InGameCarChooser.selectedCar.GetComponent<EVP.VehicleDamage>().colliders[0].enabled = false;
                InGameCarChooser.selectedCar.GetComponent<EVP.VehicleDamage>().enabled = false;
            }
        }
    }

    void Start() {
        if (MadLevel.arguments == "FreeModeActive") {
            turnRight.gameObject.SetActive(false);
        }
    }

    void startEffect() {
        InGameCarChooser.gameCamera.GetComponent<cameraEffector>().startEffect = true;
    }

    /// <summary>
    /// Deactivates every timerStarter under the same parent, including this one, before marking the
    /// timer as started.
    /// </summary>
    void gameStarter() {
        foreach (timerStarter timers in transform.parent.GetComponentsInChildren<timerStarter>()) {
            timers.gameObject.SetActive(false);
        }
        RotateToPoint.timeStart = true;
    }
}
