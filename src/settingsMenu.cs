/*
 * Binds two volume sliders and a controller toggle group to PlayerPrefs. It works both in the main
 * menu and in game: inGame selects which controller it finds and how Back closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class settingsMenu : MonoBehaviour {
	public Text sliderText;
	public Slider soundSlider;
	public Text sliderText2;
	public Slider soundSlider2;
    public Toggle[] controllerToogle;
	public bool inGame;
	public MainMenuScript mainScript;
    public SteeringWheel steerScript;

	public void textUpdate (float textUpdateNumber) {
		// Each slider move is saved at once under its own key.
		sliderText.text = "Volume : %"+(int)textUpdateNumber;
		PlayerPrefs.SetInt("soundSettings",(int)textUpdateNumber);
	}

	public void textUpdate2 (float textUpdateNumber) {
		sliderText2.text = "Volume : %"+(int)textUpdateNumber;
		PlayerPrefs.SetInt("soundSettings2",(int)textUpdateNumber);
	}

    public void changeController(int controller){
        PlayerPrefs.SetInt("controllerSettings", controller);
    }
		
	void Awake(){
		// Defaults apply only when a key is absent: 75 for the second volume, 50 for the first,
		// controller 0.
		if(!PlayerPrefs.HasKey("soundSettings2")){
			PlayerPrefs.SetInt("soundSettings2",75);
		}
		if(!PlayerPrefs.HasKey("soundSettings")){
			PlayerPrefs.SetInt("soundSettings",50);
		}

        if (!PlayerPrefs.HasKey("controllerSettings"))
        {
            PlayerPrefs.SetInt("controllerSettings", 0);
        }
			
		if(!PlayerPrefs.HasKey("firstSettings")){
			PlayerPrefs.SetInt("firstSettings",1);
		}

		if(inGame == false){
			if(mainScript == null) mainScript = FindObjectOfType(typeof(MainMenuScript)) as MainMenuScript;
		}else{
			if(steerScript == null) steerScript = FindObjectOfType(typeof(SteeringWheel)) as SteeringWheel;
		}
		// The UI is filled from PlayerPrefs only after the defaults are written, so it never reads
		// a missing key.
		changeSound();
        stableController();
	}
		
	public void Back(){
		soundChecker.changeSoundStatus("soundSettings");
		soundChecker.changeSoundStatus("soundSettings2");
		saveGame.Save(false);

		if(inGame == false){
			mainScript.turnMainMenu(false);	
		}else{
			gameObject.GetComponent<Animator>().SetBool("settingsMenu",false);
			gameObject.GetComponent<Animator>().SetBool("showMenu",false);
            steerScript.startAndCheck();
			// The panel stays active for 0.2 s after the animator flags are cleared, then hideme
			// deactivates it.
			Invoke("hideme",0.2f);
		}
	} 	

	void hideme(){
		gameObject.SetActive(false);
	} 

    private void stableController(){
        // The stored controller value is used as an index into controllerToogle, so it must stay
        // below the array's length.
        controllerToogle[PlayerPrefs.GetInt("controllerSettings")].isOn = true; 
    }

	private void changeSound (){
		soundSlider.value = PlayerPrefs.GetInt("soundSettings");
        textUpdate(PlayerPrefs.GetInt("soundSettings"));
		soundSlider2.value = PlayerPrefs.GetInt("soundSettings2");
        textUpdate2(PlayerPrefs.GetInt("soundSettings2"));
        soundChecker.changeSoundStatus("soundSettings");
	}
}
