/*
 * Adapter for Unity Ads. The ad is shown when ready, and its reward is counted when the
 * application resumes from the pause the ad caused.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class LP_ApplifierAds: LP_AdsMessager
{
	private bool _campaignsAvailable = false;

	public LP_Gems gemsManager;
	public LP_AdsManager adsManager;
	public GameObject AdInterfaceDone;
	bool causedPause = false;

	public string appId;
	
	// how can we show reward if the ad does not want it
	private bool withReward = false;


	public override void InitializeAdSystem()
	{
        
		Advertisement.debugLevel = Advertisement.DebugLevel.NONE  ;
		Advertisement.Initialize(appId, false);


	}
	
	
	//cand campaignsAreReady
	public void ApplifierImpactCampaignsAvailable()
	{
		// Not called from the code shown; the flag is never read here.
		_campaignsAvailable = true;

	}
	


	
	/// <summary>
	/// A thrown exception from Show reports failure so the manager tries another network.
	/// </summary>
	public override bool ShowSimpleVideoAd(bool reward)
	{
		if(Advertisement.isReady())
		{
			withReward = reward;
			causedPause = true;

		
                                         try{
			Advertisement.Show();
                                         } catch{return false;}
			return true;
			

		}
		else
		{
			
		return false;
		}

	}





	/// <summary>
	/// Resuming with causedPause set grants the reward once, since withReward is cleared
	/// afterwards. causedPause itself stays true, but later resumes pay nothing unless a new
	/// rewarded show set withReward again.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		
		if (!pauseStatus && causedPause) {
			
			
			
			if(withReward)
			{
				LP_AdsManager.OnAdViewed();
			}

			withReward = false;

			
			
		}

	}
}
