/*
 * Responds to a horn by asking this traffic car's TSNavigation to change lane when the current
 * waypoint has a parallel lane and that lane links back to the current one.
 */
using UnityEngine;

public class carHornTrigger : MonoBehaviour {

	private TSNavigation _navigateToWaypoints;

	// Use this for initialization
	void Start () {
		this._navigateToWaypoints = this.GetComponent<TSNavigation>();
	}
	
	public void changeLane()
	{
		try
		{
			// Both sides are checked, so when both qualify LaneChange(true) and then
			// LaneChange(false) are both called.
			if (this._navigateToWaypoints.lanes[this._navigateToWaypoints.currentLane].points[this._navigateToWaypoints.currentWaypoint].leftParalelLaneIndex != -1)
			{
				int leftIndex = this._navigateToWaypoints.lanes[this._navigateToWaypoints.currentLane].laneLinkLeft;
				
				//left lane right alane is me
				if (this._navigateToWaypoints.lanes[leftIndex].laneLinkRight == this._navigateToWaypoints.currentLane)
				{
					this._navigateToWaypoints.LaneChange(true);
				}
			}

			if (this._navigateToWaypoints.lanes[this._navigateToWaypoints.currentLane].points[this._navigateToWaypoints.currentWaypoint].rightParalelLaneIndex != -1)
			{
				int rightIndex = this._navigateToWaypoints.lanes[this._navigateToWaypoints.currentLane].laneLinkRight;
				
				//right lane left lane is me
				if (this._navigateToWaypoints.lanes[rightIndex].laneLinkLeft == this._navigateToWaypoints.currentLane)
				{
					this._navigateToWaypoints.LaneChange(false);
				}
			}
		}
		catch (System.IndexOutOfRangeException ex)
		{
			// An out-of-range lane or waypoint index is only logged, and any check after it in the
			// try is skipped.
			Debug.Log(ex.Message);
		}
	}
}
