/*
 * Runs the main menu as a small page state machine around the static nowPage, mirrored into
 * unityAdsME.Instance.currentLevel. Each page button records the old page, collapses everything
 * back through turnMainMenu, then activates its own panel and reports the screen name for
 * tracking. Back and Escape return to the main page or, from there, ask exitSystem to quit. Awake
 * seeds default preferences and picks the page to reopen, and Start replays it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour 
{
	public RectTransform mainMenuChild,settingsMenuChild,carSelectMenuChild, selectModesMenuChild, goldStoreMenuChild;
	public GameObject mainCam;
	/// <summary>
	/// Static, so it keeps its value across scene loads; Start overwrites it through turnMainMenu.
	/// </summary>
	public static string nowPage = "MainMenu";
	public mainMenuExit exitSystem;
	public trackingService trackingEvents;
    public ArrayList headers;
	public string oldPage = "";

	public void PlayButton(){
		// oldPage is captured before turnMainMenu runs, because turnMainMenu itself resets nowPage
		// to MainMenu.
		oldPage = nowPage;
		turnMainMenu (false);
		nowPage = "CarSelect";
		unityAdsME.Instance.currentLevel = nowPage;

		mainMenuChild.GetComponent<Animator>().SetBool("showMenu",false);

		carSelectMenuChild.gameObject.SetActive (true);
		carSelectMenuChild.GetComponent<Animator>().SetBool("showMenu",true);
		TrackingNow();
	}

	public void LanguageButton(){
		Application.LoadLevel (22);
	}

	public void Settings(){
		oldPage = nowPage;
		turnMainMenu (false);
		nowPage = "Settings";
		unityAdsME.Instance.currentLevel = nowPage;

		mainMenuChild.GetComponent<Animator>().SetBool("showMenu",false);
		settingsMenuChild.gameObject.SetActive (true);
		settingsMenuChild.GetComponent<Animator>().SetBool("showMenu",true);
		settingsMenuChild.GetComponent<Animator>().SetBool("settingsMenu",true);
		TrackingNow();
	}

	public void Shop(){
		// Opening the store is refused while any of unityAdsME's showme, popupStatus or
		// waitForSync flags is set.
		if (unityAdsME.showme == true || unityAdsME.Instance.popupStatus == true || unityAdsME.waitForSync == true ){
			return;
		}

		oldPage = nowPage;
		turnMainMenu (false);
		nowPage = "Shop";
		unityAdsME.Instance.currentLevel = nowPage;
		
		mainMenuChild.GetComponent<Animator>().SetBool("showMenu",false);
		goldStoreMenuChild.gameObject.SetActive (true);
		goldStoreMenuChild.GetComponent<Animator>().SetBool("showMenu",true);
		goldStoreMenuChild.GetComponent<Animator>().SetBool("settingsMenu",true);
		TrackingNow();
	}
    
	public void ExitButton(){
		PlayerPrefs.Save ();
		Application.Quit ();
	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)){
			Back();
		}
	}

	/// <summary>
	/// From the main page this asks to quit unless showMoreApps is set. From any other page it
	/// returns to the main page without reopening the previous one, since turnOld defaults to
	/// false.
	/// </summary>
	public void Back(){
		if (nowPage == "MainMenu"){
			if (unityAdsME.showMoreApps == false){
				exitSystem.sendQuitGame();
			}
		}else{
			turnMainMenu(true);
		}
	}

	public void SelectModes(){
		// oldPage is fixed to CarSelect rather than the current page, so a later
		// turnMainMenu(true) reopens car selection.
		oldPage = "CarSelect";
		turnMainMenu (false);
		nowPage = "SelectModes";
		unityAdsME.Instance.currentLevel = nowPage;
		
		mainMenuChild.GetComponent<Animator>().SetBool("showMenu",false);
		selectModesMenuChild.gameObject.SetActive (true);
		selectModesMenuChild.GetComponent<Animator>().SetBool("settingsMenu",true);
		selectModesMenuChild.GetComponent<Animator>().SetBool("showMenu",true);
		TrackingNow();
	}

	public void SelectLevel(){
		MadLevelManager.MadLevel.LoadLevelByName("LevelMode");
	}

	public void TrackingNow(){
		trackingEvents.instancer();
        trackingEvents.googleInstance.SetOnTracker(Fields.SCREEN_NAME, nowPage);
	}

	/// <summary>
	/// Clears the animator flags of every open submenu, resets the page to MainMenu and deactivates
	/// all submenu objects. With turnOld it then reopens oldPage through that page's own handler,
	/// which records oldPage anew.
	/// </summary>
	public void turnMainMenu(bool turnOld = false){
		if (settingsMenuChild.gameObject.activeInHierarchy){
			settingsMenuChild.GetComponent<Animator>().SetBool("showMenu",false);
			settingsMenuChild.GetComponent<Animator>().SetBool("settingsMenu",false);
		}

		if (carSelectMenuChild.gameObject.activeInHierarchy){
			carSelectMenuChild.GetComponent<Animator>().SetBool("showMenu",false);
		}

		if (selectModesMenuChild.gameObject.activeInHierarchy){
			selectModesMenuChild.GetComponent<Animator>().SetBool("showMenu",false);
			selectModesMenuChild.GetComponent<Animator>().SetBool("settingsMenu",false);
		}

		if (goldStoreMenuChild.gameObject.activeInHierarchy){
			goldStoreMenuChild.GetComponent<Animator>().SetBool("showMenu",false);
			goldStoreMenuChild.GetComponent<Animator>().SetBool("settingsMenu",false);
		}
		nowPage = "MainMenu";
		unityAdsME.Instance.currentLevel = nowPage;
		mainMenuChild.GetComponent<Animator>().SetBool("showMenu",true);
		hideSubMenus();

		// Example: MadLevel arguments of Shop make Awake set oldPage to Shop. Start's call then
		// reaches this branch and sets nowPage to SelectLevel before calling Shop, so Shop records
		// SelectLevel as its old page.
		if (turnOld == true && oldPage != ""){
			if (oldPage == "Settings"){
				Settings ();
			}else if (oldPage == "CarSelect"){
				PlayButton();
			}else if (oldPage == "SelectModes"){
				SelectModes();
			}else if (oldPage == "SelectLevel"){
				SelectLevel();
			}else if (oldPage == "Shop"){
				nowPage = "SelectLevel";
				Shop();
			}
		}	
	}
	
	void hideSubMenus(){
		settingsMenuChild.gameObject.SetActive (false);
		carSelectMenuChild.gameObject.SetActive (false);
		selectModesMenuChild.gameObject.SetActive (false);
		goldStoreMenuChild.gameObject.SetActive (false);
	}

	void Awake(){
		// Defaults are written only for missing keys, so saved choices survive; the firstRun key
		// grants the starting 1000 gold a single time.
		if (!PlayerPrefs.HasKey ("soundSettings2")) {
			PlayerPrefs.SetInt("soundSettings2",100);
		}
		
		if (!PlayerPrefs.HasKey ("soundSettings")) {
			PlayerPrefs.SetInt("soundSettings",25);
		}
		
		if (!PlayerPrefs.HasKey ("controllerSettings")) {
			PlayerPrefs.SetInt("controllerSettings",1);
		}
		if (!PlayerPrefs.HasKey("firstRun")){
			PlayerPrefs.SetInt("firstRun",1);
			PlayerPrefs.SetInt ("PlayerGold",1000);
         }

		if (MadLevelManager.MadLevel.arguments == ""){
			oldPage = "MainMenu";
		}else{
			oldPage = MadLevelManager.MadLevel.arguments;
		}
	}
	
	
	void Start(){
		// The animators are enabled before turnMainMenu sets their bools.
		mainMenuChild.GetComponent<Animator>().enabled = true;
		settingsMenuChild.GetComponent<Animator>().enabled = true;
		carSelectMenuChild.GetComponent<Animator>().enabled = true;
		selectModesMenuChild.GetComponent<Animator>().enabled = true;
		goldStoreMenuChild.GetComponent<Animator>().enabled = true;
		turnMainMenu (true);
	}
}
