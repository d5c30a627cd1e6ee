// Stand-in for Ultimate Mobile's Android toast: it prints the text.
using UnityEngine;

public static class AndroidToast
{
	public static void ShowToastNotification(string text)
	{
		Debug.Log("[Toast] " + text);
	}
}
