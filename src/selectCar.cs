/*
 * Drives the garage carousel. It spawns one car model at a time under this object, points the menu
 * camera at it, and shows either the play button or a locked panel with the price, depending on
 * the car's count. The chosen index is stored in PlayerPrefs when confirmed.
 */
using UnityEngine;
using MadLevelManager;
using UnityEngine.UI;

public class selectCar : MonoBehaviour {
	public Transform[] Cars;
	public carList[] Cars2;
	private Transform nowCar;
	public Transform menuCamera;
	public MainMenuScript mainScript;
	public GameObject playButton;
	public GameObject lockedCanvas;
	public int nowCarNumber;
	public float limit;
	private bool changed;

	public void carSelect(int carIndex,string direction) {
	   int arrayLenght = Cars2.Length;

		if (direction == "back"){
			// Stepping back from 0 wraps to the last car, and stepping forward past the end wraps
			// to 0.
			if (carIndex == 0){
				carIndex = arrayLenght-1;
			}else if(arrayLenght > carIndex-1){
					carIndex--;
			}else{
				carIndex = 0;
			}
		}else{
			if (arrayLenght > carIndex + 1){
				carIndex++;
			}else{
				carIndex = 0;
			}
		}

		if (carIndex < 0){
			carIndex = 0;
		}

		if (nowCar != null){
			Destroy(nowCar.gameObject);
		}
		Transform spawnCar = Instantiate(Cars2[carIndex].Car, transform.position, transform.rotation) as Transform;
		spawnCar.transform.name = "NowCar";
		spawnCar.transform.parent = transform;
		Quaternion carRotation = spawnCar.rotation;
		carRotation.y = 180;
		spawnCar.rotation = carRotation;
		nowCar = spawnCar;
		DontDestroyOnLoad(spawnCar);
		menuCamera.GetComponent<TurnCamera>().target = nowCar;
		menuCamera.GetComponent<TurnCamera>().clicked = false;

		// A count of 0 marks the car as not owned.
		if(Cars2[carIndex].detail.getCount() == 0){
			playButton.SetActive(false);
			lockedCanvas.SetActive(true);
			transform.GetComponent<MenuShopping>().discounter();
			lockedCanvas.transform.FindChild("Coin").GetComponentInChildren<Text>().text = Cars2[carIndex].price.ToString ();
		}else{
			playButton.SetActive(true);
			lockedCanvas.SetActive(false);
		}

		nowCarNumber = carIndex;
	}
		
	void Awake () {
		// The first car always has a count of 1, so it is always playable.
		Cars2[0].detail.setCount(1);
		for(int i = 0; i < Cars2.Length;i++){
			Cars2[i].defaultPrice = Cars2[i].price;
			Cars2[i].detail.asyncCount();
		}
		// Passing the saved index plus one with "back" steps down to the saved index itself.
		// Example: saved 2 goes to 3, then back to 2; with no saved key, 1 goes to 0.
		carSelect(PlayerPrefs.GetInt("SelectedCar")+1 ,"back");
		if (mainScript == null) mainScript = FindObjectOfType(typeof(MainMenuScript)) as MainMenuScript;
	}

	public void ChangeCar(string direction){
		carSelect(nowCarNumber,direction);
	}

	public void SelectButton(){
		PlayerPrefs.SetInt("SelectedCar",nowCarNumber);
		if(!PlayerPrefs.HasKey("firstPlay")){
			PlayerPrefs.SetInt("firstPlay",1);
		}
		mainScript.SelectModes();
	}

	void bekle(){
		MadLevelManager.MadLevel.LoadLevelByName("SelectModes");
	}
}
