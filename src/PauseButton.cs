/*
 * Pauses and resumes the game through static state that other scripts share, with _self pointing
 * at the instance that woke last. keyPause toggles: the first call freezes time and shows the
 * pause panel, and the next starts a three-second countdown. Update runs that countdown on
 * unscaled time, then restores the time scale and calls notPaused. hideButton freezes time without
 * the panel and marks the countdown to brake the selected car when it ends.
 */
using UnityEngine;
using EVP;

public class PauseButton : MonoBehaviour {
	public static PauseButton _self;
	public GameObject[] buttons;
	public static GameObject _pausePanel;
	public static bool _pauseStatus = false;
	public bool startCounter = false;
	public bool damageortime = false;
	public float counterTimer = 3.0f;

	void Awake () {
		_self = this;
		_pauseStatus = false;
		startCounter = false;
		buttons [1].SetActive (false);
	}
	

	void Start(){
		_pauseStatus = false;
		startCounter = false;
		_pausePanel = buttons [0];
		buttons [1].SetActive (false);
	}

	public void Paused(){
		keyPause ();
	}

	public static void hideButton(){
		_self.GetComponent<UnityEngine.UI.Image> ().enabled = false;
		_self.damageortime = true;
		_pauseStatus = true;
		_self.transform.parent.GetComponent<Animator> ().SetBool ("showPause", false);
		Time.timeScale = 0.0f;
	}

	public static void keyPause(){
	if (_pauseStatus == true) {
			_self.startCounter = true;
			_self.transform.parent.GetComponentInChildren<InGameAdServices> ().showMe = false;
			_self.transform.parent.GetComponent<Animator> ().SetBool ("showPause", false);
			_self.transform.parent.GetComponent<Animator> ().SetTrigger ("counterStart");
		} else {
			_self.transform.parent.GetComponentInChildren<InGameAdServices>().showMe = true;
			_self.GetComponent<UnityEngine.UI.Image> ().enabled = false;
			_self.transform.parent.GetComponent<Animator> ().SetBool ("showPause", true);
			soundChecker.changeSoundStatus ();
			Time.timeScale = 0.0f;
			_pauseStatus = true;
		}
	}

	void Update() {
		if (startCounter) {
			if (counterTimer <= 0){
				if (damageortime){
					InGameCarChooser.selectedCar.GetComponent<VehicleController>().brakeVehicle(0);
				}
				damageortime = false;
				startCounter = false;
				counterTimer = 3f;
				Time.timeScale = 1f;
				notPaused ();
			}else{
				// Unscaled time is needed because timeScale stays 0 during the countdown, so
				// scaled deltaTime would never bring the timer to zero.
				counterTimer -= Time.unscaledDeltaTime;
			}
		}
	}

	public static void notPaused(){
		_self.notPausednonStatic ();
	}

	public void notPausednonStatic(){
		GetComponent<UnityEngine.UI.Image> ().enabled = true;
		soundChecker.changeSoundStatus ("soundSettings");
		soundChecker.changeSoundStatus ("soundSettings2");
		_pauseStatus = false;
	}
	
	void OnApplicationFocus(bool focusStatus){
		if (!focusStatus){
			Debug.Log (RotateToPoint.notPauseScreen);
		}

		// Losing focus during play resets any running countdown and then calls keyPause with
		// _pauseStatus false, which pauses the game. RotateToPoint.notPauseScreen suppresses this.
		if (!RotateToPoint.notPauseScreen && !focusStatus && !_pauseStatus){
			notPaused();
			_pauseStatus = false;
			startCounter = false;
			counterTimer = 3f;
			keyPause();
		}
	}
}
