/*
 * Fetches and posts per-level scores for the player and their Facebook friends through a score
 * server, and keeps this object across scene loads. LoadBestScores asks the Facebook SDK for the
 * friend list and starts Get_Score. Get_Score waits until the callback sets friendIdsFetched, then
 * posts hand-built JSON holding the ids and a level key. Set_Score posts one player's points
 * together with the stored stars. Two on-screen buttons trigger the two paths.
 */
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections;
using System.Collections.Generic;

public class friends_score : MonoBehaviour {
	public Transform friend_container;
	WWW url;
	WWW w;
	WWWForm form;
	int index;
	string friend_star_nr;
	string url_lastpart;
	string text;
	string param;
	
	object friendsH = null;
	Transform selected_friend;
	Dictionary<string, object> responseObject = null;
	private List<string> friendIds;
	private bool friendIdsFetched = false;
	
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
	}
	

	void LoadBestScores()
	{
		// Reset first so that Get_Score waits for this fetch rather than an earlier one.
		friendIdsFetched = false;
		GetFriendList();
		StartCoroutine(Get_Score());
	}


	void GetFriendList()
	{
		FB.API("/me?fields=friends", Facebook.HttpMethod.GET, GetFriendsCallback);
	}

	void GetFriendsCallback(FBResult result)
	{
		// The list is created even on error, so Get_Score still runs, possibly with no ids. The
		// player's own id is appended after the friends.
		friendIds = new List<string>();
		if (!string.IsNullOrEmpty(result.Error)) 
		{
			Debug.Log("error: " + result.Error);
		} 
		else if (!string.IsNullOrEmpty(result.Text)) 
		{
			responseObject = Json.Deserialize(result.Text) as Dictionary<string, object>;

			Dictionary<string, object> friends = responseObject["friends"] as Dictionary<string,object>;
			List<object> friendsList = friends["data"] as List<object>;
			for (int i = 0; i < friendsList.Count; i++) 
			{
				Dictionary<string, object> friendObject = (Dictionary<string, object>) friendsList[i];
				
				friendIds.Add(friendObject["id"] as string);
			}
			friendIds.Add(FB.UserId);
		}
		// Set on every outcome, so the waiting coroutine always continues.
		friendIdsFetched = true;
	}
	
	public IEnumerator Get_Score()
	{
		while(!friendIdsFetched)
			yield return new WaitForEndOfFrame();

		url_lastpart = "{\"id_friends\":{";
				 
		for(index=0; index < friendIds.Count ;++index)
		{
			// Builds entries keyed by position: ids 5 and 9 give
			// {"0":{"user_id":5},"1":{"user_id":9}}. Ids are inserted unquoted, as JSON numbers.
			url_lastpart += "\"" + index.ToString() + "\"" + ":{\"user_id\":" + friendIds[index] + "}";
			if(index != friendIds.Count - 1)
				url_lastpart += ",";
		}
		// The level key joins world and level as text, so world 2 and level 7 give "27".
		url_lastpart += "},\"level\":\"" + ScoreBoard.world + ScoreBoard.level + "\"}";
		form = new WWWForm();
		form.AddField("get_scores", url_lastpart);
		url = new WWW("https://scores.example/bubblemania/score.php", form);
		yield return url;
		if ( string.IsNullOrEmpty( url.error )) 
		{
			responseObject = Json.Deserialize(url.text) as Dictionary<string, object>;
			// Each returned score object's fields are only logged.
			List<object> levelScoreData = (List<object>) responseObject["scores"];
			for (int i = 0 ; i < levelScoreData.Count; i++) 
			{
				Dictionary<string, object> score = levelScoreData[i] as Dictionary<string, object>;
				foreach(string q in score.Keys) 
				{
					Debug.Log(q + " " + score[q]);
				}
			}
			Debug.Log("scores fetched: " + levelScoreData.Count);
		} 
		else 
		{
			Debug.Log("url error: " + url.error);
		}
	}
	
	public IEnumerator Set_Score (string uId, int score)
	{
		// Stars come from the PlayerPrefs key "stars" plus currentLevel, defaulting to 0.
		param = "{\"user_id\":" + uId + ",\"points\":" + score.ToString()  + ",\"stars\":" + PlayerPrefs.GetInt("stars" + TheIndestructible.currentLevel, 0).ToString() + ",\"level\":\"" + ScoreBoard.world + ScoreBoard.level + "\"}";
		form = new WWWForm();
		form.AddField("set_score", param);
		w = new WWW("https://scores.example/bubblemania/score.php", form);
		yield return w;
		if ( !string.IsNullOrEmpty( w.error )) 
		{
			Debug.Log(w.error);
		} 
		else 
		{
			Debug.Log("pam pam");
		}
	}
	
	void OnGUI()
	{
		// Two fixed 100-pixel buttons; "set" posts two hard-coded ids and scores, and "get" loads
		// the friends' scores.
		if(GUI.Button(new Rect(100, 100, 100, 100), "set"))
		{
			StartCoroutine(Set_Score("100000000000001", 7852));
			StartCoroutine(Set_Score("100000000000002",9452));
		}
		if(GUI.Button(new Rect(200, 100, 100, 100), "get"))
		{
			LoadBestScores();
		}
	}
}
