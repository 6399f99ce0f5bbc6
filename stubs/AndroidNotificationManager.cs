// Stand-in for the Android toast plug-in (not the plug-in itself): no device here, so a toast is
// logged.
using UnityEngine;

public class AndroidNotificationManager
{
	public static readonly AndroidNotificationManager Instance = new AndroidNotificationManager();

	public void ShowToastNotification(string text, int duration) { Debug.Log("Toast: " + text); }
}
