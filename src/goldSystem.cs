using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gold display on the top bar. pgoldCount is the gold the reward popup holds until collected.
/// </summary>
public class goldSystem : MonoBehaviour {
	public Text goldText;
	public int pgoldCount;

	void Update(){
		showGold();
	}

	public void updateGold(float amount){
		PlayerPrefs.SetInt("PlayerGold", PlayerPrefs.GetInt("PlayerGold") + (int)amount);
		showGold();
	}

	// The reward popup's collect button.
	public void collectGold(){
		updateGold(pgoldCount);
		pgoldCount = 0;
		saveGame.Save(false);
		unityAdsME.getCoin(false);
	}

	void showGold(){
		goldText.text = PlayerPrefs.GetInt("PlayerGold").ToString();
	}
}
