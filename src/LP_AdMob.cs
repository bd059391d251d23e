/*
 * Adapter for AdMob interstitials. It keeps one preloaded ad and replaces it with a fresh request
 * after every show attempt.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class LP_AdMob: LP_AdsMessager
{
	public string adMobInterstitialId;
	public string adMobBannerId;


	private InterstitialAd ad;
	private BannerView view;
	private bool causedPause;

	public int coinReward = 150;


	
	public override void InitializeAdSystem ()
	{
		ad = new InterstitialAd(adMobInterstitialId);
		AdRequest request = new AdRequest.Builder().Build();
		ad.LoadAd(request);
	}
	
	/// <summary>
	/// When a reward is wanted, it is counted right after Show is called, not when the ad closes.
	/// In both branches a new interstitial is requested so that a later call may find one loaded.
	/// </summary>
	public override bool ShowSimpleVideoAd(bool reward)
	{
		if(ad.IsLoaded())
		{
			causedPause = true;
			ad.Show();

			if(reward) {LP_AdsManager.OnAdViewed();}
			ad = new InterstitialAd(adMobInterstitialId);
			AdRequest request = new AdRequest.Builder().Build();
			ad.LoadAd(request);
			return true;
		}
		else
		{
			ad = new InterstitialAd(adMobInterstitialId);
			AdRequest request = new AdRequest.Builder().Build();
			ad.LoadAd(request);
			return false;


		}

	}


}
