using UnityEngine;

/// <summary>
/// Driving scene: activates the car stored by selectCar in "SelectedCar" and hides the others.
/// </summary>
public class InGameCarChooser : MonoBehaviour {
	public static GameObject selectedCar;
	public static GameObject gameCamera;
	public GameObject[] cars;
	public GameObject gameCameraObject;

	void Awake(){
		gameCamera = gameCameraObject;
		int carNumber = PlayerPrefs.GetInt("SelectedCar");
		for (int i = 0; i < cars.Length; i++){
			if (i != carNumber){
				cars[i].SetActive(false);
			}
		}
		cars[carNumber].SetActive(true);
		selectedCar = cars[carNumber];
	}
}
