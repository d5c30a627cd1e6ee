// Stand-in for Edy's Vehicle Physics' car audio: only the volume settings the game's sound options set.
using System;
using UnityEngine;

namespace EVP
{
	/// <summary>
	/// None of these settings drives any AudioSource here, unlike EVP's VehicleAudio, which plays
	/// the car's sounds.
	/// </summary>
	public class VehicleAudio : MonoBehaviour
	{
		[Serializable] public class Impacts { public float maxVolume = 1f; public float minVolume = 0.6f; }
		[Serializable] public class Engine { public float maxVolume = 1f; }
		[Serializable] public class Drags { public float maxVolume = 1f; public float scratchMaxVolume = 1f; }
		[Serializable] public class Wheels { public float bumpMaxVolume = 1f; public float skidMaxVolume = 1f; }
		[Serializable] public class EngineExtras { public float transmissionMaxVolume = 1f; public float turboMaxVolume = 1f; }

		public Impacts impacts = new Impacts();
		public Engine engine = new Engine();
		public Drags drags = new Drags();
		public Wheels wheels = new Wheels();
		public EngineExtras engineExtras = new EngineExtras();
	}
}
