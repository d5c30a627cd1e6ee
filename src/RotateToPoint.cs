/*
 * Runs a timed checkpoint race. It keeps statics for the remaining time, the remaining damage and
 * the current waypoint, and points an on-screen arrow at the current target. A run ends on
 * timeout, on full damage or at the last checkpoint. Start resets those statics and shows an
 * interstitial ad, and the ad's close or load-failure handler clears notPauseScreen. While both
 * gameStart and timeStart are set, LateUpdate counts time down, turns the car's deformation into
 * damage through fDamageLeft and steers the arrow through fixArrow; checkpointDone then either
 * advances the target through targetChange or hands the results to scoreTips.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class RotateToPoint : MonoBehaviour {
/// <summary>
/// Index into wayPointSystem.transforms of the current target; fixArrow only shows the wrong-way
/// indicator once it is above 0.
/// </summary>
public static int currentWayPoint;
public GameObject textureGameObject;
public Transform target;
public Camera cam;
public RectTransform checkPointNot;
public RectTransform rewardNot;
public RectTransform timeTimerText;
public RectTransform DamageLeftText;
public RectTransform ingameMenus;
public Animator garageAnimator;
public static bool timeStart;
public static bool gameStart;
/// <summary>
/// Seconds left in the run, and damage left out of 100; both are statics that outlive the
/// component, so Start puts them back each run.
/// </summary>
public static float timeLeft = 60f;
public static int damageLeft = 100;
public static RotateToPoint Instance { get; private set; }

	/// <summary>
	/// distanceCalc is the distance in world units at which the arrow stops rotating and parks over
	/// the target; frameLimit is the seconds left in the repair window that Update counts down.
	/// </summary>
	private float distanceCalc = 20f, frameLimit = 3f;
	/// <summary>
	/// 0 while the arrow is in its far, rotating mode and 1 while it is parked over the target, so
	/// each switch runs its one-time steps once.
	/// </summary>
	private int distanceChange;
	/// <summary>
	/// While set, LateUpdate zeroes the car's totalDeform before reading it, so crashes in that
	/// window cause no damage.
	/// </summary>
	public static bool newRepair;
	private EVP.VehicleDamage damagedCar;
	private string timerString = string.Empty, damageString = string.Empty;
	/// <summary>
	/// Set on the first running frame once the timer and damage panels are shown; it also stops the
	/// garage door being reopened.
	/// </summary>
	private bool showLeft;
	public static bool notPauseScreen;
	private wayTextures wayText;
	public static bool freeMode;
	public Color[] myColor;
	private Animation textureAnimation;
	private Animator checkpointAnimator;
	private Text timerTexter, damageTexter;
	/// <summary>
	/// Makes checkpointDone close the garage only on the first checkpoint it handles.
	/// </summary>
	private bool garageClose;
	private Rigidbody fixBody;

	void Awake(){
		// fixArrow reads wayText before the timer starts, so it is found while the arrow is active.
		wayText = textureGameObject.GetComponentInChildren<wayTextures>();
		// In "ChildMode" the component disables itself before Start, so it never resets the statics;
		// Instance is still assigned, because moveCamera's start goes through targetChange.
		Instance = this;
		if(MadLevelManager.MadLevel.arguments == "ChildMode"){
			gameObject.GetComponent<RotateToPoint>().enabled = false;
		}
		else{
			notPauseScreen = true;
		}
	}

	void Start () {
		Instance = this;
		// Mode 0 also parents the arrow to the camera, so it keeps its screen position from then
		// on.
		arrowResize(0);
		timeStart = false;
		gameStart = false;
		timeLeft = 60f;
		damageLeft = 100;
		currentWayPoint = 0;
		showLeft = false;
		garageAnimator.SetBool("doorOpen", false);
		if(timerTexter == null){
			timerTexter = timeTimerText.GetComponent<Text>();
		}
		if(damageTexter == null){
			damageTexter = DamageLeftText.GetComponent<Text>();
		}
		// The localized strings keep an "xx" placeholder that each refresh replaces; damageLeft
		// 100 gives "Damage Left : 100%".
		damageString = mainLang.gL("damageLeft", "Damage Left : xx%");
		timerString = mainLang.gL("timeLeft", "Time Left : xx%");
		damageTexter.text = damageString.Replace("xx", damageLeft.ToString());
		timerTexter.text = timerString.Replace("xx", ((int)timeLeft).ToString());
		// Load failure and close both run the same handler, so the pause flag is cleared whether
		// or not the ad is shown.
		UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialClosed;
		UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;
		UM_AdManager.ShowInterstitialAd();
	}

	void HandleOnInterstitialClosed(){
		notPauseScreen = false;
		UM_AdManager.ResetActions();
	}
	
	/// <summary>
	/// Static entry that works through Instance, so Awake must have run. It hides the arrow and
	/// refreshes it once with fixArrow. If the timer is running, targetInvoker shows the arrow
	/// again 0.2 s later; otherwise the arrow is turned straight at the target at once.
	/// </summary>
	public static void targetChange(Transform fTarget){
		fTarget.gameObject.SetActive(true);
		Instance.target = fTarget;
		Instance.textureGameObject.SetActive(false);
		fTarget.gameObject.SetActive(true);
		Instance.fixArrow();
		if(timeStart){
			Instance.StartCoroutine(Instance.targetInvoker(fTarget));
		}
		else{
			Instance.textureGameObject.transform.rotation = Quaternion.LookRotation(fTarget.transform.position - Instance.transform.position);
		}
	}

	IEnumerator targetInvoker(Transform fTarget){
		yield return new WaitForSeconds(0.2f);
		textureGameObject.SetActive(true);
	}

	/// <summary>
	/// Looks the localized template up again instead of using the cached damageString, so it also
	/// works before Start has filled that.
	/// </summary>
	public static void updateDamage(){
		Instance.damageTexter.text = mainLang.gL("damageLeft", "Damage Left : xx%").Replace("xx", damageLeft.ToString());
		notPauseScreen = false;
	}

	/// <summary>
	/// Maps raw deformation to damage points. Below 10 becomes a random 15 to 23, above 40 becomes
	/// 25 to 38, because the int Range excludes its maximum, and 10 to 40 is kept. Free mode halves
	/// the result, which is truncated to int before it is subtracted. For example, deform 50 gives
	/// perhaps 30, or 15 in free mode.
	/// </summary>
	public void fDamageLeft(float damage){
		if(damage < 10){
			damage = UnityEngine.Random.Range(15, 24);
		}
		else if(damage > 40){
			damage = UnityEngine.Random.Range(25, 39);
		}
		if(freeMode){
			damage *= 0.5f;
		}
		if(damage > 0 && damage < 1f){
			damage = UnityEngine.Random.Range(1, 3);
		}
		damageLeft -= (int)damage;
		// Damage is clamped at 0 and the run ends; the Animator bool "damageLeft" makes the menu
		// and the ad flag fire only once.
		if(damageLeft <= 0){
			damageLeft = 0;
			if(!ingameMenus.GetComponent<Animator>().GetBool("damageLeft")){
				ingameMenus.GetComponentInChildren<InGameAdServices>().showMe = true;
				damageTexter.text = damageString.Replace("xx", damageLeft.ToString());
				timerTexter.text = timerString.Replace("xx", ((int)timeLeft).ToString());
				ingameMenus.GetComponent<Animator>().SetBool("damageLeft", true);
			}
			damageTexter.text = damageString.Replace("xx", damageLeft.ToString());
			gameStart = false;
			notPauseScreen = true;
			PauseButton.hideButton();
		}
		damageTexter.text = damageString.Replace("xx", damageLeft.ToString());
		// Any damage opens a 0.5 s repair window, in which further deformation is discarded, and
		// plays the Crash trigger.
		if(damage > 0){
			newRepair = true;
			frameLimit = 0.5f;
			checkpointAnimator.SetTrigger("Crash");
		}
	}

	/// <summary>
	/// Picks the banner colour from myColor by item name, which needs at least three entries. An
	/// unknown name keeps new Color(), which is all zero and so transparent.
	/// </summary>
	public void rewardedItem(String itemName){
		Image rewardImage = rewardNot.GetComponent<Image>();
		Color myColorBack = new Color();
		if(itemName == "Timer"){
			myColorBack = myColor[0];
		}
		else if(itemName == "Repair"){
			myColorBack = myColor[1];
		}
		else if(itemName == "Free Mod Gem"){
			itemName = "Free Mode Gem";
			myColorBack = myColor[2];
		}
		rewardImage.color = myColorBack;
		rewardNot.GetComponentInChildren<Text>().text = mainLang.gL("isPicked", "xx is Picked!").Replace("xx", itemName);
		rewardNot.parent.GetComponent<Animator>().SetTrigger("rewardPot");
	}

	void animatorDisable(){
		garageAnimator.enabled = false;
	}
	
	/// <summary>
	/// The UI lookups are cached lazily here, because LateUpdate can run before they are needed.
	/// </summary>
	void LateUpdate(){
		if(checkpointAnimator == null){
			checkpointAnimator = checkPointNot.parent.GetComponent<Animator>();
		}
		if(timerTexter == null){
			timerTexter = timeTimerText.GetComponent<Text>();
		}
		if(damageTexter == null){
			damageTexter = DamageLeftText.GetComponent<Text>();
		}
		// Opens the garage door once the game has started but before the clock runs.
		if(!showLeft && gameStart && garageAnimator.isActiveAndEnabled && !timeStart && !garageAnimator.GetBool("doorOpen")){
			garageAnimator.SetBool("doorOpen", true);
		}
		if(gameStart && timeStart){
			timeLeft -= Time.deltaTime;
			if(!showLeft){
				timerTexter.transform.parent.gameObject.SetActive(true);
				DamageLeftText.transform.parent.gameObject.SetActive(true);
				showLeft = true;
			}
			if(wayText == null && !freeMode){
				wayText = textureGameObject.GetComponentInChildren<wayTextures>();
			}
			// On timeout the run ends and is reported to trackingService when one exists; the
			// "timeOut" Animator bool keeps the menu from being triggered twice.
			if(timeLeft <= 0){
				timerTexter.text = mainLang.gL("timeOut", "Out of Time!");
				gameStart = false;
				notPauseScreen = true;
				PauseButton.hideButton();
				if(trackingService.Instance != null){
					trackingService.finishLevel(MadLevelManager.MadLevel.currentLevelName, "Out of Time");
				}
				if(!ingameMenus.GetComponent<Animator>().GetBool("timeOut")){
					ingameMenus.GetComponentInChildren<InGameAdServices>().showMe = true;
					damageTexter.text = damageString.Replace("xx", damageLeft.ToString());
					ingameMenus.GetComponent<Animator>().SetBool("timeOut", true);
				}
			}
			else{
				if(damagedCar == null){
					damagedCar = InGameCarChooser.selectedCar.GetComponent<EVP.VehicleDamage>();
				}
				// Inside a repair window the deformation is wiped first, so the check below sees 0
				// and applies no damage.
				if(newRepair){
					damagedCar.totalDeform = 0f;
				}
				if(damagedCar != null && damagedCar.totalDeform > 0){
					fDamageLeft(damagedCar.totalDeform); 
					damagedCar.totalDeform = 0f;
				}
				timerTexter.text = timerString.Replace("xx", ((int)timeLeft).ToString());
				if(!freeMode && gameStart && target != null){
					fixArrow();
				}
			}
		}
	}
	
	/// <summary>
	/// Tests whether the target lies behind the car in its local space: a negative z means wrong
	/// way. The arrow only moves while the body has angular velocity. When the target is farther
	/// than distanceCalc, the arrow rotates toward it by at most 5 radians per second, about 0.083
	/// rad per frame at 60 fps. When it is nearer, the arrow is parked over the target at height
	/// 5.3 and its animation plays.
	/// </summary>
	public void fixArrow(){
		if(fixBody == null){
			fixBody = GetComponent<Rigidbody>();
		}
		var rotationVector = fixBody.angularVelocity.normalized;
		var relative = target.transform.position - transform.position;
		var localRelative = transform.InverseTransformDirection(relative);
		if(localRelative.normalized.z < 0){
			if(currentWayPoint > 0){
				wayText.wrongWay();
			}
		}
		else{
			wayText.defaultWay();
		}
		if(rotationVector.sqrMagnitude > 0){
			if(textureAnimation == null){
				textureAnimation = textureGameObject.transform.GetComponentInChildren<Animation>();
			}
			float distantTo = Vector3.Distance(target.transform.position, transform.position);
			if(distantTo > distanceCalc){
				// On coming back from parked mode, this stops the animation, puts the arrow back
				// at its screen spot with arrowResize(1), which does not reparent it, and clears
				// the child offset.
				if(distanceChange == 1){
					if(textureAnimation.isPlaying){
						textureAnimation.Stop();
						textureGameObject.transform.GetChild(0).transform.localPosition = Vector3.zero;
					}
					arrowResize(1);
					textureGameObject.transform.GetChild(0).transform.localPosition = Vector3.zero;
					distanceChange = 0;
				}
				float step = 5f * Time.deltaTime;
				Vector3 newDir = Vector3.RotateTowards(textureGameObject.transform.forward, relative, step, 0.0f);
				if(Quaternion.Euler(newDir) != textureGameObject.transform.rotation){
					textureGameObject.transform.rotation = Quaternion.LookRotation(newDir);
				}
			}
			else{
				Vector3 targetPosition = target.transform.position;
				targetPosition.y = 5.3f;
				textureGameObject.transform.position = targetPosition;
				if(distanceChange == 0 && !textureAnimation.isPlaying){
					textureAnimation.Play();
				}
				distanceChange = 1;
			}
		}
	}

	/// <summary>
	/// The repair countdown below only runs while gameStart is set, so it pauses while a tipped car
	/// waits for downUp.
	/// </summary>
	void Update(){
		if(gameStart){
			// isTippedOver is true when the roll is between 70° and 295°, i.e. the car has tipped
			// over. Input is paused, deformation is discarded and the car is reset 0.5 s later by
			// downUp.
			if(isTippedOver()){
				gameStart = false;
				newRepair = true;
				frameLimit = 1f;
				Invoke("downUp", 0.5f);
			}
			if(newRepair){
				// When the window runs out, newRepair is cleared and frameLimit is set back to 2
				// for the next window.
				if(frameLimit <= 0){
					newRepair = false;
					frameLimit = 2f;
				}
				else{
					frameLimit -= Time.deltaTime;
				}
			}
		}
	}

	/// <summary>
	/// Asks the car's input component to reset and restarts play; CancelInvoke drops any downUp
	/// calls still queued.
	/// </summary>
	public void downUp(){
		InGameCarChooser.selectedCar.gameObject.GetComponent<EVP.VehicleStandardInput>().m_doReset = true;
		gameStart = true;
		CancelInvoke("downUp");
	}

	bool isTippedOver(){
		bool tipped = true;
		if(transform.eulerAngles.z > 295f){
			tipped = false;
		}
		if(transform.eulerAngles.z < 70f){
			tipped = false;
		}
		return tipped;
	}

	/// <summary>
	/// Places the arrow at the horizontal centre, at 80% of the screen height and 4 units in front
	/// of the camera; on 1920×1080 the screen point is (960, 864, 4).
	/// </summary>
	void arrowResize(int mode){
		int screenHeight = Screen.height;
		int screenWidth = Screen.width;
		Vector3 textureSetPosition = new Vector3(screenWidth / 2f,screenHeight / 2f * 1.6f,4);
		textureGameObject.transform.localPosition = Vector3.zero;
		textureGameObject.transform.eulerAngles = new Vector3(0,0,0);
		textureGameObject.transform.position = cam.ScreenToWorldPoint(textureSetPosition);
		if(wayText != null){
			wayText.transform.localRotation = Quaternion.Euler(Vector3.zero);
			wayText.transform.rotation = Quaternion.Euler(Vector3.zero);
		}
		if(mode == 0){
			textureGameObject.transform.SetParent(cam.transform);
		}
	}

	/// <summary>
	/// On the first checkpoint it handles, the garage door is snapped shut at animator speed 200
	/// and the animator is disabled 0.2 s later.
	/// </summary>
	public void checkpointDone(int checkpointId){
		if(!garageClose){
			garageAnimator.speed = 200f;
			garageAnimator.SetBool("doorOpen", false);
			garageClose = true;
			Invoke("animatorDisable", 0.2f);
		}
		int fCheckIndis = checkpointId+1;
		// Reaching index totalTransforms ends the run, stops the clock and hands the remaining
		// damage and time to scoring. Otherwise the next waypoint becomes the target and 20 s are added.
		if(fCheckIndis >= wayPointSystem.totalTransforms){
			gameStart = false;
			textureGameObject.SetActive(false);
			timerTexter.transform.parent.gameObject.SetActive(false);
			DamageLeftText.transform.parent.gameObject.SetActive(false);
			scoreTips scoreTip = ingameMenus.GetComponent<scoreTips>();
			scoreTip.damageLeft = damageLeft;
			scoreTip.timer = timeLeft;
			scoreTip.waypointCount = wayPointSystem.totalTransforms;
			cam.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.heightDamping = 0.1f;
			cam.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.rotationDamping = 0.2f;
			InGameCarChooser.selectedCar.GetComponent<EVP.VehicleController>().centerOfMass.localRotation = Quaternion.Euler(new Vector3(0f,180f,0f));
			// startCalc runs last, after the damage, time and waypoint count have been copied into
			// scoreTip.
			scoreTip.startCalc();
		}
		else{
			currentWayPoint = fCheckIndis;
			targetChange(wayPointSystem.transforms[fCheckIndis]);
			// Each checkpoint reached adds 20 s, so 12.5 s left becomes 32.5 s.
			timeLeft += 20f;
			checkpointAnimator.SetTrigger("CheckPoint");
		}
	}
}
