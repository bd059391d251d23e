// Stand-in for Unity Ads' Advertisement: ready only when a test fills it; a shown ad pauses and resumes the app.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public enum DebugLevel
		{
			NONE
		}

		public static DebugLevel debugLevel;
		// Set by a test: an ad is ready once the SDK is initialized.
		public static bool Filled;

		private static bool initialized;

		public static void Initialize(string appId, bool testMode)
		{
			initialized = true;
		}

		public static bool isReady()
		{
			return initialized && Filled;
		}

		// The ad covers the app while it plays; its end is the app resuming.
		public static void Show()
		{
			if (!isReady())
			{
				return;
			}
			Engine.Broadcast("OnApplicationPause", true);
			Engine.Broadcast("OnApplicationPause", false);
		}
	}
}
