/*
 * Turns player input into a steering value for one of three schemes, chosen by the stored
 * controllerSettings preference: 0 is a draggable on-screen wheel, 1 is arrow buttons and 2 is
 * device tilt. startAndCheck runs from Awake and can be called again. It picks the UI element and
 * its rates, wires pointer events for the wheel and finds the wheel's screen centre. Pointer
 * events and the arrows change wheelAngle, Update eases it back to zero when the wheel is not
 * held, and GetClampedValue reports it as a fraction of maximumSteeringAngle, or reports the tilt
 * reading.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class SteeringWheel : MonoBehaviour {
	public RectTransform UI_Element;
	private RectTransform rectT;
	private Vector2 centerPoint;
	public Camera uiCamera;
	private float wheelAngle, wheelPrevAngle;
	public bool wheelBeingHeld;
	public float maximumSteeringAngle = 200f;
	public float wheelReleasedSpeed = 200f;
	public float arrowTurnSpeed = 250f;
	/// <summary>
	/// Faded white at an alpha of 100/255, shown whenever the wheel is not held.
	/// </summary>
	public Color abc = new Color(1f, 1f, 1f, 100f / 255f);
	public RectTransform controlOtherPad, otherPad;
	public DeviceOrientation nowOr;
	private int controller;
	private bool gameStart;
	private bool wheelEvents;
	public string nowClicked = string.Empty;
	/// <summary>
	/// Sign, +1 or -1, applied to the tilt reading; FixedUpdate sets it when the landscape
	/// orientation changes.
	/// </summary>
	private int carpan = 1;  
	public static int arrowCheck = -1;
	public static int gasCheck = -1;
	
	/// <summary>
	/// Tilt returns carpan times acceleration.x. The arrow scheme turns by nowClicked on every
	/// call, then clamps, so the angle moves once per call. With max 250 and angle 125 the result
	/// is 0.5. The wheel scheme divides an angle that DragEvent has already clamped.
	/// </summary>
	public float GetClampedValue(){
		if(controller == 2){
			return carpan * Input.acceleration.x;
		}
		else{
			if(controller == 1){
				if(nowClicked == "Left"){
					wheelAngle -= arrowTurnSpeed * Time.deltaTime;
				}
				else if(nowClicked == "Right"){
					wheelAngle += arrowTurnSpeed * Time.deltaTime;
				}
				if(wheelAngle > maximumSteeringAngle){
					wheelAngle = maximumSteeringAngle;
				}
				else if(wheelAngle < -maximumSteeringAngle){
					wheelAngle = -maximumSteeringAngle;
				}
				return wheelAngle / maximumSteeringAngle;
			}
			else{
				return wheelAngle / maximumSteeringAngle;
			}
		}
	}
	
	public float GetAngle(){
		return wheelAngle;
	}

void Awake () {
	controller = PlayerPrefs.GetInt("controllerSettings");
	startAndCheck();
}

void Start(){}

public void startAndCheck(){
		controller = PlayerPrefs.GetInt("controllerSettings");
		// Fixed values, so every call gives max 250, turn 200, release 230.
		if(controller == 1){
			UI_Element = controlOtherPad;
			maximumSteeringAngle = 250f;
			arrowTurnSpeed = 200f;
			wheelReleasedSpeed = 230f;
		}
		else if(controller == 0){
			UI_Element = otherPad;
			maximumSteeringAngle = 300f;
			arrowTurnSpeed = 250f;
			wheelReleasedSpeed = 350f;
			// The event entries are added to the trigger on the first call only.
			if(!wheelEvents){
				InitEventsSystem();
				wheelEvents = true;
			}
		}
		if (controller == 2 && UI_Element.gameObject.activeInHierarchy){
			UI_Element.gameObject.SetActive(false);
			otherPad.gameObject.SetActive(false);
			controlOtherPad.gameObject.SetActive(false);
		}
		if (controller != 2 && !UI_Element.gameObject.activeInHierarchy){
			UI_Element.gameObject.SetActive(true);
		}
		// Leaves only UI_Element visible when controlOtherPad is also showing; UI_Element is
		// reactivated last, so it stays on even when it is one of the pads just hidden.
		if(controlOtherPad.gameObject.activeInHierarchy && UI_Element.gameObject.activeInHierarchy){
			otherPad.gameObject.SetActive(false);
			controlOtherPad.gameObject.SetActive(false);
			UI_Element.gameObject.SetActive(true);
		}
		arrowCheck = 2;
		gasCheck = 2;
		// rectT must be set before UpdateRect, which reads its corners.
		rectT = UI_Element;
		UpdateRect();
	}

	/// <summary>
	/// Only for tilt after the game starts. On each change between the two landscape orientations,
	/// carpan is recomputed from the sign of -acceleration.y; normalizing does not change that
	/// sign. nowOr records the orientation, so each change is handled once.
	/// </summary>
	void FixedUpdate(){
		if(controller == 2 && gameStart){
			if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight){
				if(nowOr != Input.deviceOrientation){
						Vector3 dir2 = Input.acceleration;
						dir2.z = dir2.x;
						dir2.x = -dir2.y;
						if (dir2.sqrMagnitude > 1)
							dir2.Normalize();
						if(dir2.x > 0){
							carpan = 1;
						}
						else if(dir2.x < 0){
							carpan = -1;
						}
						if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft){
							nowOr = Input.deviceOrientation;
						}
						else if(Input.deviceOrientation == DeviceOrientation.LandscapeRight){
							nowOr = Input.deviceOrientation;
						}
				}
			}
		}
	}
	
	/// <summary>
	/// gameStart is latched once RotateToPoint.gameStart is seen. Until then the UI is hidden and
	/// the early return skips the spring-back.
	/// </summary>
	void Update () {
		if(!gameStart && RotateToPoint.gameStart){
			gameStart = true;
		}
		if(gameStart){
			if (controller == 2 && UI_Element.gameObject.activeInHierarchy){
				UI_Element.gameObject.SetActive(false);
			}
			if (controller != 2 && !UI_Element.gameObject.activeInHierarchy){
				UI_Element.gameObject.SetActive(true);
			}
		}
		else{
			if(UI_Element.gameObject.activeInHierarchy){
				UI_Element.gameObject.SetActive(false);
				return;
			}
		}
		// Eases the angle back when the wheel is not held. At release speed 350 and 60 fps that is
		// about 5.83 per frame; an angle of 3 snaps straight to 0, because the step is larger than
		// it.
		if(!wheelBeingHeld && !Mathf.Approximately(0f,wheelAngle)){
			float deltaAngle = wheelReleasedSpeed * Time.deltaTime;
			if(Mathf.Abs(deltaAngle) > Mathf.Abs(wheelAngle)){
				wheelAngle = 0;
			}
			else if(wheelAngle > 0){
				wheelAngle -= deltaAngle;
			}
			else{
				wheelAngle += deltaAngle;
			}
		}
		if(controller == 0){
			// Vector3.back times the angle gives z = -angle, so a positive angle turns the graphic
			// clockwise.
			rectT.localEulerAngles = Vector3.back * wheelAngle;
			if(!wheelBeingHeld && abc != UI_Element.GetComponent<Image>().color){
				UI_Element.GetComponent<Image>().color = abc;
			}
		}
	}

	/// <summary>
	/// Reuses or adds the EventTrigger and registers PointerDown, Drag and PointerUp to PressEvent,
	/// DragEvent and ReleaseEvent; wheelEvents limits this to one call.
	/// </summary>
	private void InitEventsSystem()
    {
        EventTrigger trigger = UI_Element.gameObject.GetComponent<EventTrigger>();
 
        if (trigger == null)
        {
            trigger = UI_Element.gameObject.AddComponent<EventTrigger>();
        }
 
        if (trigger.triggers == null)
        {
            trigger.triggers = new System.Collections.Generic.List<EventTrigger.Entry>();
        }
 
        // Begin drag
        EventTrigger.Entry entry = new EventTrigger.Entry();
        EventTrigger.TriggerEvent callback = new EventTrigger.TriggerEvent();
        UnityAction<BaseEventData> call = new UnityAction<BaseEventData>(PressEvent);
        callback.AddListener(call);
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback = callback;
        trigger.triggers.Add(entry);
 
        entry = new EventTrigger.Entry();
        callback = new EventTrigger.TriggerEvent();
        call = new UnityAction<BaseEventData>(DragEvent);
        callback.AddListener(call);
        entry.eventID = EventTriggerType.Drag;
        entry.callback = callback;
        trigger.triggers.Add(entry);
 
        // end drag
        entry = new EventTrigger.Entry();
        callback = new EventTrigger.TriggerEvent();
        call = new UnityAction<BaseEventData>(ReleaseEvent);
        callback.AddListener(call);
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback = callback;
        trigger.triggers.Add(entry);
    }
	
	/// <summary>
	/// Converts the world corners to screen points, using corner 0 as bottom-left and corner 2 as
	/// top-right. It builds a Rect whose y is the top edge, then takes the centre as top minus half
	/// the height. Corners (100,50) and (300,250) give a centre of (200,150).
	/// </summary>
	void UpdateRect() {
		Vector3[] corners = new Vector3[4];
		rectT.GetWorldCorners(corners); 
		for (int i = 0; i < 4; i++){
			corners[i] = RectTransformUtility.WorldToScreenPoint(uiCamera, corners[i]);
		}
		Vector3 min = corners[0];
		Vector3 max = corners[2];
		float width = max.x - min.x;
		float height = max.y - min.y;
		
		Rect screenRect = new Rect(min.x, max.y, width, height);
		centerPoint = new Vector2( screenRect.x + screenRect.width*0.5f, screenRect.y - screenRect.height*0.5f );
		if(controller == 1){
			if (UI_Element.gameObject.activeInHierarchy){
				UI_Element.gameObject.SetActive(false);
			}
		}else{
			if (!UI_Element.gameObject.activeInHierarchy){
				UI_Element.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Stores the unsigned angle, 0 to 180, between up and the touch, as the base for the first
	/// drag.
	/// </summary>
	public void PressEvent(BaseEventData eventData){
		Vector2 touchPoint = ((PointerEventData)eventData).position;
		wheelBeingHeld = true;
		wheelPrevAngle = Vector2.Angle(Vector2.up, touchPoint - centerPoint);
	}
	/// <summary>
	/// The angle is unsigned, so the side of the centre picks the sign. On the right, 30 to 40
	/// turns the wheel by +10; on the left, the same change gives -10. Touches within 20 pixels of
	/// the centre do not turn the wheel, but the previous angle is still updated.
	/// </summary>
	public void DragEvent(BaseEventData eventData){
		Vector2 touchPoint = ((PointerEventData)eventData).position;
		float wheelDragAngle = Vector2.Angle(Vector2.up, touchPoint - centerPoint);
		if(Vector2.Distance(touchPoint, centerPoint) > 20f){
			if(touchPoint.x > centerPoint.x){
				wheelAngle += wheelDragAngle - wheelPrevAngle;
			}
			else{
				wheelAngle -= wheelDragAngle - wheelPrevAngle;
			}
		}
		wheelAngle = Mathf.Clamp(wheelAngle, -maximumSteeringAngle, maximumSteeringAngle);
		UI_Element.GetComponent<Image>().color = new Color(255, 255, 255, 255);
		wheelPrevAngle = wheelDragAngle;
	}
	/// <summary>
	/// Clears the hold first, then applies the last drag step, then restores the faded colour.
	/// </summary>
	public void ReleaseEvent(BaseEventData eventData){
		wheelBeingHeld = false;
		DragEvent(eventData);
		UI_Element.GetComponent<Image>().color = abc;
	}

	/// <summary>
	/// "Left" subtracts and any other string adds one frame's worth of arrowTurnSpeed, and the
	/// result is clamped to ±maximumSteeringAngle.
	/// </summary>
	public void leftArrow(string turnType){
		if(turnType == "Left"){
			wheelAngle -= arrowTurnSpeed * Time.deltaTime;
		}
		else{
			wheelAngle += arrowTurnSpeed * Time.deltaTime;
		}
		if(wheelAngle > maximumSteeringAngle){
			wheelAngle = maximumSteeringAngle;
		}
		else if(wheelAngle < -maximumSteeringAngle){
			wheelAngle = -maximumSteeringAngle;
		}
	}
}
