/*
 * Alternates a siren by showing only RedLight or only BlueLight among this object's children every
 * half second, starting after one second.
 */
using UnityEngine;

public class copCarLights : MonoBehaviour {

	public GameObject[] lightList;

	public int turn = 0;
	
	// Use this for initialization
	void Start () {
	
		lightList = new GameObject[this.transform.childCount];
		int i = 0;

		foreach (Transform child in this.transform)
		{
			lightList[i] = child.gameObject;
			i += 1;
		}

		if (i > 0)
		{
			this.InvokeRepeating("SirenCal", 1.0f, 0.5f);
		}
	}

	void SirenCal()
	{
		string findName = string.Empty;

		// turn 1 lights RedLight, and any other value lights BlueLight; turn then flips, so any
		// value other than 1 becomes 1.
		if (turn == 1)
		{
			findName = "RedLight";
		}
		else
		{
			findName = "BlueLight";
		}

		foreach (GameObject allLight in lightList)
		{
			if (allLight.name == findName)
			{
				allLight.SetActive(true);
			}
			else
			{
				allLight.SetActive(false);
			}
		}

		if (turn == 1)
		{
			turn = 0;
		}
		else
		{
			turn = 1;
		}
	}
}
