// Stand-in for the Traffic System package's lane navigation: lanes with waypoints and links to the
// lanes beside them; LaneChange starts a move to the linked lane, which the next Update completes.
using System;
using UnityEngine;

public class TSNavigation : MonoBehaviour
{
	[Serializable]
	public class Point
	{
		// Index of the matching waypoint in the lane on that side, -1 for none.
		public int leftParalelLaneIndex = -1;
		public int rightParalelLaneIndex = -1;
	}

	[Serializable]
	public class Lane
	{
		public Point[] points = new Point[0];
		public int laneLinkLeft = -1;
		public int laneLinkRight = -1;
	}

	public Lane[] lanes = new Lane[0];
	public int currentLane;
	public int currentWaypoint;
	int nextLane = -1, nextWaypoint;

	public void LaneChange(bool left)
	{
		if (nextLane >= 0) return;
		Lane lane = lanes[currentLane];
		int target = left ? lane.laneLinkLeft : lane.laneLinkRight;
		if (target < 0 || target >= lanes.Length) return;
		Point point = lane.points[currentWaypoint];
		int waypoint = left ? point.leftParalelLaneIndex : point.rightParalelLaneIndex;
		Debug.Log("[Traffic] " + name + " LaneChange " + (left ? "left" : "right") + ": lane " + currentLane + " -> " + target);
		nextLane = target;
		nextWaypoint = waypoint >= 0 && waypoint < lanes[target].points.Length ? waypoint : currentWaypoint;
	}

	void Update()
	{
		if (nextLane < 0) return;
		currentLane = nextLane;
		currentWaypoint = nextWaypoint;
		nextLane = -1;
	}
}
