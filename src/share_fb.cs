/*
 * Posts to the player's Facebook feed, or sends a not-logged-in player through the settings button
 * with button_nr 2. After a post it grants a share reward at most once per calendar day.
 */
using UnityEngine;
using System;
public class share_fb : MonoBehaviour {

	private const string shareKey = "share_game";
	private const int shareReward = 50;

	public settings_button settings_btn;
	
	void OnClick ()
	{
		ShareScore();
	}

	public void ShareScore()
	{
		if (!initiere_fb.isLoggedIn) {
			settings_btn.button_nr = 2;
			settings_btn.OnClick();
		} else {
			Share_Score();
		}
	}

	void Share_Score()
	{

		// The first share posts a generic announcement and clears first_share. Later shares
		// describe the last score, level and mode.
		if(TheIndestructible.first_share)
		{
		    FB.Feed( string.Empty,
			    "http://apps.facebook.com/" + FB.AppId,
			    "Bubble Mania - Galaxy Defense",
			    "I just started playing Bubble Mania - Galaxy Defense",
			    string.Empty,
			    string.Empty,
			    string.Empty,
			    string.Empty,
			    string.Empty,
			    string.Empty,
			    null,
			    null );
			TheIndestructible.first_share = false;
		}
		else
		{
			// A NullReferenceException from the feed call is logged, and the reward below is still
			// granted.
			try
			{
		    FB.Feed( string.Empty,
				"http://apps.facebook.com/" + FB.AppId,
				"Bubble Mania- Galaxy Defense",
				"This game is awesome !",
				"I just scored " + TheIndestructible.last_score.ToString() + " points on level " + TheIndestructible.level_X.ToString() + " in Bubble Mania - Galaxy Defense, " + TheIndestructible.mode + " mode. \n Beat me if you can!",
				string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, null );
			}
			catch( NullReferenceException exp)
			{
				Debug.Log("Facebook Feed exception: " + exp.Message);
			}
		}
		// add reward
		if(PlayerPrefs.GetString(shareKey, DateTime.MinValue.ToString("d")).Equals(DateTime.Now.ToString("d")))
			return;
		
		// The reward is added right after the feed call is issued, without waiting for its result.
		// It uses the same short-date check as invites, with its own PlayerPrefs key.
		TheIndestructible.coins += LP_AdsManager.shareVal;
		PlayerPrefs.SetString(shareKey, DateTime.Now.ToString("d"));
	}
}
