using UnityEngine;
using MadLevelManager;

/// <summary>
/// Confirm panel for "Restart", "Exit" and "MainMenu"; menuName picks what yes does.
/// </summary>
public class mainMenuExit : MonoBehaviour {
	public string menuName = "Exit";
	public GameObject confirmPanel;

	public void showMenu(){
		confirmPanel.SetActive(true);
	}

	// Escape on the main menu page.
	public void sendQuitGame(){
		menuName = "Exit";
		showMenu();
	}

	public void yesButton(){
		if (menuName == "Restart"){
			MadLevel.LoadLevelByName(MadLevel.currentLevelName);
		}else if (menuName == "Exit"){
			PlayerPrefs.Save();
			Application.Quit();
		}else if (menuName == "MainMenu"){
			MadLevel.LoadLevelByName("MainMenu");
		}
	}

	public void noButton(){
		confirmPanel.SetActive(false);
	}
}
