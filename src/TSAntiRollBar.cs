/*
 * Each physics step, turns the compression difference between two wheels into equal and opposite
 * AntiRollBarForce values, scaled by coefficient.
 */
using UnityEngine;

public class TSAntiRollBar : MonoBehaviour {

	/*
	Public Variables
	!!!!!!!!!!!!!!!!
	*/

	public TSSimpleCar_Wheel wheel1;
	public TSSimpleCar_Wheel wheel2;
	public float coefficient = 6000f;

	/*
	Functions
	!!!!!!!!!
	*/
	
	void FixedUpdate()
    {
		float arbForce = (wheel1.compression - wheel2.compression) * coefficient;
		
		wheel1.AntiRollBarForce = arbForce;
		wheel2.AntiRollBarForce = -arbForce;
	}
}
