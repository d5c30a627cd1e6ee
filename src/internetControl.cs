using UnityEngine;

public class internetControl {
	// Whether the device is online.
	public static bool otherInternet(){
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
