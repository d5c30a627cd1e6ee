// Stand-in for the Unity engine's media and scene components: Animator, Animation, AudioSource, ParticleSystem, renderers and assets, Camera, Canvas, NavMeshAgent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Parameters only (no state machine); HasTrigger and Parameters read back what scripts did.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly HashSet<string> triggers = new HashSet<string>();

		public float speed { get; set; } = 1f;
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
		public void SetTrigger(string name) { triggers.Add(name); }
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
		/// <summary>Parameters and triggers back to their defaults.</summary>
		public void Rebind() { bools.Clear(); floats.Clear(); triggers.Clear(); }
		public void StopPlayback() { }

		/// <summary>Stand-in readback: the trigger is set and not reset since.</summary>
		public bool HasTrigger(string name) => triggers.Contains(name);

		/// <summary>Stand-in readback: every parameter set so far as "name = value", then the triggers set.</summary>
		public IEnumerable<string> Parameters => bools.Select(p => p.Key + " = " + p.Value)
			.Concat(floats.Select(p => p.Key + " = " + p.Value.ToString(System.Globalization.CultureInfo.InvariantCulture)))
			.Concat(triggers.Select(t => t + " (trigger)"));
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string animation) => Play();
		public void Stop() => isPlaying = false;
	}

	public class AudioSource : Behaviour
	{
		float m_Volume = 1f;
		[System.NonSerialized] bool playing;
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public bool mute { get; set; }
		public bool isPlaying => playing && isActiveAndEnabled;
		public void Play()
		{
			if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
			playing = true;
		}
		public void Stop() => playing = false;
		public void Pause() => playing = false;
	}

	public class ParticleSystem : Component
	{
		public Color startColor { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; } = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
	}

	public class Texture : Object { }
	public class Sprite : Object { }
	public class Font : Object { }

	public class Camera : Behaviour
	{
		public float depth { get; set; }
		/// <summary>Plain: the point as given, offset by the camera's position.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => position + transform.position;
		public Vector3 WorldToScreenPoint(Vector3 position) => position - transform.position;
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
	}

	/// <summary>Moves its transform straight toward the destination at speed, facing the way it goes, while not stopped.</summary>
	public class NavMeshAgent : Behaviour
	{
		bool hasPath, stopped;
		Vector3 m_Destination;
		public float speed { get; set; } = 3.5f;
		public float angularSpeed { get; set; } = 120f;
		public float acceleration { get; set; } = 8f;
		public int avoidancePriority { get; set; } = 50;
		public bool updatePosition { get; set; } = true;
		public Vector3 destination => m_Destination;
		public Vector3 steeringTarget => hasPath ? m_Destination : transform.position;
		public bool SetDestination(Vector3 target) { m_Destination = target; hasPath = true; return true; }
		public void Stop() => stopped = true;
		public void Resume() => stopped = false;

		internal void Step()
		{
			if (!hasPath || stopped || !updatePosition || !isActiveAndEnabled) return;
			Transform t = m_GameObject.m_Transform;
			Vector3 from = t.position, to = Vector3.MoveTowards(from, m_Destination, speed * Time.deltaTime), way = to - from;
			way.y = 0f;
			if (way.sqrMagnitude > 1e-8f) t.rotation = Quaternion.LookRotation(way);
			t.position = to;
		}
	}
}
