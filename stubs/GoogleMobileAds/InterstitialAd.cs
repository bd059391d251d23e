// Stand-in for the Google Mobile Ads InterstitialAd: loads only when a test fills it, counts the ads shown.
namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		// Set by a test: a load fills the ad.
		public static bool Filled;
		// How many interstitials have been shown.
		public static int ShownCount;

		private bool loaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = Filled;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (loaded)
			{
				loaded = false;
				ShownCount++;
			}
		}
	}
}
