/*
 * Switches the Facebook panel between a login button and invite/share buttons every frame, based
 * on FB.IsLoggedIn. It also moves each hidden button to another position, and its invite action
 * runs only when a network is reachable.
 */
using UnityEngine;
using Facebook;
using GoogleMobileAds.Api;


public class FbMenus : MonoBehaviour {
	public GameObject loginButon;
	public GameObject inviteButton;
	public GameObject shareButton;
	
	public invite_fb inviteScript;

	public void ShowInvite()
	{

		// With no connection, the invite is silently skipped.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		
		inviteScript.InviteFriends();
	}
	void Update()
	{
		// The login state is copied into initiere_fb.isLoggedIn every frame; MoneyGain.LikeOurPage
		// reads that flag.
		initiere_fb.isLoggedIn = FB.IsLoggedIn;
		if(FB.IsLoggedIn)
		{
			loginButon.SetActive(false);
			inviteButton.SetActive(true);
			shareButton.SetActive(true);
			inviteButton.transform.localPosition = Vector3.up * 2;
			loginButon.transform.localPosition = Vector3.up * 300;
			shareButton.transform.localPosition = new Vector3(139,508,0);
		}
		else
		{
			loginButon.SetActive(true);
			inviteButton.SetActive(false);
			shareButton.SetActive(false);
			inviteButton.transform.localPosition = Vector3.up * 200;
			loginButon.transform.localPosition = Vector3.up * -33;
			shareButton.transform.localPosition = new Vector3(139,808,0);

		}
	}
}
