/*
 * Adapter for AdColony video ads. Callbacks are registered before Configure. A shown video counts
 * toward the daily reward only if the request asked for a reward, and V4VC results add their
 * amount straight to coins.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class LP_AdColony: LP_AdsMessager
{

	public 	GameObject AdInterface;
	public GameObject AdInterfaceDone;
	public string version;
	public string androidAppId;
	public string androidZone1;
	private string savedAdId;
	public LP_Gems gemsManager;

	public LP_AdsManager adsManager;

	// how can we show reward if the ad does not want it
	private bool withReward = false;

	public override void InitializeAdSystem()
	{
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
		AdColony.Configure(version,androidAppId,androidZone1);

	}



	/// <summary>
	/// withReward is cleared after one finish event, so a single request rewards at most once.
	/// </summary>
	private	void OnVideoFinished( bool ad_was_shown )
	{
		if (withReward)
		{
			if (ad_was_shown)
				LP_AdsManager.OnAdViewed();
			withReward = false;
		}
	}

	private void OnV4VCResult(bool success, string name, int amount )
	{
		if(success)
		{
			// This path adds the network's amount directly and does not go through the daily cap
			// in LP_AdsManager.OnAdViewed.
			TheIndestructible.coins += amount;
		}
		else
		{
		}


	}

	/// <summary>
	/// Returns false when no video is available in the zone or when showing throws.
	/// </summary>
	public override bool ShowSimpleVideoAd(bool reward)
	{
		if(AdColony.IsVideoAvailable(androidZone1))
		{
			withReward = reward;
                                         try{
			return AdColony.ShowVideoAd(androidZone1);
                                         }catch{return false;}
		}
		else

		return false;
	}


}
