// Stand-in for the Vungle Android plug-in: a video is available only when a test fills it; a played one is watched to its end.
public static class VungleAndroid
{
	// Set by a test: an ad is available once the SDK is initialized.
	public static bool Filled;

	private const double videoSeconds = 15;
	private static bool initialized;

	public static void init(string appId)
	{
		initialized = true;
	}

	public static bool isVideoAvailable()
	{
		return initialized && Filled;
	}

	public static void playAd(bool incentivized, string user)
	{
		if (!isVideoAvailable())
		{
			return;
		}
		VungleAndroidManager.Raise(videoSeconds);
	}
}
