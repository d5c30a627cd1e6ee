// Stand-in for Edy's Vehicle Physics' car controller: plain kinematics. Each FixedUpdate
// speed += (throttle - brake) * acceleration * dt (kept in -maxSpeed..maxSpeed: a brake held at a
// standstill reverses), the heading turns by
// steer * turnRate * dt, the car moves along its forward and a Rigidbody gets the matching velocity.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float steerInput;
		public float throttleInput;
		public float brakeInput;

		public float maxSpeed = 30f;
		public float acceleration = 8f;
		public float turnRate = 60f;
		public float speed;

		public Transform centerOfMass;

		void FixedUpdate()
		{
			RigidbodyPause pause = GetComponent<RigidbodyPause>();
			if (pause != null && pause.pause) return;
			float dt = Time.deltaTime;
			speed = Mathf.Clamp(speed + (throttleInput - brakeInput) * acceleration * dt, -maxSpeed, maxSpeed);
			transform.Rotate(0f, steerInput * turnRate * dt, 0f);
			transform.position += transform.forward * speed * dt;
			Rigidbody body = GetComponent<Rigidbody>();
			if (body != null) body.velocity = transform.forward * speed;
		}

		public void brakeVehicle(float brake)
		{
			speed = 0f;
			Rigidbody body = GetComponent<Rigidbody>();
			if (body != null) body.velocity = Vector3.zero;
		}
	}
}
