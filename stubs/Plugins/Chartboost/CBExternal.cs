// Stand-in for the Chartboost ads SDK's native bridge: init marks the SDK initialized.
using UnityEngine;

namespace ChartboostSDK
{
	public static class CBExternal
	{
		static bool initialized;

		public static void init()
		{
			initialized = true;
			Debug.Log("[Chartboost] init");
		}

		public static bool checkInitialized()
		{
			return initialized;
		}

	}
}
