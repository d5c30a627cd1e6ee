// Stand-in for the Unity engine's UnityEngine.EventSystems: event data and the EventTrigger component.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }

	public class BaseEventData
	{
		/// <summary>
		/// The event system argument is not kept in this stub, while Unity's BaseEventData stores
		/// it.
		/// </summary>
		public BaseEventData(EventSystem eventSystem) { }
		public GameObject selectedObject { get; set; }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
	}

	public enum EventTriggerType
	{
		PointerDown = 2, PointerUp, PointerClick, Drag
	}

	public class EventTrigger : MonoBehaviour
	{
		[Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField] List<Entry> m_Delegates;
		public List<Entry> triggers { get => m_Delegates ??= new List<Entry>(); set => m_Delegates = value; }
	}
}
