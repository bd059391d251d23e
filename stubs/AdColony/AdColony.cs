// Stand-in for the AdColony plug-in: a video is available only when a test fills it; a shown one reports OnVideoFinished.
using System;

public static class AdColony
{
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string, int> OnV4VCResult;
	// Set by a test: the configured zones have a video.
	public static bool Filled;

	private static string[] zones = new string[0];

	public static void Configure(string version, string appId, params string[] zoneIds)
	{
		zones = zoneIds;
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return Filled && Array.IndexOf(zones, zoneId) >= 0;
	}

	public static bool ShowVideoAd(string zoneId)
	{
		if (!IsVideoAvailable(zoneId))
		{
			return false;
		}
		if (OnVideoFinished != null)
		{
			OnVideoFinished(true);
		}
		return true;
	}
}
