/*
 * Sets up the mode selection grid and decides whether the free mode button is unlocked. Its
 * buttons either load a scene behind a loading panel or hand control back to MainMenuScript.
 */
using UnityEngine;
using UnityEngine.UI;
using MadLevelManager;

public class selectModeMenu : MonoBehaviour {

    public RectTransform lockText;
    public RectTransform lockImage;
    public RectTransform youHave;
    public RectTransform Loading;
    public string LevelName;
    public MainMenuScript mainScript;
    public int gemCount = 12;

    void Awake(){
		// Square cells sized from screen height. Example: height 1080 gives (int)469.56 = 469,
		// minus 20, so 449.
		int width = (int)(Screen.height/2.3f)-20;
		GetComponent<GridLayoutGroup>().cellSize = new Vector2(width,width);
		GetComponent<GridLayoutGroup>().spacing = new Vector2(50,50);
		int freeModeGem = PlayerPrefs.GetInt("freeModeGem");
		// Unlocked by any one of these: LevelName completed, unTime equal to 1, or at least
		// gemCount free-mode gems.
		if(MadLevelProfile.IsCompleted(LevelName) || PlayerPrefs.GetInt("unTime") == 1 ||freeModeGem >= gemCount){
			lockText.GetComponent<Text>().text = mainLang.gL("freeModeOpen","50% less damage and minimal playing time of 5 minutes!"); 
			lockImage.gameObject.SetActive(false);
			lockImage.parent.GetComponent<Button>().interactable = true;
			youHave.gameObject.SetActive(false);
		}else{
			lockText.GetComponent<Text>().text = mainLang.gL("freeModeClose1","You must pass the lvl or need gm free mode gem!").Replace("lvl",LevelName).Replace("gm",gemCount.ToString());
			youHave.GetComponent<Text>().text = mainLang.gL("freeModeClose2","You have gm gem!").Replace("gm",freeModeGem.ToString());
			lockText.gameObject.SetActive(true);
			lockImage.gameObject.SetActive(true);
			lockImage.parent.GetComponent<Button>().interactable = false;
		}

		if(mainScript == null) mainScript = FindObjectOfType(typeof(MainMenuScript)) as MainMenuScript;
	}

	public void openFreeMode(){
		Loading.gameObject.SetActive(true);
		MadLevel.LoadLevelByName("FreeModeTest");
	}


	public void openChildMode(){
		Loading.gameObject.SetActive(true);
		MadLevel.LoadLevelByName("ChildrenMode");
	}
		
	public void openLevelMode()
	{
		mainScript.SelectLevel();
	}

	public void Back(){
		mainScript.PlayButton();
	}
}
