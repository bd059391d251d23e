// Stand-in for the Vungle Android plug-in's event manager: the events of an ad shown.
using System;

public static class VungleAndroidManager
{
	public static event Action onAdStartEvent;
	public static event Action onAdEndEvent;
	public static event Action<double, double> onVideoViewEvent;

	internal static void Raise(double seconds)
	{
		if (onAdStartEvent != null)
		{
			onAdStartEvent();
		}
		if (onVideoViewEvent != null)
		{
			onVideoViewEvent(seconds, seconds);
		}
		if (onAdEndEvent != null)
		{
			onAdEndEvent();
		}
	}
}
