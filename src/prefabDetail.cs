using UnityEngine;

// A placed reward: its type ("Timer" or "Damage") and the placed object.
[System.Serializable]
public class prefabDetail {
	public string myType;
	public Transform rewardItem;
}
