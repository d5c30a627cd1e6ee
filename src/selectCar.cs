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

	/// <summary>
	/// Steps the index one car back or forward with wrap-around, then spawns that car and shows
	/// either Play or the locked price panel.
	/// </summary>
	public void carSelect(int myCar,string wPosition) {
	   int arrayLenght = Cars2.Length;

		if (wPosition == "back"){
			// Going back from the first car wraps to the last.
			if (myCar == 0){
				myCar = arrayLenght-1;
			}else if(arrayLenght > myCar-1){
					myCar--;
			}else{
				myCar = 0;
			}
		}else{
			if (arrayLenght > myCar + 1){
				myCar++;
			}else{
				myCar = 0;
			}
		}

		if (myCar < 0){
			myCar = 0;
		}

		if (nowCar != null){
			Destroy(nowCar.gameObject);
		}
		Transform spawnCar = Instantiate(Cars2[myCar].Car, transform.position, transform.rotation) as Transform;
		spawnCar.transform.name = "NowCar";
		spawnCar.transform.parent = transform;
		Quaternion a = spawnCar.rotation;
		// Sets a raw quaternion component rather than Euler angles.
		a.y = 180;
		spawnCar.rotation = a;
		nowCar = spawnCar;
		// The spawned car is kept across scene loads for the game scene to use.
		DontDestroyOnLoad(spawnCar);
		menuCamera.GetComponent<TurnCamera>().target = nowCar;
		menuCamera.GetComponent<TurnCamera>().clicked = false;

		// A count of zero means the car is still locked.
		if(Cars2[myCar].detail.getCount() == 0){
			playButton.SetActive(false);
			lockedCanvas.SetActive(true);
			transform.GetComponent<MenuShopping>().discounter();
			lockedCanvas.transform.FindChild("Coin").GetComponentInChildren<Text>().text = Cars2[myCar].price.ToString ();
		}else{
			playButton.SetActive(true);
			lockedCanvas.SetActive(false);
		}

		nowCarNumber = myCar;
	}
		
	void Awake () {
		// The first car always starts unlocked.
		Cars2[0].detail.setCount(1);
		for(int i = 0; i < Cars2.Length;i++){
			Cars2[i].defaultPrice = Cars2[i].price;
			Cars2[i].detail.asyncCount();
		}
		// Adding 1 before stepping back lands on the saved car itself.
		carSelect(PlayerPrefs.GetInt("SelectedCar")+1 ,"back");
		if (mainScript == null) mainScript = FindObjectOfType(typeof(MainMenuScript)) as MainMenuScript;
	}

	public void ChangeCar(string whyPosition){
		carSelect(nowCarNumber,whyPosition);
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
