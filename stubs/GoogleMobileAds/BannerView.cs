// Stand-in for the Google Mobile Ads BannerView: on screen once loaded, if a test fills it, until hidden.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		// Set by a test: a load fills the banner.
		public static bool Filled;
		// The banners on screen now.
		public static readonly List<BannerView> Showing = new List<BannerView>();

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			if (Filled && !Showing.Contains(this))
			{
				Showing.Add(this);
			}
		}

		public void Hide()
		{
			Showing.Remove(this);
		}

		public void Destroy()
		{
			Showing.Remove(this);
		}
	}
}
