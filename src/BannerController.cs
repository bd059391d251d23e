/*
 * Builds and loads a bottom AdMob banner whenever the object is enabled and hides and destroys it
 * when disabled. It also raises the static canShowAd flag on enable.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class BannerController : MonoBehaviour {
	public string adMobBannerId;
	private BannerView view;
	public static bool canShowAd;
	// Use this for initialization
	void OnEnable()
	{
		ShowBanner();
		canShowAd = true;
	}
	
	void OnDisable()
	{
		HideBanner();

	}

	public void ShowBanner()
	{
		// Each call makes a new BannerView and overwrites the field, so HideBanner only reaches
		// the most recent one.
		view = new BannerView(adMobBannerId, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		view.LoadAd(request);
	}
	
	public void HideBanner()
	{
		view.Hide();
		view.Destroy();
	}

}
