/*
 * Each test boots the game to the 2.meniuri menu with ToMenu, after resetting PlayerPrefs, the
 * Facebook account, login state and which ad networks are filled. It then drives buttons through
 * At and Click from MenuTests and checks coins, PlayerPrefs, labels and posted data. The
 * constructor starts a score server and a picture server for every test and points WWW_HOSTS at
 * them; Dispose stops both and restores the variable. Ann builds the account whose ids match the
 * scores the server is seeded with. Picture reads a texture's bytes back as text so they can be
 * compared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static MenuTests;

/// <summary>The jobs on the phone's services (PROJECT.md 6-9), run through 2.meniuri as the host
/// builds it; each test has its own score server and picture server.</summary>
public class ServicesTests : IDisposable
{
	readonly ScoreServer server = new ScoreServer();
	readonly PictureServer pictures = new PictureServer();
	/// <summary>
	/// The previous value is kept so Dispose can put it back.
	/// </summary>
	readonly string hosts = Environment.GetEnvironmentVariable("WWW_HOSTS");

	public ServicesTests()
	{
		server.Start();
		pictures.Start();
		// Entries are name=address pairs separated by ';'. They send the score host and
		// graph.facebook.com to this test's own servers.
		Environment.SetEnvironmentVariable("WWW_HOSTS", "scores.example=" + server.Address + ";graph.facebook.com=" + pictures.Address);
	}

	public void Dispose()
	{
		server.Stop();
		pictures.Stop();
		// If the variable was unset before, passing null removes it again.
		Environment.SetEnvironmentVariable("WWW_HOSTS", hosts);
	}

	/// <summary>Boots a first run (200 coins) with the given account, no one logged in and no ad
	/// filled but those asked, and runs until the menu has started.</summary>
	static void ToMenu(FacebookAccount account = null, bool adMob = false, bool banner = false)
	{
		// Clearing PlayerPrefs gives a first run, with 200 coins and no saved views, likes or best
		// scores.
		PlayerPrefs.DeleteAll();
		FB.Logout(); FB.Account = account; FB.NextError = null; FB.Posts.Clear();
		// These login fields are static, so a previous test's login would otherwise survive.
		initiere_fb.status = initiere_fb.userul_logat = string.Empty; initiere_fb.isLoggedIn = false; initiere_fb.picture = null;
		TheIndestructible.joc = 0; TheIndestructible.first_share = true;
		InterstitialAd.Filled = adMob; BannerView.Filled = banner;
		// The video networks start unfilled; tests that need one set its Filled flag afterwards.
		Advertisement.Filled = AdColony.Filled = VungleAndroid.Filled = false;
		Scenes.Boot();
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "2.meniuri", 40));
		// One more frame lets the menu's start-up scripts run before the test clicks anything.
		Engine.Frame();
	}

	/// <summary>Ann (id 1) with friends Bob (2) and Cid (3), Ann and Bob with pictures.</summary>
	static FacebookAccount Ann()
	{
		// The ids match those seeded on the score server. Cid has no picture.
		FacebookAccount ann = new FacebookAccount("1", "Ann");
		ann.Friends["2"] = "Bob";
		ann.Friends["3"] = "Cid";
		ann.Pictures["1"] = Encoding.UTF8.GetBytes("ann.jpg");
		ann.Pictures["2"] = Encoding.UTF8.GetBytes("bob.jpg");
		return ann;
	}

	/// <summary>The bytes a picture widget shows, as text; null with none.</summary>
	static string Picture(string path)
	{
		Texture shown = At(path).GetComponent<UITexture>().mainTexture;
		// A missing texture gives null. Otherwise the non-public "data" field is read and decoded
		// as UTF-8, so Ann's pictures come back as "ann.jpg" and "bob.jpg".
		return shown == null ? null : Encoding.UTF8.GetString((byte[])typeof(Texture2D).GetField("data", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(shown));
	}

	const string LogFB = "UI Root/5.12.LogFB";

	/// <summary>Settings, then the Facebook entry of the small menu.</summary>
	static void OpenSettings(string entry)
	{
		// OnPress(true) on Settings opens the small menu.
		At("UI Root/1.MeniuPP/4.Settings").SendMessage("OnPress", true);
		Click("UI Root/5.tiny_menu/" + entry);
		Engine.Frame();
	}

	/// <summary>Logs in with the Facebook panel's login button.</summary>
	static void LogIn()
	{
		OpenSettings("2.facebook");
		Click(LogFB + "/login");
		Engine.Frame();
		Assert.True(initiere_fb.isLoggedIn);
	}

	static int Coins { get { return TheIndestructible.coins; } }

	// ---- job 6: coins ----

	[Fact]
	public void CoinsPanelKeepsTheCountAndOnlyACompletedPurchasePaysOnce()
	{
		ToMenu();
		List<string> consumed = new List<string>();
		// This records consumed product ids in order, so the test can show each purchase is
		// consumed once.
		Action<GooglePurchase> onConsumed = p => consumed.Add(p.productId);
		GoogleIABManager.consumePurchaseSucceededEvent += onConsumed;
		try
		{
			// paid while the panel (and its IAP) was closed: found and consumed when billing starts
			GoogleIAB.CompletePurchase("coins3");
			// Completing a purchase while the panel is closed pays nothing at that moment.
			Assert.Equal(200, Coins);

			Click("UI Root/1.MeniuPP/coins");
			GameObject panel = At("UI Root/5.11.GetMoreCoins");
			// Twenty frames let the panel slide to y = 0 and billing start. The waiting coins3 is
			// then consumed, yet the count stays 200.
			Engine.Frames(20);
			Assert.Equal(0, panel.transform.localPosition.y);
			Assert.Equal(new[] { "coins3" }, consumed);
			Assert.Equal(200, Coins);

			// Clicking the buy buttons only starts purchases; the coins stay at 200.
			foreach (string buy in new[] { "coins1", "coins2", "coins3" })
				Click("UI Root/5.11.GetMoreCoins/" + buy);
			Assert.Equal(200, Coins);
			GoogleIAB.CompletePurchase("coins1");
			// Completing coins1 pays 1500, taking 200 to 1700, and saves it under "Coins_no".
			Assert.Equal(1700, Coins);
			Assert.Equal(1700, PlayerPrefs.GetInt("Coins_no"));
			Assert.Equal(new[] { "coins3", "coins1" }, consumed);
			Engine.Frame();
			// The label shows the new count one frame later.
			Assert.Equal("1700", At("UI Root/1.MeniuPP/coins/coin_nr").GetComponent<UILabel>().text);

			Click("UI Root/5.11.GetMoreCoins/back");
			Assert.True(Engine.RunUntil(() => !panel.activeSelf, 60));
		}
		finally
		{
			// The event is static, so it is detached here or later tests would keep adding to this
			// list.
			GoogleIABManager.consumePurchaseSucceededEvent -= onConsumed;
		}
	}

	// ---- job 7: ads ----

	[Fact]
	public void WatchAdShowsAnInterstitialAndAddsTheAdValue()
	{
		ToMenu(adMob: true);
		int shown = InterstitialAd.ShownCount;
		Click("UI Root/1.MeniuPP/coins");
		Click("UI Root/5.11.GetMoreCoins/watchAd");
		// One interstitial is shown, and it pays adValue once and counts one view for the day.
		Assert.Equal(shown + 1, InterstitialAd.ShownCount);
		Assert.Equal(200 + LP_AdsManager.adValue, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("views_day"));
	}

	[Fact]
	public void WithoutAdMobEachVideoNetworkAloneRewardsEveryShowAndNoneFilledNothing()
	{
		// two shows each, so the networks' turn moves past the filled one and comes back
		foreach (string network in new[] { "none", "unity", "adcolony", "vungle" })
		{
			// ToMenu runs again on every pass, so each network starts from 200 coins.
			ToMenu();
			Advertisement.Filled = network == "unity";
			AdColony.Filled = network == "adcolony";
			VungleAndroid.Filled = network == "vungle";
			LP_AdsManager.instance.ShowAd(true);
			LP_AdsManager.instance.ShowAd(true);
			// With no network filled, nothing pays. With one filled, both shows pay, giving 200 +
			// 2·adValue.
			Assert.Equal(200 + (network == "none" ? 0 : 2 * LP_AdsManager.adValue), Coins);
		}
	}

	[Fact]
	public void AdsRewardAtMostTenTimesADay()
	{
		ToMenu(adMob: true);
		int shown = InterstitialAd.ShownCount;
		// Nine views already counted means the first show is the tenth and pays, while the second
		// is shown without pay.
		PlayerPrefs.SetInt("views_day", 9);
		LP_AdsManager.instance.ShowAd(true);
		LP_AdsManager.instance.ShowAd(true);
		Assert.Equal(shown + 2, InterstitialAd.ShownCount);
		Assert.Equal(200 + LP_AdsManager.adValue, Coins);
		Assert.False(LP_AdsManager.CanBeRewarded());

		// Moving the stored day back one starts a new day on the next show, which pays again and
		// resets the count to 1.
		PlayerPrefs.SetString("last_day", DateTime.Now.AddDays(-1).ToShortDateString());
		LP_AdsManager.instance.ShowAd(true);
		Assert.Equal(200 + 2 * LP_AdsManager.adValue, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("views_day"));
	}

	[Fact]
	public void BannerShowsWhileEnabledAndLevelEndAdsComeEveryFourthCallItAllows()
	{
		ToMenu(adMob: true, banner: true);
		GameObject banner = GameObject.Find("BannerController");
		// The banner shows only while BannerController is active.
		Assert.Single(BannerView.Showing);
		banner.SetActive(false);
		Assert.Empty(BannerView.Showing);

		int shown = InterstitialAd.ShownCount;
		// the count is static: at most five calls reach the first ad, then the banner must allow again
		for (int i = 0; i < 5 && InterstitialAd.ShownCount == shown; i++)
			TheIndestructible.ShowAd();
		Assert.Equal(shown + 1, InterstitialAd.ShownCount);
		Assert.False(BannerController.canShowAd);
		for (int i = 0; i < 4; i++)
			TheIndestructible.ShowAd();
		// While canShowAd is false, four more calls show nothing.
		Assert.Equal(shown + 1, InterstitialAd.ShownCount);

		banner.SetActive(true);
		// Turning the banner back on lets the very next call show an ad.
		Assert.Single(BannerView.Showing);
		TheIndestructible.ShowAd();
		Assert.Equal(shown + 2, InterstitialAd.ShownCount);
		banner.SetActive(false);
		// Toggling restarts the gate, so of four calls only the fourth shows: 2, 2, 2, 3 over the
		// starting count.
		banner.SetActive(true);
		List<int> counts = new List<int>();
		for (int i = 0; i < 4; i++)
		{
			TheIndestructible.ShowAd();
			counts.Add(InterstitialAd.ShownCount - shown);
		}
		Assert.Equal(new[] { 2, 2, 2, 3 }, counts);
		// Level-end ads pay no coins.
		Assert.Equal(200, Coins);
	}

	// ---- job 8: Facebook ----

	[Fact]
	public void LoginShowsTheNameAndPictureLogoutRevertsAndTheMenuFollows()
	{
		ToMenu(Ann());
		Assert.True(initiere_fb.isInit);
		OpenSettings("2.facebook");
		GameObject login = At(LogFB + "/login"), invite = At(LogFB + "/invite"), share = At(LogFB + "/share");
		// Logged out, the panel offers only login.
		Assert.Equal(new[] { true, false, false }, new[] { login.activeSelf, invite.activeSelf, share.activeSelf });
		Click(LogFB + "/login");
		Engine.Frame();
		Assert.Equal(new[] { false, true, true }, new[] { login.activeSelf, invite.activeSelf, share.activeSelf });

		// the info panel refreshes on enable and its button logs out and in
		OpenSettings("4.info");
		GameObject info = At("UI Root/5.10.GameInfo");
		UILabel details = At("UI Root/5.10.GameInfo/details").GetComponent<UILabel>();
		UIButton look = info.GetComponent<UIButton>();
		GameObject picture = At("UI Root/5.10.GameInfo/picture"), texture = At("UI Root/5.10.GameInfo/texture");
		Assert.True(Engine.RunUntil(() => details.text == "Connected as :\nAnn", 60));
		Assert.Equal("logged in", initiere_fb.status);
		Assert.Equal("Ann", initiere_fb.userul_logat);
		Assert.Equal(new[] { false, true }, new[] { picture.activeSelf, texture.activeSelf });
		Assert.Equal(new[] { "modal_btn_facebookLogout", "modal_btn_facebookLogout_pressed" }, new[] { look.normalSprite, look.pressedSprite });
		// The picture arrives from the picture server, so the test allows many frames.
		Assert.True(Engine.RunUntil(() => Picture("UI Root/5.10.GameInfo/texture") == "ann.jpg", 3000));

		// Clicking the info button while logged in logs out, with the status going "Logout called"
		// then "logged out".
		info.SendMessage("OnClick");
		Assert.Equal("Logout called", initiere_fb.status);
		Assert.True(Engine.RunUntil(() => initiere_fb.status == "logged out", 60));
		Assert.Equal("You are not \n signed in. ", details.text);
		Assert.Equal(new[] { true, false }, new[] { picture.activeSelf, texture.activeSelf });
		Assert.Equal("modal_btn_facebookLogin", look.normalSprite);
		Assert.False(FB.IsLoggedIn);
		Engine.Frame();
		// One frame later, the Facebook panel is back to login only.
		Assert.Equal(new[] { true, false, false }, new[] { login.activeSelf, invite.activeSelf, share.activeSelf });

		info.SendMessage("OnClick");
		Assert.Equal("Login called", initiere_fb.status);
		Assert.True(Engine.RunUntil(() => details.text == "Connected as :\nAnn", 120));
		Assert.Equal(new[] { false, true }, new[] { picture.activeSelf, texture.activeSelf });
		// The friend list holds Bob and Cid by id, without Ann.
		Assert.Equal(new[] { "2", "3" }, info.GetComponent<buton_login>().friends_list.Select(f => f["id"]));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LoginOfflineCancelledOrFailingChangesNothing()
	{
		ToMenu();
		OpenSettings("4.info");
		GameObject info = At("UI Root/5.10.GameInfo");
		UILabel details = At("UI Root/5.10.GameInfo/details").GetComponent<UILabel>();
		string shown = details.text, look = info.GetComponent<UIButton>().normalSprite;
		// Ann is given only later, so this login is cancelled and leaves everything unchanged.
		info.SendMessage("OnClick"); // no account: cancelled
		Engine.Frames(60);
		Assert.False(FB.IsLoggedIn);
		OpenSettings("2.facebook"); // its check asks for the friends, which fails
		Engine.Frames(60);

		FB.Account = Ann();
		FB.NextError = "An unknown error occurred"; // the next call fails: no query reissued meanwhile takes it
		Engine.Reachability = NetworkReachability.NotReachable;
		initiere_fb.status = string.Empty;
		// Offline, the click does not even set the status.
		info.SendMessage("OnClick"); // offline: not even tried
		Assert.Equal(string.Empty, initiere_fb.status);
		Engine.Frames(2);
		Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Online, the login meets the queued error and fails, so the label and sprite keep their
		// earlier values.
		info.SendMessage("OnClick");
		Engine.Frames(60);
		Assert.False(FB.IsLoggedIn);
		Assert.False(initiere_fb.isLoggedIn);
		Assert.Equal(shown, details.text);
		Assert.Equal(look, info.GetComponent<UIButton>().normalSprite);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void InviteRewardsOnceADay()
	{
		ToMenu(Ann());
		LogIn();
		Click(LogFB + "/invite");
		Engine.Frame();
		// The first invite pays inviteVal, and a second one the same day pays nothing.
		Assert.Equal(200 + LP_AdsManager.inviteVal, Coins);
		Click(LogFB + "/invite");
		Engine.Frame();
		Assert.Equal(200 + LP_AdsManager.inviteVal, Coins);
	}

	[Fact]
	public void ShareAsksForLoginWhenLoggedOutThenPostsAndRewardsOnceADay()
	{
		ToMenu(Ann());
		Assert.False(At(LogFB).activeSelf);
		At(LogFB + "/share").GetComponent<share_fb>().ShareScore();
		// Sharing while logged out opens the Facebook panel instead, posting nothing and paying
		// nothing.
		Assert.True(At(LogFB).activeSelf);
		Assert.Empty(FB.Posts);
		Assert.Equal(200, Coins);
		Engine.Frame();
		Click(LogFB + "/login");
		Engine.Frame();

		// The share text is built from these statics.
		TheIndestructible.last_score = 4200; TheIndestructible.level_X = "3"; TheIndestructible.mode = "puzzle";
		Click(LogFB + "/share");
		Click(LogFB + "/share");
		// Two clicks post twice: a "started playing" caption first, then one carrying the score.
		Assert.Equal(new[] { "I just started playing Bubble Mania - Galaxy Defense", "This game is awesome !" }, FB.Posts.Select(p => p["linkCaption"]));
		Assert.StartsWith("I just scored 4200 points on level 3", FB.Posts[1]["linkDescription"]);
		// Only one of the two shares pays.
		Assert.Equal(200 + LP_AdsManager.shareVal, Coins);
	}

	[Fact]
	public void LikingThePageRewardsOnceOnReturnFromTheBrowser()
	{
		FacebookAccount ann = Ann();
		ann.LikedPages.Add("FACEBOOK_PAGE_ID");
		ToMenu(ann);
		LogIn();
		GameObject like = At(LogFB + "/like");
		for (int i = 0; i < 2; i++)
		{
			// Each round opens the page's URL, then pauses and resumes as a return from the
			// browser does. After both rounds the coins hold a single likeValue.
			like.SendMessage("OnClick");
			Assert.Equal("http://facebook.com/FACEBOOK_PAGE_ID", Engine.OpenedUrls.Last());
			Engine.Broadcast("OnApplicationPause", true);
			Engine.Broadcast("OnApplicationPause", false);
			Engine.Frame();
			Assert.Equal(200 + LP_AdsManager.likeValue, Coins);
		}
	}

	[Fact]
	public void FacebookErrorsOfflineOrNobodyReachedGiveNoReward()
	{
		FacebookAccount ann = Ann();
		ToMenu(ann);
		LogIn();
		// The error makes the first invite fail, the second runs offline, and the third has no
		// friends to reach.
		FB.NextError = "An unknown error occurred";
		Click(LogFB + "/invite");
		Engine.Reachability = NetworkReachability.NotReachable;
		Click(LogFB + "/invite");
		Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		ann.Friends.Clear();
		Click(LogFB + "/invite");

		GameObject like = At(LogFB + "/like");
		// The first like finds the page not yet liked. The second finds it liked but meets the
		// queued error.
		like.SendMessage("OnClick");
		Engine.Broadcast("OnApplicationPause", false);
		ann.LikedPages.Add("FACEBOOK_PAGE_ID");
		FB.NextError = "An unknown error occurred";
		like.SendMessage("OnClick");
		Engine.Broadcast("OnApplicationPause", false);
		Engine.Frame();
		Assert.Equal(200, Coins);
		// Neither like was counted, so "page_liked" stays 0.
		Assert.Equal(0, PlayerPrefs.GetInt("page_liked"));
		Assert.Empty(Engine.Errors);
	}

	// ---- job 9: scoreboard ----

	const string Modal = "UI Root/2.LevelModal/modal/";
	static UILabel Label(string path) { return At(Modal + path).GetComponent<UILabel>(); }
	static string Sprite(string path) { return At(Modal + path).GetComponent<UISprite>().spriteName; }
	/// <summary>
	/// This gives each place's stars as "1,0,0" style text: 1 for a full star, 0 otherwise.
	/// </summary>
	static string Stars(string place) { return string.Join(",", new[] { "star1", "star2", "star3" }.Select(s => Sprite(place + "/" + s) == "bigStar_full" ? 1 : 0)); }

	/// <summary>Puzzle, then level 1 of world 1 on the map: the level modal.</summary>
	static void ChooseLevelOne()
	{
		Click("UI Root/1.MeniuPP/2.Puzzle");
		Scenes.LevelButton("w1", 1).SendMessage("OnClick");
	}

	[Fact]
	public void LevelModalShowsTheBestThreeWithFriendMarksAndOwnBestAndAWinUpdatesIt()
	{
		// The board key for world 1 level 1 is "p-w1-1". Id 7 is not among Ann's friends, and Cid
		// (3) scores too low for the top three.
		server.SetScore("p-w1-1", "2", 9000, 3);
		server.SetScore("p-w1-1", "7", 7000, 1);
		server.SetScore("p-w1-1", "1", 5000, 2);
		server.SetScore("p-w1-1", "3", 100, 0);
		ToMenu(Ann());
		LogIn();
		ChooseLevelOne();
		Assert.True(Engine.RunUntil(() => Label("third/points").text != "", 3000));
		// Sorted by points, the top three are Bob 9000, id 7 7000 and Ann 5000, so Cid's 100 is
		// left out.
		Assert.Equal(new[] { "9000", "7000", "5000" }, new[] { "first", "second", "third" }.Select(p => Label(p + "/points").text));
		Assert.Equal(new[] { "1,1,1", "1,0,0", "1,1,0" }, new[] { "first", "second", "third" }.Select(Stars));
		// Only Bob carries the friend mark. Ann is the player herself, and 7 is not a friend.
		Assert.Equal(new[] { "fbFriend", null, null }, new[] { "first", "second", "third" }.Select(p => Sprite(p + "/friend")));
		Assert.True(Engine.RunUntil(() => Picture(Modal + "first/picture") != null && Picture(Modal + "third/picture") != null, 3000));
		Assert.Equal(new[] { "Bob", "", "Ann" }, new[] { "first", "second", "third" }.Select(p => Label(p + "/name").text));
		Assert.Equal(new[] { "bob.jpg", null, "ann.jpg" }, new[] { "first", "second", "third" }.Select(p => Picture(Modal + p + "/picture")));
		// Ann's own best comes from the server: 5000.
		Assert.Equal("5000", Label("score").text);

		// 8000 beats her 5000, so it is stored under "lvl 1w11" and the board reorders.
		ScoreBoard.SaveScore(8000, 3);
		Assert.True(Engine.RunUntil(() => Label("score").text == "8000", 3000));
		Assert.Equal(8000, PlayerPrefs.GetInt("lvl 1w11"));
		Assert.Equal(new[] { "9000", "8000", "7000" }, new[] { "first", "second", "third" }.Select(p => Label(p + "/points").text));
		// the unknown id 7 now third: its 404 takes Ann's picture back to none
		Assert.True(Engine.RunUntil(() => Picture(Modal + "second/picture") == "ann.jpg" && Picture(Modal + "third/picture") == null, 3000));
		Assert.Equal("Ann", Label("second/name").text);
	}

	[Fact]
	public void AFailedFriendListStillFillsTheBoardWithoutFriendMarks()
	{
		server.SetScore("p-w1-1", "2", 9000, 3);
		ToMenu(Ann());
		LogIn();
		FB.NextError = "An unknown error occurred";
		ChooseLevelOne();
		Assert.True(Engine.RunUntil(() => Label("first/points").text == "9000", 3000));
		Assert.Null(Sprite("first/friend"));
		// With no local best saved, the own score shows 0.
		Assert.Equal("0", Label("score").text);
	}

	[Fact]
	public void AWinWhileLoggedInUploadsTheScoreToTheWinScoreBoard()
	{
		server.SetScore("p-w1-1", "2", 200, 1);
		FB.Account = Ann(); FB.NextError = null;
		// Ann logs in directly, without the menu.
		FB.Login("", null);
		Play.Start(1, 1, 1, Play.Puzzle("11"));
		Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// This shot makes three 1s and wins the level. Ann's 300 then ranks above id 2's 200.
		Play.Shoot(-2.31f, 12.5f);
		UILabel first = At("Modale/7.Win/ScoreBoard/first/points").GetComponent<UILabel>(), second = At("Modale/7.Win/ScoreBoard/second/points").GetComponent<UILabel>();
		Assert.True(Engine.RunUntil(() => second.text == "200", 3000));
		Assert.Equal("300", first.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LoggedOutOrOfflineTheModalShowsTheLocalBest()
	{
		server.SetScore("p-w1-1", "1", 5000, 2);
		ToMenu();
		// Logged out, the modal ignores the server's 5000 for Ann and shows the local 4200 under a
		// "First Place" placeholder.
		PlayerPrefs.SetInt("lvl 1w11", 4200);
		ChooseLevelOne();
		Assert.True(Engine.RunUntil(() => Label("first/points").text != "", 3000));
		Assert.Equal("First Place", Label("first/name").text);
		Assert.Null(Sprite("first/friend"));
		Assert.Equal("4200", Label("score").text);

		Engine.Reachability = NetworkReachability.NotReachable;
		PlayerPrefs.SetInt("lvl 1w11", 4300);
		// Offline, RefreshData empties the board at once but still shows the new local best, 4300.
		ScoreBoard.RefreshData();
		Assert.Equal("", Label("first/points").text);
		Assert.Equal("4300", Label("score").text);
	}

	[Fact]
	public void DebugSetAndGetButtonsPostAndReadTheFriendsScores()
	{
		FacebookAccount ann = Ann();
		// Dan and Eve are the two friends whose scores the "get" button reports.
		ann.Friends["100000000000001"] = "Dan";
		ann.Friends["100000000000002"] = "Eve";
		ToMenu(ann);
		LogIn();
		// These statics point the debug buttons at world w1, level 2.
		ScoreBoard.world = "w1"; ScoreBoard.level = "2";
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// Console output is captured to read the log, and restored in finally even if a wait
		// fails.
		Console.SetOut(log);
		try
		{
			Engine.ClickGui("set");
			// "pam pam" appearing twice splits the log into three parts.
			Assert.True(Engine.RunUntil(() => log.ToString().Split("pam pam").Length == 3, 3000));
			Engine.ClickGui("get");
			Assert.True(Engine.RunUntil(() => log.ToString().Contains("scores fetched"), 3000));
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("scores fetched: 2", log.ToString());
		Assert.Contains("points 7852", log.ToString());
		Assert.Contains("points 9452", log.ToString());
	}
}
