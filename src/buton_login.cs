/*
 * Drives a Facebook login/logout button and its status panel. A click calls FB.Login or FB.Logout
 * depending on initiere_fb.isLoggedIn. Callbacks then fetch the user's name, friend list and
 * profile picture. StatusChecker runs half a second later and reads the shared initiere_fb.status
 * string to redraw the label, button sprites and picture. Status moves through "Login called",
 * "logged in", "Logout called" and "logged out", and these exact strings must match between the
 * code that sets them and StatusChecker.
 */
using UnityEngine;
using System.Collections;
using Facebook.MiniJSON;
using System.Collections.Generic;

public class buton_login : MonoBehaviour {
	
	public UILabel detalii;
	public UIButton buton_background;
	public GameObject progress;
	public GameObject picture;
	public GameObject texture;
	bool checkuser;
	bool change_picture;
	public UITexture profile_picture;
	
    private string lastResponse = string.Empty;
    private string raspunsul = string.Empty;
    public string ApiQuery = string.Empty;
    public List<object> friends_list_data = null;
	public List<Dictionary<string, string>> friends_list = null;
	
	private object friendsH = null;
	private Dictionary<string, object> responseObject = null;
	private Dictionary<string, object> friend = null;
	private Dictionary<string, string> frnd = null;
	private string [] str = new string[14]; 
	
	void OnEnable()
	{
		// When the panel reopens while logged in, the name is fetched again so the label
		// refreshes.
		if (FB.IsLoggedIn) 
		{
			FB.API("me?fields=name", Facebook.HttpMethod.GET, GetInfoCallback);
        }
	}
	
