// Stand-in for Edy's Vehicle Physics' input component: each FixedUpdate it hands the scene's
// SteeringWheel value and gas/brake pedals to the VehicleController and turns carLightEffects'
// brake light on while braking, its reverse light while the car moves backwards; m_doReset sets the car upright.
using UnityEngine;

namespace EVP
{
	public class VehicleStandardInput : MonoBehaviour
	{
		public bool m_doReset;

		void FixedUpdate()
		{
			if (m_doReset) {
				m_doReset = false;
				transform.rotation = Quaternion.Euler(0f, transform.eulerAngles.y, 0f);
				Debug.Log("[EVP] reset " + name + " upright");
			}
			VehicleController controller = GetComponent<VehicleController>();
			if (controller == null) return;
			SteeringWheel wheel = FindObjectOfType(typeof(SteeringWheel)) as SteeringWheel;
			if (wheel != null) controller.steerInput = wheel.GetClampedValue();
			foreach (Object found in FindObjectsOfType(typeof(gasPad))) {
				gasPad pad = (gasPad)found;
				if (pad is brakePad) controller.brakeInput = pad.pedalHeld ? 1f : 0f;
				else controller.throttleInput = pad.pedalHeld ? 1f : 0f;
			}
			carLightEffects lights = GetComponent<carLightEffects>();
			if (lights != null) {
				lights.brakeMe = controller.brakeInput > 0f;
				lights.backMe = controller.speed < 0f;
			}
		}
	}
}
