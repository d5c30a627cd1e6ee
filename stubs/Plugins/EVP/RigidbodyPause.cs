// Stand-in for Edy's Vehicle Physics' pause helper: while pause is set the Rigidbody's velocity is
// held at zero (and VehicleController leaves the car where it is).
using UnityEngine;

namespace EVP
{
	public class RigidbodyPause : MonoBehaviour
	{
		public bool pause;

		void FixedUpdate()
		{
			if (!pause) return;
			Rigidbody body = GetComponent<Rigidbody>();
			if (body != null) body.velocity = Vector3.zero;
		}
	}
}
