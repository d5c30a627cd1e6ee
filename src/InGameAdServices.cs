/*
 * Shows two child ad widgets only while the game is paused and a unityAdsME service exists in the
 * scene. Awake looks the service up, Start switches this object off when it is missing, and Update
 * re-evaluates the widgets every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameAdServices : MonoBehaviour {
	private unityAdsME adsMeService;
	public bool showMe = false;
	public bool adsShower = false;
	
	void Awake(){
		adsMeService = FindObjectOfType(typeof(unityAdsME)) as unityAdsME;
		if (adsMeService == null){
			adsShower = false;
		}else{
			adsShower = true;
		}
	}

	void Start () {
		if (!adsShower){
			this.gameObject.SetActive(false);
			this.enabled = false;
			return;
		}
		
		this.transform.GetChild(0).gameObject.SetActive(false);
		this.transform.GetChild(1).gameObject.SetActive(false);
		
		unityAdsME.getCoin(false);
	}
	
	void Update () {
		if (adsShower){
			// All three must hold at once: the service allows in-game display, no sync is pending,
			// and PauseButton has set showMe.
			if (adsMeService.inGameShow && !unityAdsME.waitForSync && showMe){
				this.transform.GetChild(0).gameObject.SetActive(true);
				this.transform.GetChild(1).gameObject.SetActive(true);
			}else{
				this.transform.GetChild(0).gameObject.SetActive(false);
				this.transform.GetChild(1).gameObject.SetActive(false);
			}
			adsMeService.GetComponent<Animator>().enabled = true;
		}
		
	}
	
	public void getVideo(){
		adsMeService.getFreeCoin();
	}
}
