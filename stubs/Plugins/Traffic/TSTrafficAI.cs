// Stand-in for the Traffic System package's AI driver: each Update it asks UpdateCarSpeed for the
// current speed and calls OnUpdateAI with throttle toward maxSpeed, brake above it and the steering field.
using UnityEngine;

public class TSTrafficAI : MonoBehaviour
{
	public delegate void OnUpdateAIDelegate(float steering, float brake, float throttle, bool isUpSideDown);
	public delegate void UpdateCarSpeedDelegate(out float speed);

	public OnUpdateAIDelegate OnUpdateAI;
	public UpdateCarSpeedDelegate UpdateCarSpeed;

	public float maxSpeed = 2f;
	public float steering;
	public bool turnLeft;

	void Update()
	{
		float speed = 0f;
		if (UpdateCarSpeed != null) UpdateCarSpeed(out speed);
		float top = Mathf.Max(maxSpeed, 0.01f);
		float throttle = Mathf.Clamp01((top - speed) / top);
		float brake = Mathf.Clamp01((speed - top) / top);
		if (OnUpdateAI != null) OnUpdateAI(steering, brake, throttle, transform.up.y < 0f);
	}

	public void OnTurnLeft(bool left)
	{
		turnLeft = left;
		Debug.Log("[Traffic] " + name + " OnTurnLeft " + left);
	}
}
