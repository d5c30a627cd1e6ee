/*
 * Pause-menu handlers. Three buttons reuse one confirm dialog by setting its text through mainLang
 * and a menuName on mainMenuExit before showing it. Devam closes the pause panel and hands off to
 * PauseButton's resume countdown. Start preloads interstitials and resets the time scale, and
 * scorer copies the static damage and time counters into scoreTips before starting its
 * calculation.
 */
using UnityEngine;

public class InGameMenu : MonoBehaviour {
	public RectTransform exitCanvas;
	public RectTransform confirmTexter;
	public GameObject settingsPanel;
	
	public void TekrarDene(){
		confirmTexter.GetComponent<UnityEngine.UI.Text>().text = mainLang.gL("restartConfirm","Are you sure you want to Restart?");
		// menuName is assigned before showMenu is called, so the dialog opens already tagged with
		// this choice.
		exitCanvas.GetComponent<mainMenuExit>().menuName = "Restart";
		exitCanvas.GetComponent<mainMenuExit>().showMenu();
	}
	
	public void Cikis(){
		confirmTexter.GetComponent<UnityEngine.UI.Text>().text = mainLang.gL("exitConfirm","Do you really want to Exit ?");
		exitCanvas.GetComponent<mainMenuExit>().menuName = "Exit";
		exitCanvas.GetComponent<mainMenuExit>().showMenu();
	}
	
	public void AnaMenu(){
		confirmTexter.GetComponent<UnityEngine.UI.Text>().text = mainLang.gL("mainMenuConfirm","Are you sure you want to return to the Main Menu?");
		exitCanvas.GetComponent<mainMenuExit>().menuName = "MainMenu";
		exitCanvas.GetComponent<mainMenuExit>().showMenu();
	}

	public void Devam(){
		GetComponent<Animator>().SetBool("showPause",false);
		PauseButton.keyPause ();
	}

	public void settingsMenu(){
		settingsPanel.SetActive(true);
		settingsPanel.GetComponent<Animator>().SetBool("settingsMenu",true);
		settingsPanel.GetComponent<Animator>().SetBool("showMenu",true);
	}

	void Start(){
		UM_AdManager.LoadInterstitialAd ();
		
		// Caching is tried only after the SDK reports it is initialised, and each location is
		// cached only when it holds no interstitial yet.
		if (ChartboostSDK.CBExternal.checkInitialized()){
			if (!ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default)){
				ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
			}
			if (!ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.GameScreen)){
				ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.GameScreen);
			}		
		}
			// Time scale persists across scene loads, so a scene entered from a frozen pause would
			// otherwise start with time stopped.
			Time.timeScale = 1.0f;
	}

	public void timeSifirla(){
		RotateToPoint.damageLeft = 1;
	}
	
	public void scorer(){
		scoreTips scorePre = GetComponent<scoreTips>();
		scorePre.damageLeft = RotateToPoint.damageLeft;
		scorePre.timer = RotateToPoint.timeLeft;
		scorePre.waypointCount = wayPointSystem.totalTransforms;
		scorePre.startCalc();
	}
}
