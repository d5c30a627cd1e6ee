// Stand-in for the Unity engine's Component and Behaviour: the parts of a GameObject and their enabled state.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;

		internal Component Check()
		{
			if (m_Destroyed) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
			return this;
		}

		public GameObject gameObject => Check().m_GameObject;
		public Transform transform => Check().m_GameObject.m_Transform;
		/// <summary>
		/// name and tag skip Check, so on a destroyed component they still read the GameObject,
		/// unlike Unity, which throws MissingReferenceException.
		/// </summary>
		public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
		public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool m_Enabled = true;
		[NonSerialized] internal bool m_Awoken, m_Live, m_Started;

		/// <summary>Switching it calls OnEnable/OnDisable when the object is active, as in Unity.</summary>
		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				EngineHost.UpdateState(this);
			}
		}

		public bool isActiveAndEnabled => m_Enabled && m_GameObject.activeInHierarchy;
	}
}