	void OnClick()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) 
        {
            return;
        }
		if (!initiere_fb.isLoggedIn)
        {
			initiere_fb.status = "Login called";
            CallFBLogin();
        }
        else 
        {
			initiere_fb.status = "Logout called";
            CallFBLogout();
        }	
	}
	
	void LoginCallback(FBResult result)
    {
        ApiQuery = result.Text;
        raspunsul = null;
        if (result.Error != null)
        {
            Debug.Log("Try to reconnect");
        }
        else if (!FB.IsLoggedIn)
        {
            Debug.Log("cancelled by player:\n");
        }
        else
        {
            Debug.Log("Login successful");
			// After a successful login, StatusChecker sees "Login called" and issues the name and
			// friends queries.
			StartCoroutine(StatusChecker());
        }
    }
	
	void GetInfoCallback(FBResult rezultat)
	{
		raspunsul = null;
        if (rezultat.Error != null)
        {
            raspunsul = "Try to reconnect";
        }
        else
        {
            ApiQuery = rezultat.Text;

            if (!ApiQuery.Contains("/picture"))
            {
                // Takes the name as the fourth quote-delimited piece of the raw JSON.
                // {"name":"Player","id":"1"} splits into {, name, :, Player and so on, so str[3]
                // is Player.
                str = rezultat.Text.Split('"');
                raspunsul = "Connected as :\n" + str[3];
                initiere_fb.userul_logat = str[3];
				change_picture = true;
				StartCoroutine(GetTexture());
                // LoginInfo marks the user as logged in and schedules StatusChecker to redraw the
                // panel.
                LoginInfo();
            }
            else
            {
                raspunsul = "Success Response:\n";
				LoginInfo();
            }
        }
	}
	
	void GetFriendsCallback(FBResult result)
	{
		if (result.Error != null)
		{
			Debug.Log("error: " + result.Error);
		}
		else
		{
            ApiQuery = result.Text;

            if (!ApiQuery.Contains("/picture"))
            {
				responseObject = Json.Deserialize(ApiQuery) as Dictionary<string, object>;
			
				friends_list_data = new List<object>();
				// A reply without a friends field leaves friends_list_data as an empty list.
				if (responseObject.TryGetValue ("friends", out friendsH))
				{
					friends_list_data = (List<object>) (((Dictionary<string, object>)friendsH)["data"]);
				}
				FriendsInfo();
			}
		}
	}
	
	public void FriendsInfo()
	{
		friends_list = new List<Dictionary<string, string>>();
		foreach(Dictionary<string, object> friend in friends_list_data)
		{
			frnd = new Dictionary<string, string>();
			// Each entry keeps only id and name, cast to strings.
			frnd["id"] = (string) friend["id"];
			frnd["name"] = (string) friend["name"];
			friends_list.Add(frnd);
		}
	}
	
	public IEnumerator StatusChecker()
	{
		yield return new WaitForSeconds(0.5f);
		// Does nothing until FB.Init has completed.
		if(initiere_fb.isInit)
		{
			if(initiere_fb.status == "Logout called")
			{
				change_picture = false;
				LogoutCalled();
			}

			else if(initiere_fb.status == "logged in")
				yield return StartCoroutine(LoginCalled());

			else if(initiere_fb.status == "Login called")
			{
				FB.API("me?fields=name", Facebook.HttpMethod.GET, GetInfoCallback);
				FB.API("me?fields=friends.limit(100).fields(name,id)", Facebook.HttpMethod.GET, GetFriendsCallback);
			}
			
			else if(initiere_fb.status != "logged in" && initiere_fb.status != "logged out")
				detalii.text = "You are not \nsigned in. ";
		}
	}
	
	void LogoutCalled()
	{		
		detalii.text = "You are not \n signed in. ";
		initiere_fb.status = "logged out";
		buton_background.normalSprite = "modal_btn_facebookLogin";
		buton_background.hoverSprite = buton_background.normalSprite + "_pressed";
		buton_background.pressedSprite = buton_background.normalSprite + "_pressed";
		if(change_picture == false)
		{
			NGUITools.SetActive(picture, true);
			NGUITools.SetActive(texture, false);
		}
		initiere_fb.isLoggedIn = false;
	}
	
	IEnumerator LoginCalled()
	{
		detalii.text = "Connected as :\n" + initiere_fb.userul_logat;
		// Uses the cached texture in initiere_fb.picture, which GetTexture fills.
		profile_picture.mainTexture = initiere_fb.picture;
		if(change_picture == true)
		{
			NGUITools.SetActive(picture, false);
			NGUITools.SetActive(texture, true);
		}
		buton_background.normalSprite = "modal_btn_facebookLogout";
		buton_background.hoverSprite = buton_background.normalSprite + "_pressed";
		buton_background.pressedSprite = buton_background.normalSprite + "_pressed";
		yield return null;
	}
	

	
	public void CallFBLogin()
    {
        // The permission scopes are passed to FB.Login as one comma-separated string.
        FB.Login("email,publish_actions,user_games_activity,user_friends,user_likes", LoginCallback);
    }
	
	void CallFBLogout()
    {
		FB.Logout();
		StartCoroutine(StatusChecker());
    }
	

	
	void LoginInfo()
	{
		if(FB.IsLoggedIn)
		{
			initiere_fb.status = "logged in";
		}
		initiere_fb.isLoggedIn = true;
		StartCoroutine(StatusChecker());
	}
	
	IEnumerator GetTexture()
	{
		// Requests the large profile picture from the Graph API for the current user id.
		WWW url = new WWW("https://graph.facebook.com/" + FB.UserId + "/picture?type=large");
		yield return url;
		// If change_picture is false, a logout happened during the download and the texture is
		// discarded.
		if(change_picture == true)
		{
			profile_picture.mainTexture = url.texture;
		    initiere_fb.picture = url.texture;
		}
	}
	/// <summary>
	/// Uses the same quote-split name extraction as GetInfoCallback, storing the result in
	/// lastResponse.
	/// </summary>
	void Callback(FBResult result)
	{
        if (result.Error != null)
        {
            lastResponse = "Error Response:\n" + result.Error;
        }
        else if (!ApiQuery.Contains("/picture"))
        {
            str = result.Text.Split('"');
			lastResponse = str[3];
        }
        else
        {
            lastResponse = "Success Response:\n";
        }
	}
}
