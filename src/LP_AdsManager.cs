/*
 * Persistent ad coordinator. ShowAd alternates between the AdMob interstitial and a round-robin
 * list of video networks, falling back to the other kind when one fails. Rewarded views are capped
 * per calendar day through PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LP_AdsManager : MonoBehaviour 
{
	/// <summary>
	/// Coin values for ads, likes, shares and invites; adValue is paid per rewarded ad view.
	/// </summary>
	public static int adValue = 2,likeValue = 10, shareVal = 10, inviteVal = 5;
	public List<LP_AdsMessager> adMessagers;
	public bool adsEnabled = true;
	public LP_AdsMessager adMob;
	private int nextIndex;


	private bool nextIsVideo;
	
	public static LP_AdsManager instance {get; private set;}


	void Awake()
	{

		instance = this;

	}

	void Start()
	{
		// Called for its side effect: a new date resets the stored daily count.
		CanBeRewarded();

		if(adsEnabled)
		{
			// Only kept across scenes and initialised when ads are enabled.
			DontDestroyOnLoad (this.gameObject);
            
            foreach(LP_AdsMessager ad in adMessagers)
            ad.InitializeAdSystem();
            
				adMob.InitializeAdSystem();
		}


	}


	public void ShowAd(bool reward)
	{

		if(adsEnabled)
		{
				// For example, with nextIsVideo false, a successful AdMob show flips it to true,
				// so the next call tries video first. A failed AdMob show falls through to video
				// without flipping the flag.
				if(nextIsVideo)
				{
					if(ShowVideo(reward))
					{
						nextIsVideo = false;
					}
					else
						ShowAdMob(reward);
				}
				else
				{
					if(ShowAdMob(reward))
					{
						nextIsVideo = true;
					}
					else
					{
						ShowVideo(reward);
					}
				}
		}
	}


	// Ad network are not the most realiable. to show ad, we find the first one avaiblabe sinc their is a list
	private bool ShowVideo(bool reward)
	{
		// Tries each messager at most once, starting at nextIndex and wrapping from the last back
		// to 0. An empty list skips the loop and returns false.
		for(int i = adMessagers.Count; i > 0;i--)
		{
			if(adMessagers[nextIndex].ShowSimpleVideoAd(reward))
			{
				nextIndex = (nextIndex ==adMessagers.Count -1)?0:nextIndex+1;
					return true;
			}
			else
			{
				nextIndex = (nextIndex ==adMessagers.Count -1)?0:nextIndex+1;
			}		
		}

		return false;
	}


	private bool ShowAdMob(bool reward)
	{
		if(adMob.ShowSimpleVideoAd(reward))
		{
				return true;
		}
		else
		{
			return false;
		}


	}






	private const string adTimeStamp = "last_day";
	private const string adCount = "views_day";
	private const int maxViewsPerDay = 10;

	/// <summary>
	/// Compares today's short date string with the stored one. On a new day it stores the date,
	/// resets views to 0 and returns true. Otherwise it returns true while views are under 10.
	/// </summary>
	public static bool CanBeRewarded()
	{
		string timeStamp = DateTime.Now.ToShortDateString();
		string lastTime = PlayerPrefs.GetString(adTimeStamp,null);

		if(timeStamp.Equals(lastTime))
		{
			int views = PlayerPrefs.GetInt(adCount,0);
			return maxViewsPerDay > views;
		}
		else
		{
			PlayerPrefs.SetString(adTimeStamp,timeStamp);
			PlayerPrefs.SetInt(adCount,0);
			return true;
		}
	}

	/// <summary>
	/// Each rewarded view under the cap adds adValue coins and increments the day's count, so at
	/// most 10 views pay per date string.
	/// </summary>
	public static void OnAdViewed()
	{
		if(CanBeRewarded())
		{
			int views = PlayerPrefs.GetInt(adCount,0);
			if(views < maxViewsPerDay)
			{
				TheIndestructible.coins += adValue;
				PlayerPrefs.SetInt(adCount,views+1);
			}
		}
	}
	
}
