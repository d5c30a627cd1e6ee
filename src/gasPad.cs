/*
 * Sets up a touch pedal whose pedalHeld follows pointer-down and pointer-up on UI_Element. Awake
 * adds the two handlers to the element's EventTrigger. Update shows the element only while
 * RotateToPoint.gameStart is set, and releases the pedal when it is hidden. Every instance also
 * lowers the shared SteeringWheel.gasCheck counter, once in Awake and again whenever it is
 * positive.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// Gas pedal. EVP.VehicleStandardInput reads pedalHeld: throttle for gasPad, brake for brakePad.
/// </summary>
public class gasPad : MonoBehaviour
{
	public RectTransform UI_Element;
	public bool pedalHeld;

	void Awake()
	{
		InitEventsSystem();
		// Awake lowers the shared counter once per pad instance.
		startToCheck();
	}

	void startToCheck()
	{
		SteeringWheel.gasCheck--;
	}

	void InitEventsSystem()
	{
		// An EventTrigger already on the element is reused, so its entries stay and these two are
		// added after them.
		EventTrigger trigger = UI_Element.gameObject.GetComponent<EventTrigger>();

		if (trigger == null)
			trigger = UI_Element.gameObject.AddComponent<EventTrigger>();

		if (trigger.triggers == null)
			trigger.triggers = new List<EventTrigger.Entry>();

		EventTrigger.Entry entry = new EventTrigger.Entry();
		EventTrigger.TriggerEvent callback = new EventTrigger.TriggerEvent();
		callback.AddListener(new UnityEngine.Events.UnityAction<BaseEventData>(PressEventPedal));
		entry.eventID = EventTriggerType.PointerDown;
		entry.callback = callback;
		trigger.triggers.Add(entry);

		entry = new EventTrigger.Entry();
		callback = new EventTrigger.TriggerEvent();
		callback.AddListener(new UnityEngine.Events.UnityAction<BaseEventData>(ReleaseEventPedal));
		entry.eventID = EventTriggerType.PointerUp;
		entry.callback = callback;
		trigger.triggers.Add(entry);
	}

	public void PressEventPedal(BaseEventData eventData)
	{
		pedalHeld = true;
	}

	public void ReleaseEventPedal(BaseEventData eventData)
	{
		pedalHeld = false;
	}

	void Update()
	{
		if (RotateToPoint.gameStart)
		{
			UI_Element.gameObject.SetActive(true);
		}
		else
		{
			UI_Element.gameObject.SetActive(false);
			// Without this reset, a pedal held when the game stops would still read as held.
			pedalHeld = false;
			return;
		}

		// While the game runs, a positive gasCheck drops by one each frame for each pad. With one
		// pad, 2 becomes 1 and then 0 over two frames.
		if (SteeringWheel.gasCheck >= 1)
			startToCheck();
	}
}
