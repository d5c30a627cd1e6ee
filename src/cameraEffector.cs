/*
 * Eases the vehicle camera's follow distance, height and view-height ratio from their current
 * values to the targets on this component, then resets the camera and hides the traffic spawner.
 * OnEnable snapshots the current settings into cdistance, cheight and cviewHeightRatio and
 * computes per-second rates fark1 to fark3. Once startEffect is set, LateUpdate steps each working
 * value toward its target and writes it back to the controller. It disables this component when
 * all three values arrive.
 */
using UnityEngine;
using EVP;

public class cameraEffector : MonoBehaviour {

	public float distance = 11.0f;

	public float height = 8.5f;
	
	public float viewHeightRatio = 0.1f;

	public bool startEffect = false;

	public float cdistance;

	public float cheight;

	public float cviewHeightRatio;

	public VehicleCameraController cameraController;

	public GameObject otherTrafficSpawner;

	public float fark1;
	public float fark2;
	public float fark3;

	void OnEnable()
	{
		if (cameraController == null)
		{
			cameraController = this.GetComponent<VehicleCameraController>();
		}

		cdistance = cameraController.smoothFollowSettings.distance;
		cheight = cameraController.smoothFollowSettings.height;
		cviewHeightRatio = cameraController.smoothFollowSettings.viewHeightRatio;

		bool dc = false;
		bool hc = false;
		bool vc = false;

		if (cameraController.smoothFollowSettings.distance > distance)
		{
			dc = true;
		}

		if (cameraController.smoothFollowSettings.height > height)
		{
			hc = true;
		}

		if (cameraController.smoothFollowSettings.viewHeightRatio > viewHeightRatio)
		{
			vc = true;
		}

		// A nonzero fark is kept, so rates set in the inspector or on an earlier enable are
		// reused. Rates are absolute differences divided by 1.7 for distance and height, or by 5
		// for the ratio, so each value takes about that many seconds to arrive; e.g. current
		// distance 6 and target 11 gives fark1 = 5 / 1.7 ≈ 2.94 per second.
		if (fark1 == 0.0f)
		{
			if (dc == false)
			{
				fark1 = (distance - cdistance) / 1.7f;
			}
			else
			{
				fark1 = (cdistance - distance) / 1.7f;
			}
		}

		if (fark2 == 0.0f)
		{
			if (hc == false)
			{
				fark2 = (height - cheight) / 1.7f;
			}
			else
			{
				fark2 = (cheight - height) / 1.7f;
			}
		}
		
		if (fark3 == 0.0f)
		{
			if (vc == false)
			{
				fark3 = (viewHeightRatio - cviewHeightRatio) / 5.0f;
			}
			else
			{
				fark3 = (cviewHeightRatio - viewHeightRatio) / 5.0f;
			}
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (startEffect)
		{
			bool dc = false;
			bool hc = false;
			bool vc = false;

			if (cameraController.smoothFollowSettings.distance > distance)
			{
				dc = true;
			}
			
			if (cameraController.smoothFollowSettings.height > height)
			{
				hc = true;
			}
			
			if (cameraController.smoothFollowSettings.viewHeightRatio > viewHeightRatio)
			{
				vc = true;
			}
			
			// Direction is re-read every frame from the live controller value, and the clamp stops
			// any overshoot.
			if (dc == false)
			{
				cdistance += fark1 * Time.deltaTime;

				if (cdistance >= distance)
				{
					cdistance = distance;
				}
			}
			else
			{
				cdistance -= fark1 * Time.deltaTime;

				if (cdistance <= distance)
				{
					cdistance = distance;
				}
			}
			
			if (hc == false)
			{
				cheight += fark2 * Time.deltaTime;
				
				if (cheight >= height)
				{
					cheight = height;
				}
			}
			else
			{
				cheight -= fark2 * Time.deltaTime;
				
				if (cheight <= height)
				{
					cheight = height;
				}
			}
			
			if (vc == false)
			{
				cviewHeightRatio += fark3 * Time.deltaTime;
				
				if (cviewHeightRatio >= viewHeightRatio)
				{
					cviewHeightRatio = viewHeightRatio;
				}
			}
			else
			{
				cviewHeightRatio -= fark3 * Time.deltaTime;
				
				if (cviewHeightRatio <= viewHeightRatio)
				{
					cviewHeightRatio = viewHeightRatio;
				}
			}

			// Exact float equality holds because each working value is set exactly to its target
			// when it arrives.
			if (cheight == height && cdistance == distance && cviewHeightRatio == viewHeightRatio)
			{
				startEffect = false;
				
				cameraController.smoothFollowSettings.viewHeightRatio = viewHeightRatio;
				cameraController.smoothFollowSettings.distance = distance;
				cameraController.smoothFollowSettings.height = height;

				cameraController.ResetCamera();

				// otherTrafficSpawner must be assigned, or this line throws once the effect
				// finishes.
				otherTrafficSpawner.SetActive(false);

				this.enabled = false;
			}
			else
			{
				cameraController.smoothFollowSettings.viewHeightRatio = cviewHeightRatio;
				cameraController.smoothFollowSettings.distance = cdistance;
				cameraController.smoothFollowSettings.height = cheight;
			}
		}
	}
}
