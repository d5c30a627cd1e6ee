using UnityEngine;
using MadLevelManager;

/// <summary>
/// The language screen (scene 22). replaceStatus turns true once mainLang has its language ready;
/// unityAdsME starts no ad network before that.
/// </summary>
public class GuiClassLang : MonoBehaviour {
	public static bool replaceStatus = false;

	// Language button: 0 English, 1 Turkish.
	public void setLanguage(int language){
		PlayerPrefs.SetInt("Language", language);
		mainLang.Instance.LoadLanguage();
		MadLevel.LoadLevelByName("MainMenu");
	}
}
