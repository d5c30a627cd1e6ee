/*
 * Shows or hides the car's brake and back light objects to match the public brakeMe and backMe
 * flags.
 */
using UnityEngine;
using EVP;

public class carLightEffects : MonoBehaviour {

	public GameObject BrakeLights;
	public GameObject BackLights;

	public bool brakeMe;
	public bool backMe;
	
	// Use this for initialization
	void Start ()
	{
		// Requires a CarLight child holding BrakeLight and BackLight, or Start throws.
		BrakeLights = this.transform.FindChild("CarLight").FindChild("BrakeLight").gameObject;
		BackLights = this.transform.FindChild("CarLight").FindChild("BackLight").gameObject;

		BackLights.SetActive(false);
		BrakeLights.SetActive(false);
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// SetActive is called only when the light's state differs from its flag.
		if (brakeMe && !BrakeLights.activeInHierarchy)
		{
			BrakeLights.SetActive(true);
		}
		else if (!brakeMe && BrakeLights.activeInHierarchy)
		{
			BrakeLights.SetActive(false);
		}

		if (backMe && !BackLights.activeInHierarchy)
		{
			BackLights.SetActive(true);
		}
		else if (!backMe && BackLights.activeInHierarchy)
		{
			BackLights.SetActive(false);
		}
	}
}
