/*
 * Shows a per-level leaderboard of the top three scores and the player's own best, and sends new
 * scores to a web service. OnEnable records the enabled board as activeInstance, which the static
 * RefreshData and SaveScore go through, so one board must be enabled before they are called.
 * Loading posts the level key to the service, parses the JSON reply, and sorts players by score
 * from highest to lowest. It then fills three ScoreBoardEntry slots, each of which fetches a
 * Facebook name and picture itself. Scores are also stored in PlayerPrefs under a key from level,
 * world and joc, which is shown offline or when the server has no positive score for the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;
using UnityEngine;


/// <summary>
/// One leaderboard slot: its picture, name, points and star widgets, plus the Facebook id whose
/// name and picture it shows.
/// </summary>
[Serializable]
public class ScoreBoardEntry
{
	public UITexture fbPic;
	public UISprite isFriend;
	public UILabel fbName;
	public UILabel points;
	public string facebookId;

    public UISprite star_I,star_II,star_III;

    public void NameCallback(FBResult result)
    {
        // On an error the name label keeps whatever it had, which is the placeholder or empty
        // text.
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log(result.Error);
            return;
        }

        if (!string.IsNullOrEmpty(result.Text))
        {
            var responseObject = Json.Deserialize(result.Text) as Dictionary<string, object>;
            
            this.fbName.text = responseObject["name"] as string;
        }
    }

    public void SetStars(int stars)
    {
        // All three stars are set full, then the empty ones are set from the top down. For
        // example, 1 leaves only star_I full. Values other than 0, 1 or 2, such as 3, leave all
        // three full.
        star_I.spriteName = star_II.spriteName = star_III.spriteName = "bigStar_full";

        switch (stars)
        {
            case 2:
                star_III.spriteName = "bigStar_empty";
                break;
            case 1:
                star_II.spriteName = star_III.spriteName = "bigStar_empty";
                break;
            case 0:
                star_III.spriteName = "bigStar_empty";
                star_II.spriteName = "bigStar_empty";
                star_I.spriteName = "bigStar_empty";
                break;
        }
    }
}

public class ScoreBoardPlayer : IComparable
{
	public string userId;
	public int userScore;
    public int stars;

	/// <summary>
	/// Compares the other player's score to this one, the reverse of the usual order, so List.Sort
	/// puts the highest score first: 500 comes before 300.
	/// </summary>
	public int CompareTo(object obj)
	{
		ScoreBoardPlayer other = obj as ScoreBoardPlayer;
		
		return other.userScore.CompareTo(this.userScore);
	}
}

public class ScoreBoard : MonoBehaviour
{
    private static ScoreBoard activeInstance;

	private List<ScoreBoardPlayer> players;
	private List<string> friendIds;
	private bool friendIdsFetched;
    public static string world, level;
    public GameObject loginButon;
    public GameObject pictureStatus;
	public ScoreBoardEntry firstPlace;
	public ScoreBoardEntry secondPlace;
	public ScoreBoardEntry thirdPlace;
    public UILabel scoreLabel;

    public bool refreshOnEnable;

    private bool dataReceived = false;

    /// <summary>
    /// Joins mode, world and level: puzzle mode, world "2", level "5" give "p-2-5".
    /// </summary>
    public static string scoreKey
    {
        get
        {
           return ScoreBoard.mode + "-" + world + "-" + level;
        }
    }

    public static string mode
    {
        get
        {
            // Any joc value other than puzzle counts as arcade.
            return TheIndestructible.joc == Static_values.puzzle ? "p" : "a";
        }
    }

	void OnEnable()
	{
        activeInstance = this;
		this.players = new List<ScoreBoardPlayer>();

        // Both branches clear the slots; only a board with refreshOnEnable set loads scores again.
        if (this.refreshOnEnable)
        {
            this.ClearData();
            this.LoadBestScores();
        }
        else
        {
            this.ClearData();
        }
	}
	
	void Update()
	{        
        // Shows the pictures when logged in or once a score reply has been read, and shows the
        // login button otherwise.
        if (initiere_fb.isLoggedIn || this.dataReceived)
        {
            pictureStatus.SetActive(true);
            loginButon.SetActive(false);
        }
        else
        {
            pictureStatus.SetActive(false);
            loginButon.SetActive(true);
        }
	}

	/// <summary>
	/// When logged in, it asks the Graph API for the name, which is filled in by NameCallback, and
	/// downloads the large profile picture. When logged out, it clears the picture and shows the
	/// placeholder name.
	/// </summary>
	IEnumerator GetPlayerPicture(ScoreBoardEntry userData, string namePlaceholder=null)
	{
		if (FB.IsLoggedIn)
		{
            FB.API("/" + userData.facebookId + "/?fields=name", Facebook.HttpMethod.GET, userData.NameCallback);
			WWW fbPic = new WWW("https://graph.facebook.com/"+userData.facebookId+"/picture?type=large");
			yield return fbPic;
			userData.fbPic.mainTexture = fbPic.texture;
		}
		else
		{
			userData.fbPic.mainTexture = null;
			userData.fbName.text = namePlaceholder;
		}
	}

	void ClearData()
	{
        this.firstPlace.fbPic.mainTexture = null;
        this.secondPlace.fbPic.mainTexture = null;
        this.thirdPlace.fbPic.mainTexture = null;

        this.firstPlace.fbName.text = string.Empty;
        this.secondPlace.fbName.text = string.Empty;
        this.thirdPlace.fbName.text = string.Empty;

        this.firstPlace.points.text = string.Empty;
        this.secondPlace.points.text = string.Empty;
        this.thirdPlace.points.text = string.Empty;

        this.firstPlace.SetStars(0);
        this.secondPlace.SetStars(0);
        this.thirdPlace.SetStars(0);

        // Setting the sprite name to null hides the friend badge.
        this.firstPlace.isFriend.spriteName = null;
        this.secondPlace.isFriend.spriteName = null;
        this.thirdPlace.isFriend.spriteName = null;
	}
    public static void RefreshData()
    {
        activeInstance.ClearData();
        activeInstance.LoadBestScores();
    }

    /// <summary>
    /// Does nothing when logged out. The save uses activeInstance for its coroutine and refreshes
    /// the board once the upload succeeds.
    /// </summary>
    public static void SaveScore(int score, int stars)
    {
		if (FB.IsLoggedIn)
		{
            activeInstance.StartCoroutine(activeInstance.SetScore(FB.UserId, score, stars, scoreKey, true));
		}
    }
 
    public IEnumerator SetScore(string uId, int score, int stars, string key, bool refreshGame = false)
    {
        // The local copy is written before the upload, so it is kept even if the request fails.
        // For example, level "5", world "2" and joc 1 give the key "lvl 521".
        PlayerPrefs.SetInt("lvl " + level + world + TheIndestructible.joc, score);
        
        // The user id is placed in the JSON without quotes, unlike in GetNextScores.
        string requestData = "{\"user_id\":" + uId +
            ",\"points\":" + score +
            ",\"stars\":" + stars +
            ",\"level\":\"" + key + "\"}";
        
        WWWForm form = new WWWForm();
        form.AddField("set_score", requestData);
        
        WWW updateScore = new WWW("https://scores.example/bubblemania/score.php", form);
        yield return updateScore;

        // On a failed upload the coroutine stops without refreshing the board.
        if (!string.IsNullOrEmpty(updateScore.error))
        {
            Debug.Log(updateScore.error);
            yield break;
        }

        if (refreshGame)
        {
            this.LoadBestScores();
        }
    }

    private void LoadBestScores()
    {
        // With no network, only the locally stored score is shown and the slots stay as they are.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            this.scoreLabel.text = PlayerPrefs.GetInt("lvl " + level + world + TheIndestructible.joc, 0).ToString();
        }
        else
        {
            this.StartCoroutine(this.GetNextScores());
        }
    }

	private void GetFriendList()
	{
		string fields = "/me?fields=friends";
		FB.API(fields, HttpMethod.GET, this.GetFriendsCallback);    
	}

	private void GetFriendsCallback (FBResult result)
	{
		// The list is replaced on every reply. The flag is set even on error, with an empty list,
		// so the loops waiting on friendIdsFetched do not wait forever.
		this.friendIds = new List<string>();
		
		if (!String.IsNullOrEmpty(result.Error))
		{
			Debug.Log("error: " + result.Error);
		}
		else if (!string.IsNullOrEmpty(result.Text))
		{
			Dictionary<string,object> rootObject = Json.Deserialize(result.Text) as Dictionary<string, object>;
			Dictionary<string,object> friends = rootObject["friends"] as Dictionary<string,object>;
			List<object> data = friends["data"] as List<object>;
			
			for (int i = 0; i < data.Count; i++)
			{
				Dictionary<string,object> profile = (Dictionary<string,object>)data[i];
				
				this.friendIds.Add(profile["id"] as string);
			}
		}

		this.friendIdsFetched = true;
	}

    [System.Obsolete]
	private IEnumerator GetScores()
	{
		while (!this.friendIdsFetched) //Wait until the friends have been fetched from facebook
		{
			yield return new WaitForEndOfFrame();
		}

        string url_lastpart = "{\"id_friends\":{";

        for (int i = 0; i < this.friendIds.Count; i++)
        {
            url_lastpart += "\"" + i + "\":{\"user_id\":" + this.friendIds[i] + "}";
            if (i != this.friendIds.Count - 1)
            {
                url_lastpart += ",";
            }
        }

        url_lastpart += "},\"level\":\"" + scoreKey + "\"}";

		WWWForm form = new WWWForm();
		form.AddField("get_scores", url_lastpart);

		WWW scores = new WWW("https://scores.example/bubblemania/score.php", form);
		yield return scores;
        
        Debug.Log("scores fetched");

        if (string.IsNullOrEmpty(scores.error))
        {
            Dictionary<string, object> responseObject = Json.Deserialize(scores.text) as Dictionary<string, object>;

            List<object> levelScoreData = (List<object>)responseObject["scores"];

            players.Clear();
            for (int i = 0; i < levelScoreData.Count; i++)
            {
                var score = levelScoreData[i] as Dictionary<string, object>;

                // This reply uses the keys user_id and points; GetNextScores reads id and score
                // instead. The numbers arrive as strings and are parsed.
                players.Add(new ScoreBoardPlayer() { userId = score["user_id"] as string, userScore = int.Parse(score["points"] as string), stars = int.Parse(score["stars"] as string) });
            }

            players.Sort();

            if (players.Count > 0)
            {
                firstPlace.facebookId = players[0].userId;
                firstPlace.points.text = players[0].userScore.ToString();
                firstPlace.SetStars(players[0].stars);

                StartCoroutine(GetPlayerPicture(firstPlace));
            }

            if (players.Count > 1)
            {
                secondPlace.facebookId = players[1].userId;
                secondPlace.points.text = players[1].userScore.ToString();
                secondPlace.SetStars(players[1].stars);

                StartCoroutine(GetPlayerPicture(secondPlace));
            }

            if (players.Count > 2)
            {
                thirdPlace.facebookId = players[2].userId;
                thirdPlace.points.text = players[2].userScore.ToString();
                thirdPlace.SetStars(players[2].stars);

                StartCoroutine(GetPlayerPicture(thirdPlace));
            }

            var me = players.Find(x => x.userId.Equals(FB.UserId));

            if (me != null && me.userScore > 0)
            {
                this.scoreLabel.text = me.userScore.ToString();
            }
            else
            {
                this.scoreLabel.text = PlayerPrefs.GetInt("lvl " + level + world + TheIndestructible.joc, 0).ToString();
            }
        }
        else
        {
            Debug.Log("url error: " + scores.error);
        }
	}

	private IEnumerator GetNextScores()
	{
        // Logged-out players are sent as user "0".
        var requestData = "{\"user_id\":\"" + (FB.IsLoggedIn ? FB.UserId : "0") + "\",\"level\":\"" + scoreKey + "\"}";

        bool isLoggedIn = FB.IsLoggedIn;

		// The friend list request runs alongside the score request; its result is awaited only
		// after the scores are parsed.
		if (isLoggedIn)
		{
			this.GetFriendList();
		}

		WWWForm form = new WWWForm();
		form.AddField("get_scores", requestData);
        
		WWW scores = new WWW("https://scores.example/bubblemania/nextscores.php", form);
		yield return scores;

		if (string.IsNullOrEmpty(scores.error))
		{
			Dictionary<string, object> responseObject = Json.Deserialize(scores.text) as Dictionary<string, object>;
            
			List<object> levelScoreData = (List<object>)responseObject["scores"];
			
			players.Clear();
			for (int i = 0; i < levelScoreData.Count; i++)
			{
                var score = levelScoreData[i] as Dictionary<string, object>;
                
				// Each entry's id, score and stars arrive as strings. int.Parse throws on a value
				// that is not a number.
				players.Add(new ScoreBoardPlayer() { userId = score["id"] as string, userScore = int.Parse(score["score"] as string), stars = int.Parse(score["stars"] as string) });
			}
			
			players.Sort();

            // Waits frame by frame for GetFriendsCallback, but only when logged in; otherwise
            // friendIds is never read below.
            while (!this.friendIdsFetched && isLoggedIn)
            {
                yield return new WaitForEndOfFrame();
            }

			if (players.Count > 0)
			{
				firstPlace.facebookId = players[0].userId;
				firstPlace.points.text = players[0].userScore.ToString();
                firstPlace.SetStars(players[0].stars);

				// The friend badge is shown only when the slot's id is in the fetched friend list.
				if (isLoggedIn && this.friendIds.Contains(firstPlace.facebookId))
				{
					firstPlace.isFriend.spriteName = "fbFriend";
				}
				else
				{
					firstPlace.isFriend.spriteName = null;
				}

                // The placeholder name is shown only when logged out.
                StartCoroutine(GetPlayerPicture(firstPlace, "First Place"));
			}
			
			if (players.Count > 1)
			{
				secondPlace.facebookId = players[1].userId;
                secondPlace.points.text = players[1].userScore.ToString();
                secondPlace.SetStars(players[1].stars);

                if (isLoggedIn && this.friendIds.Contains(secondPlace.facebookId))
				{
					secondPlace.isFriend.spriteName = "fbFriend";
				}
				else
				{
					secondPlace.isFriend.spriteName = null;
				}

                StartCoroutine(GetPlayerPicture(secondPlace, "Second Place"));
			}
			
			if (players.Count > 2)
			{
				thirdPlace.facebookId = players[2].userId;
                thirdPlace.points.text = players[2].userScore.ToString();
                thirdPlace.SetStars(players[2].stars);
                    
                if (isLoggedIn && this.friendIds.Contains(thirdPlace.facebookId))
				{
					thirdPlace.isFriend.spriteName = "fbFriend";
				}
				else
				{
					thirdPlace.isFriend.spriteName = null;
				}

                StartCoroutine(GetPlayerPicture(thirdPlace, "Third Place"));
			}

            // The server score is shown only if it is above zero; otherwise the local best for
            // this level, defaulting to 0, is shown.
            if (isLoggedIn)
            {
                var me = players.Find(x => x.userId.Equals(FB.UserId));
                // Update player info if player is in score list
                if (me != null && me.userScore > 0)
                {
                    this.scoreLabel.text = me.userScore.ToString();
                }
                else
                {
                    this.scoreLabel.text = PlayerPrefs.GetInt("lvl " + level + world + TheIndestructible.joc, 0).ToString();
                }
            }
            else
            {
                this.scoreLabel.text = PlayerPrefs.GetInt("lvl " + level + world + TheIndestructible.joc, 0).ToString();
            }
		}
		else
		{
			Debug.Log("url error: " + scores.error);
			// On a request error the slots keep their cleared state and only the local best is
			// shown.
			this.scoreLabel.text = PlayerPrefs.GetInt("lvl " + level + world + TheIndestructible.joc, 0).ToString();
		}
	}
}
