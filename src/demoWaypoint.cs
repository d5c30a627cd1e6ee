using UnityEngine;

/// <summary>
/// Holds the checkpoint prefab for the waypointTyper segments below it that have none.
/// </summary>
public class demoWaypoint : MonoBehaviour {
	public Transform prefabSelect;
}
