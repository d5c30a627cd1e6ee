// Stand-in for Edy's Vehicle Physics' camera controller: the smooth-follow settings the game tunes
// and ResetCamera, which prints.
using System;
using UnityEngine;

namespace EVP
{
	public class VehicleCameraController : MonoBehaviour
	{
		[Serializable]
		public class SmoothFollowSettings
		{
			public float distance = 10f;
			public float height = 5f;
			public float viewHeightRatio = 0.5f;
			public float heightDamping = 2f;
			public float rotationDamping = 3f;
		}

		public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();

		public void ResetCamera()
		{
			Debug.Log("[EVP] ResetCamera");
		}
	}
}
