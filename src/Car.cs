// A shop car's PlayerPrefs key and status in the save file.
[System.Serializable]
public class Car {
	public string CarName;
	public int carStatus;
}
