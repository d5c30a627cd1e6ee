/*
 * Serializable name and content string pair that Unity can store and edit.
 */
using UnityEngine;

[System.Serializable]
public struct TextFormater{
	[SerializeField]
	public string name;    
	[SerializeField]
	public string content;
}
