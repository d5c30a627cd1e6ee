/*
 * Turns a UI image into a press-and-hold arrow for a SteeringWheel. Awake adds PointerDown and
 * PointerUp entries to the element's EventTrigger; while the arrow is held, the handlers tint the
 * image, set master.wheelBeingHeld and set master.nowClicked to the element's name. The element
 * shows only while RotateToPoint.gameStart is true and the saved controllerSettings equals 1. A
 * positive static SteeringWheel.arrowCheck makes Update reread that setting, and each reread
 * lowers the counter by one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class rightArrow : MonoBehaviour
{
    public RectTransform UI_Element;
    public SteeringWheel master;
    private int controller;
    /// <summary>
    /// Tint used while released: white at alpha 100/255.
    /// </summary>
    public Color abc = new Color(1f, 1f, 1f, 100f / 255f);
    public string nowClicked = "Right";

    void Awake()
    {
        InitEventsSystem();
        startToCheck();
    }

    void startToCheck()
    {
        controller = PlayerPrefs.GetInt("controllerSettings");
        // The element's name is the value the wheel receives as nowClicked.
        nowClicked = UI_Element.name;
        UpdateRect();
        SteeringWheel.arrowCheck--;
    }

    void InitEventsSystem()
    {
        // An existing EventTrigger is reused, so the new entries are appended to any already
        // there.
        EventTrigger trigger = UI_Element.gameObject.GetComponent<EventTrigger>();

        if (trigger == null)
            trigger = UI_Element.gameObject.AddComponent<EventTrigger>();

        if (trigger.triggers == null)
            trigger.triggers = new List<EventTrigger.Entry>();

        EventTrigger.Entry entry = new EventTrigger.Entry();
        EventTrigger.TriggerEvent callback = new EventTrigger.TriggerEvent();
        UnityEngine.Events.UnityAction<BaseEventData> call = new UnityEngine.Events.UnityAction<BaseEventData>(PressEventArrow);
        callback.AddListener(call);

        entry.eventID = EventTriggerType.PointerDown;
        entry.callback = callback;
        trigger.triggers.Add(entry);

        //Second
        entry = new EventTrigger.Entry();
        callback = new EventTrigger.TriggerEvent();
        call = new UnityEngine.Events.UnityAction<BaseEventData>(ReleaseEventArrow);
        callback.AddListener(call);

        entry.eventID = EventTriggerType.PointerUp;
        entry.callback = callback;
        trigger.triggers.Add(entry);

    }

    public void PressEventArrow(BaseEventData eventData)
    {
        UI_Element.GetComponent<Image>().color = new Color(255, 255, 255, 255);
        master.wheelBeingHeld = true;
        master.nowClicked = nowClicked;
    }

    public void ReleaseEventArrow(BaseEventData eventData)
    {
        UI_Element.GetComponent<Image>().color = abc;
        master.wheelBeingHeld = false;
        // Releasing clears the wheel's selection to an empty string.
        master.nowClicked = string.Empty;
    }

    void Update()
    {
        // Outside play the element is hidden and nothing else in Update runs.
        if(RotateToPoint.gameStart)
        {
            UI_Element.gameObject.SetActive(true);
        }
        else
        {
            UI_Element.gameObject.SetActive(false);
            return;
        }

        // Arrows share the counter, so a value of 2 allows two rereads before it drops to 0.
        if (SteeringWheel.arrowCheck >= 1)
            startToCheck();

        // Update re-shows the element each frame during play, so this hides it again when the
        // setting is not 1.
        if (controller != 1 && UI_Element.gameObject.activeInHierarchy)
            UI_Element.gameObject.SetActive(false);

    }

    void UpdateRect()
    {
        if (controller != 1)
        {
            if (UI_Element.gameObject.activeInHierarchy)
                UI_Element.gameObject.SetActive(false);
        }
        else
        {
            if (!UI_Element.gameObject.activeInHierarchy)
                UI_Element.gameObject.SetActive(true);
        }
    }
}
