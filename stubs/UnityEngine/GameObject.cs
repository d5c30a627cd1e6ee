// Stand-in for the Unity engine's GameObject: components, activity, tags, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal Transform m_Transform;
		internal readonly List<Component> comps = new List<Component>();
		internal bool m_Active = true, m_Prefab, m_Persistent;

		public GameObject(string name) : this(typeof(Transform), null, name) { }
		public GameObject(string name, params Type[] components)
			: this(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform), null, name)
		{
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t))
					AddComponent(t);
		}

		internal GameObject(Type transformType, Transform parent, string name)
		{
			this.name = name;
			m_Transform = (Transform)EngineHost.Attach(this, transformType);
			m_Transform.Link(parent);
		}

		GameObject Check()
		{
			if (m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			return this;
		}

		public Transform transform => Check().m_Transform;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string can be set as a tag in this stub, while Unity throws when the tag is not
		/// defined in its tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => m_Active;
		public bool activeInHierarchy => m_Active && (m_Transform.m_Parent is null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			Check();
			if (m_Active == value) return;
			m_Active = value;
			EngineHost.Refresh(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in Check().comps)
				if (c is T t) return t;
			return default;
		}
		public T[] GetComponents<T>() => Check().comps.OfType<T>().ToArray();

		/// <summary>Depth first from this object; inactive objects are skipped unless includeInactive.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			EngineHost.Subtree(Check()).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

		/// <summary>This object, then its parents; only active objects count.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = Check().m_Transform; t is not null; t = t.m_Parent)
				if (t.m_GameObject.activeInHierarchy)
					foreach (Component c in t.m_GameObject.comps)
						if (c is T found) return found;
			return default;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			Check();
			Component c = EngineHost.Attach(this, type);
			Serializer.FillNulls(c);
			if (c is Behaviour b)
				EngineHost.UpdateState(b);
			return c;
		}

		/// <summary>Calls the method on every MonoBehaviour of this object (disabled ones too), as Unity does.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (MonoBehaviour mb in comps.OfType<MonoBehaviour>().ToArray())
					received |= EngineHost.Send(mb, methodName, value, value != null);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>An active object by name, or by path "a/b/c" (a leading "/" asks for a root).</summary>
		public static GameObject Find(string name) => EngineHost.Find(name, false);
		/// <summary>
		/// An undefined tag gives an empty array in this stub, and null through FindWithTag, while
		/// Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.SceneObjects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
	}
}
