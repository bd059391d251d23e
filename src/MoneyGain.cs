/*
 * Rewards a Facebook page like. A logged-out user is sent to log in first. A logged-in user gets
 * the page opened in the browser, and on returning to the app the user's likes are fetched from
 * the Graph API. A match on pageId pays likeValue coins once and records that in PlayerPrefs.
 */
using System;
using UnityEngine;
using Facebook;
using GoogleMobileAds.Api;
using System.Collections.Generic;

public class MoneyGain : MonoBehaviour {
	private const string pageId = "FACEBOOK_PAGE_ID";
	private const string likeStatus = "page_liked";

	public settings_button settings_btn;
	bool openedBrowser = false;

	public void LikeOurPage()
	{
		// Logging in replaces the like flow for this press; the page is not opened.
		if(!initiere_fb.isLoggedIn)
		{
			StartCoroutine(settings_btn.LoginThenInvite());
			
			
				return;
		}

		

		// Marks that the app expects to be resumed from the browser.
		openedBrowser = true;


		Application.OpenURL("http://facebook.com/" + pageId);

	}



	void UserLikesThePage(string pageId)
	{
		FB.API("me/likes",Facebook.HttpMethod.GET, UserLikeCallBack);
	}

	/// <summary>
	/// Expects a JSON object whose "data" list holds objects with an "id" string. The first id
	/// equal to pageId pays out and stops the loop, and errors or an empty list pay nothing.
	/// </summary>
	void UserLikeCallBack(FBResult result)
	{
		if (!String.IsNullOrEmpty(result.Error))
		{
			
		}
		else if(!String.IsNullOrEmpty(result.Text))
		{
			Dictionary<string,object> resa = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string,object>;
			
			object rez;
			if(resa.TryGetValue("data",out rez))
			{
				List<object> list = (List<object>)rez;
				if(list.Count>0)
				{
					for(int i=0;i<list.Count;i++)
					{
						Dictionary<string, object> pageInfo = (Dictionary<string, object>) list[i];
						string id = (string)pageInfo["id"];
						
						if(id.Equals(pageId))
						{
							TheIndestructible.coins += LP_AdsManager.likeValue;
							PlayerPrefs.SetInt(likeStatus,1);
							return;
						}
					}
					
				}
				
			}
		}
		
		
		
	}
	void OnApplicationPause(bool pauseStatus)
	{
		// Runs on resume only after LikeOurPage opened the browser, and is skipped once the like
		// was already rewarded.
		if(!pauseStatus && openedBrowser)
		{
			if(PlayerPrefs.GetInt(likeStatus,0) == 1) return;
			UserLikesThePage( pageId);
			// The flag is cleared right after the request is sent, so each browser visit triggers
			// at most one check.
			openedBrowser = false;
		}
	}
}
