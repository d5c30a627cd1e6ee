// Stand-in for Edy's Vehicle Physics' damage: the deformation total the game reads (the host's
// `crash` command adds to it) and the colliders it deforms; Repair clears the deformation.
using UnityEngine;

namespace EVP
{
	public class VehicleDamage : MonoBehaviour
	{
		public float totalDeform;
		public Collider[] colliders;

		public void Repair()
		{
			totalDeform = 0f;
		}
	}
}
