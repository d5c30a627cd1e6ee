/*
 * Active only in ChildMode. When the Player enters this trigger, the selected car is moved to its
 * parent's origin, its rotation is reset and it is braked with a value of 10.
 */
using UnityEngine;

public class trafficCarClearer : MonoBehaviour {
    void OnTriggerEnter(Collider collisionInfo)
    {
        if (collisionInfo.transform.tag == "Player")
        {
            InGameCarChooser.selectedCar.transform.localPosition = Vector3.zero;
            InGameCarChooser.selectedCar.transform.localRotation = Quaternion.Euler(Vector3.zero);
            InGameCarChooser.selectedCar.GetComponent<EVP.VehicleController>().brakeVehicle(10);
        }
    }
    void Awake() {
        if (MadLevelManager.MadLevel.arguments != "ChildMode") {
            this.gameObject.SetActive(false);
        }
    }
}
