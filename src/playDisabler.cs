/*
 * Acts as an invisible checkpoint trigger: when a Player-tagged collider enters and wayPointNumber
 * matches RotateToPoint.currentWayPoint, it reports to the selected car's RotateToPoint and
 * deactivates itself.
 */
using UnityEngine;

public class playDisabler : MonoBehaviour
{
    public int wayPointNumber = 0;

    void Awake()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && wayPointNumber == RotateToPoint.currentWayPoint)
        {
            InGameCarChooser.selectedCar.GetComponent<RotateToPoint>().checkpointDone(wayPointNumber);
            gameObject.SetActive(false);
        }
    }

    void OnTriggerExit(Collider other)
    {

    }
}
