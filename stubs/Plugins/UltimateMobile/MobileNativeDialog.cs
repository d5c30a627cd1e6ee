// Stand-in for Ultimate Mobile's native yes/no dialog: constructing one prints it and makes it the
// open dialog; the host answers it with MobileNativeDialog.Answer (its `dialog yes|no` command).
using System;
using UnityEngine;

public enum MNDialogResult
{
	YES,
	NO
}

public class MobileNativeDialog
{
	static MobileNativeDialog Open;

	public event Action<MNDialogResult> OnComplete;

	public MobileNativeDialog(string title, string message)
	{
		Open = this;
		Debug.Log("[Dialog] " + title + ": " + message + " (yes/no)");
	}

	public static void Answer(bool yes)
	{
		MobileNativeDialog dialog = Open;
		if (dialog == null) {
			Debug.Log("[Dialog] no dialog open");
			return;
		}
		Open = null;
		MNDialogResult result = yes ? MNDialogResult.YES : MNDialogResult.NO;
		Debug.Log("[Dialog] answered " + result);
		Action<MNDialogResult> handler = dialog.OnComplete;
		if (handler != null) handler(result);
	}

}
