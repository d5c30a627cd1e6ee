/*
 * A pickup trigger whose rewardType picks the effect when a Player-tagged collider enters. Type 0
 * adds 25 to RotateToPoint.timeLeft, type 1 adds 50 to damageLeft and repairs the car, and type 2
 * adds one saved freeModeGem and marks the level's gem as collected. Each matching case notifies
 * the selected car's RotateToPoint and deactivates the pickup; other values do nothing.
 */
using UnityEngine;
using MadLevelManager;

public class rewardItems : MonoBehaviour
{
    public int rewardType = 0;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && rewardType == 0)
        {
            RotateToPoint.timeLeft += 25;
            InGameCarChooser.selectedCar.GetComponent<RotateToPoint>().rewardedItem("Timer");
            gameObject.SetActive(false);
        }
        else if (other.gameObject.tag == "Player" && rewardType == 1)
        {
            RotateToPoint.damageLeft += 50;
            // Example: 70 + 50 = 120 is cut to 100.
            if (RotateToPoint.damageLeft > 100)
                RotateToPoint.damageLeft = 100;
            RotateToPoint.updateDamage();
            InGameCarChooser.selectedCar.GetComponent<RotateToPoint>().rewardedItem("Repair");
            InGameCarChooser.selectedCar.GetComponent<EVP.VehicleDamage>().Repair();
            gameObject.SetActive(false);
        }
        else if (other.gameObject.tag == "Player" && rewardType == 2)
        {
            int tempGem = PlayerPrefs.GetInt("freeModeGem");
            tempGem++;
            PlayerPrefs.SetInt("freeModeGem", tempGem);
            InGameCarChooser.selectedCar.GetComponent<RotateToPoint>().rewardedItem("Free Mod Gem");
            gameObject.SetActive(false);
            MadLevelProfile.SetLevelBoolean(MadLevel.currentLevelName, "gemCollected", true);
        }
    }

    void OnTriggerExit(Collider other)
    {

    }
}
