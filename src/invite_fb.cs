/*
 * Sends a Facebook app request inviting friends and grants a coin reward at most once per calendar
 * day. Clicks do nothing while offline. When not logged in, the settings button's LoginThenInvite
 * coroutine runs instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Facebook.MiniJSON;

public class invite_fb : MonoBehaviour {
	
	const int inviteReward = 50;
	const string inviteKey = "friend_invite";

	public settings_button settings_btn;
	public buton_login login;
	
	void OnClick()
	{
		InviteFriends();
	}
	
	public void InviteFriends()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return;
		}
		if (!initiere_fb.isLoggedIn) {
			StartCoroutine(WaitForLogin());
		} else {
			Invite_Friends();
		}
	}

	private IEnumerator WaitForLogin()
	{
		yield return StartCoroutine(settings_btn.LoginThenInvite());
	}
	void Invite_Friends()
	{
		String message = "Help me defend the galaxy in Bubble Mania - Galaxy Defense";
        FB.AppRequest(message, null, null, null, null, string.Empty, string.Empty, Callback);
	}
	
	void Callback( FBResult result )
	{
		if (!String.IsNullOrEmpty(result.Error)) 
		{
			Debug.Log( "Error: " + result.Error);
		} 
		else if (!String.IsNullOrEmpty( result.Text)) 
		{
			// The stored value is the date of the last reward in short date format "d", and a
			// match with today skips the reward. DateTime.MinValue is the default, so the first
			// invite pays.
			if(PlayerPrefs.GetString(inviteKey, DateTime.MinValue.ToString("d")).Equals(DateTime.Now.ToString("d")))
			  return;
			
			var jsonDictionary = Json.Deserialize( result.Text ) as Dictionary<string,object>;
			var to = (List<object>) jsonDictionary[ "to" ];
			// Coins are added only when the reply lists at least one recipient under "to". The
			// amount comes from LP_AdsManager.inviteVal, not the local constant.
			if( to.Count > 0 ) {
				TheIndestructible.coins += LP_AdsManager.inviteVal;
				PlayerPrefs.SetString(inviteKey, DateTime.Now.ToString("d"));
			}
		}
	}
}
