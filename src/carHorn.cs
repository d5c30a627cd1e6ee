/*
 * Casts three rays ahead of the player's car and asks the first traffic car hit to change lane,
 * then plays the horn sound if sound is enabled. Update fills in myCar from InGameCarChooser while
 * it is unset.
 */
using UnityEngine;

public class carHorn : MonoBehaviour {

	public Transform myCar;

	public LayerMask maskMe;

	public int forwardLimit = 25;

	public float leftDirection = -2.0f;

	public void hornMe()
	{
		RaycastHit hit;
		Vector3[] directList = new Vector3[3];
		Vector3 absForward = myCar.forward.normalized;

		absForward.x = (absForward.x < 0) ? absForward.x * -1 : absForward.x;
		absForward.z = (absForward.z < 0) ? absForward.z * -1 : absForward.z;

		Vector3 rightRay = myCar.forward;
		Vector3 leftRay = myCar.forward;
		
		// The side rays nudge the forward vector by 0.1 on the axis across the dominant travel
		// direction; e.g. when heading mostly along z, x is shifted by plus and minus 0.1.
		if (absForward.z > 0 && absForward.x < absForward.z)
		{
			rightRay.x = rightRay.x + 0.1f;//right
			leftRay.x = leftRay.x - 0.1f;//left
			rightRay.z = myCar.forward.z;
			leftRay.z = myCar.forward.z;
		}
		else if (absForward.x > 0 && absForward.x >= absForward.z)
		{
			rightRay.z = rightRay.z + 0.1f;//right
			leftRay.z = leftRay.z - 0.1f;//left
			rightRay.x = myCar.forward.x;
			leftRay.x = myCar.forward.x;
		}

		directList[0] = myCar.forward * forwardLimit;
		directList[1] = rightRay * forwardLimit;
		directList[2] = leftRay * forwardLimit;

		foreach (Vector3 direct in directList)
		{
			// Only the first matching hit gets a lane change; each miss before it is drawn as a
			// red debug line for five seconds.
			if (Physics.Raycast(myCar.transform.position, direct, out hit, forwardLimit, maskMe) && hit.transform.tag == "TrafficCar")
			{
				hit.transform.GetComponent<carHornTrigger>().changeLane();
				break;
			}
			else
			{
				Debug.DrawRay(myCar.transform.position, direct, Color.red, 5.0f);
			}
		}

		if (PlayerPrefs.GetInt("soundSettings2") > 0)
		{
			this.GetComponent<AudioSource>().Play();
		}
	}

	void Update()
	{
		if (myCar == null && InGameCarChooser.selectedCar != null)
		{
			myCar = InGameCarChooser.selectedCar.transform;
		}
	}

	void Start()
	{
		if (PlayerPrefs.GetInt("soundSettings2") > 0)
		{
			// A setting of 100 gives a volume of 0.8, and 50 gives 50 / 100 / 100 × 80 = 0.4.
			this.GetComponent<AudioSource>().volume = PlayerPrefs.GetInt("soundSettings2") / 100.0f / 100.0f * 80.0f;
			this.GetComponent<AudioSource>().mute = false;
		}	
	}
}
