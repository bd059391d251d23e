/*
 * Adapter for Vungle video ads on Android. It attaches to Vungle manager events while enabled, and
 * the reward is counted on the video-view event for requests that asked for one.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class LP_VungleAds: LP_AdsMessager
{
	public string vungleAppID;

	public LP_Gems gemsManager;
	public LP_AdsManager adsManager;
	public GameObject AdInterface;
	public GameObject AdInterfaceDone;


	private bool isIncentivised;
	public int incentivisedAdValue;

	// how can we show reward if the ad does not want it
	private bool withReward = false;

	public override void InitializeAdSystem()
	{
		VungleAndroid.init(vungleAppID);

	}
	
	/// <summary>
	/// Plays an ad when one is available; a thrown exception reports failure so the manager moves
	/// on.
	/// </summary>
	public override bool ShowSimpleVideoAd(bool reward)
	{
		if(VungleAndroid.isVideoAvailable())
		{
			withReward = reward;
                                         try{
			VungleAndroid.playAd(false,string.Empty);
                                         }catch{return false;}
			
			return true;
		}
		else
		{
			return false;
		}
	}
	/// <summary>
	/// Marks the next view as incentivised when a video exists; both Reclama methods here are empty
	/// or inherited no-ops.
	/// </summary>
	public override void ShowIncentiveAd()
	{
		if(VungleAndroid.isVideoAvailable())
		{
			isIncentivised = true;
			ActivateReclama();
		}
		else
		{
			DeclineReclama();
		}
	}

	
	public override void ActivateReclama()
	{
	}
	
	



	void OnEnable()
	{
		VungleAndroidManager.onAdStartEvent += onVungleAdStartEvent;
		VungleAndroidManager.onAdEndEvent += onVungleAdEndEvent;
		VungleAndroidManager.onVideoViewEvent += onVungleViewEvent;
	}
	
	
	void OnDisable()
	{
		VungleAndroidManager.onAdStartEvent -= onVungleAdStartEvent;
		VungleAndroidManager.onAdEndEvent -= onVungleAdEndEvent;
		VungleAndroidManager.onVideoViewEvent -= onVungleViewEvent;
	}
	
	//Events
	void onVungleAdStartEvent()
	{
	
		
	}
	
	void onVungleAdEndEvent()
	{

	}
	
	/// <summary>
	/// The reward depends only on withReward, not on how much was watched.
	/// </summary>
	void onVungleViewEvent (double watched, double length)
	{

		if(withReward)
		{
			LP_AdsManager.OnAdViewed();
		}

		withReward = false;

		// For example, 24 seconds watched of 30 gives 0.8, which clears isIncentivised. A length
		// of 0 gives a double infinity or NaN rather than an exception.
		double a = watched/length;
		if(a >= 0.8f)
		{
			if(isIncentivised)
			{
				isIncentivised = false;
			}
		}
	}
}
