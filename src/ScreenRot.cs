using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Persists across scenes as a single instance. A duplicate destroys itself in Awake.
/// </summary>
public class ScreenRot : MonoBehaviour {
	public static Vector3 startVal = Vector3.zero;
	public static ScreenRot Instance { get; private set; }
	public DeviceOrientation nowOr;
	public Text myBaby;
	
	void Awake(){
		if(Instance == null){
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else{
			Destroy (gameObject);
			Destroy (this);
			return;
		}
	}
	
	void OnEnable () {
	}

	void autoOr(){
		Input.compensateSensors = true;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.orientation = ScreenOrientation.AutoRotation;
	}
	
	void Update () {
		Vector3 dir = Vector3.zero;
		
		// we assume that device is held parallel to the ground
		// and Home button is in the right hand
		
		// remap device acceleration axis to game coordinates:
		//  1) XY plane of the device is mapped onto XZ plane
		//  2) rotated 90 degrees around Y axis
		dir.x = -Input.acceleration.y;
		dir.z = Input.acceleration.x;
		
		// clamp acceleration vector to unit sphere
		int carp = 1;
		if (dir.sqrMagnitude > 1)
			dir.Normalize();
		// The sign comes from the remapped x (-acceleration.y). Text shows raw acceleration and
		// the signed x, e.g. sign -1 and x 0.3 → -0.3.
		if(dir.x > 0){
			carp = 1;
		}
		else if(dir.x < 0){
			carp = -1;
		}
		float change = carp * Input.acceleration.x;
		myBaby.text = Input.acceleration.ToString()+" "+change.ToString();
	}
}
