// Stand-in for the StartApp ad service (not the service itself): no ads here. loadAd only logs,
// and Back is never taken by an ad, so the caller goes on to quit.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void loadAd() { Debug.Log("StartApp: loadAd"); }

		public static bool onBackPressed(string gameObjectName)
		{
			Debug.Log("StartApp: no ad shown on Back for " + gameObjectName);
			return false;
		}
	}
}
