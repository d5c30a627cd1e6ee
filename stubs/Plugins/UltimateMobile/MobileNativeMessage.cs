// Stand-in for Ultimate Mobile's native message box: it prints its title and text.
using UnityEngine;

public class MobileNativeMessage
{
	public MobileNativeMessage(string title, string message)
	{
		Debug.Log("[Message] " + title + ": " + message);
	}
}
