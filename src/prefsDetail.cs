// A random successor picked on the route: the waypoint's name and the picked index (-1 at the end).
[System.Serializable]
public class prefsDetail {
	public string WaypointName;
	public int Number;
}
