/*
 * Serializable holder that pairs a Transform, a Vector3 and a name.
 */
using UnityEngine;

[System.Serializable]
public class tempDirectory {
	[SerializeField]
	public Transform transMe;
	[SerializeField]
	public Vector3 vectorME;
	[SerializeField]
	public string nameMe;
}
