using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Generates the level's checkpoint route from the waypointTyper segments below it and hands the
/// checkpoints to the wayPointSystem. Runs on the first Update, after wayPointSystem.Start has
/// cleared its statics.
/// </summary>
public class demoWaypoint_Selecter : MonoBehaviour {
	public int waypointCount;
	public List<Transform> checkPointList;
	public List<prefsDetail> currentLevelPointer;
	// [0] Timer, [1] Damage.
	public Transform[] rewardPrefabs;
	public List<prefabDetail> rewardList;
	public wayPointSystem wayPointSystem;
	private bool generated;

	void Update(){
		if (generated){
			return;
		}
		generated = true;
		foreach (waypointTyper typer in GetComponentsInChildren<waypointTyper>()){
			typer.ReChange();
		}
		GetComponentInChildren<waypointSubs>().generatePrefab();
	}

	/// <summary>
	/// Moves the checkpoints, in route order, under the wayPointSystem and numbers them there.
	/// </summary>
	public void finishHim(){
		foreach (Transform checkPoint in checkPointList){
			checkPoint.SetParent(wayPointSystem.transform, true);
		}
		wayPointSystem.GetTransforms();
	}
}
