// Stand-in for the Google Mobile Ads AdSize and AdPosition: the banner size and place the scripts ask.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();

		private AdSize()
		{
		}
	}

	public enum AdPosition
	{
		Bottom
	}
}
