/*
 * Holds the game's shared state in static fields that any script can read, and keeps item counters
 * and coins in PlayerPrefs so they last across runs. Awake seeds the unlock keys on a first run,
 * then copies the saved progress, coins and hero choice into statics. Start keeps the object alive
 * across scene loads and, only in the "0.Loading" scene, splits six assigned text assets into line
 * arrays. ShowAd counts its calls and asks the ads manager for an ad only every few calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class TheIndestructible : MonoBehaviour {
	public const string rainbow1Key = "rainbow1";
	public const string rainbow2Key = "rainbow2";
	public const string bomb1Key = "bomb1";
	public const string bomb2Key = "bomb2";
	public const string laser1Key = "laser1";
	public const string laser2Key = "laser2";
	public const string rocket1Key = "rocket1";
	public const string rocket2Key = "rocket2";
	public const string gas1Key = "gas1";
	public const string gas2Key = "gas2";
	public const string trumpet1Key = "trumpet1";
	public const string trumpet2Key = "trumpet2";

	/// <summary>
	/// Each item counter reads its PlayerPrefs key on every access and returns 20 until a value is
	/// stored. The setter writes straight through, so after setting rainbow1 to 5, later reads
	/// return 5.
	/// </summary>
	public static int rainbow1 {
		get {
			return PlayerPrefs.GetInt (rainbow1Key, 20);
		}
		set {
			PlayerPrefs.SetInt (rainbow1Key, value);
		}
	}

	public static int rainbow2 {
		get {
			return PlayerPrefs.GetInt (rainbow2Key, 20);
		}
		set {
			PlayerPrefs.SetInt (rainbow2Key, value);
		}
	}

	public static int bomb1 {
		get {
			return PlayerPrefs.GetInt (bomb1Key, 20);
		}
		set {
			PlayerPrefs.SetInt (bomb1Key, value);
		}
	}

	public static int bomb2 {
		get {
			return PlayerPrefs.GetInt (bomb2Key, 20);
		}
		set {
			PlayerPrefs.SetInt (bomb2Key, value);
		}
	}

	public static int laser1 {
		get {
			return PlayerPrefs.GetInt (laser1Key, 20);
		}
		set {
			PlayerPrefs.SetInt (laser1Key, value);
		}
	}

	public static int laser2 {
		get {
			return PlayerPrefs.GetInt (laser2Key, 20);
		}
		set {
			PlayerPrefs.SetInt (laser2Key, value);
		}
	}

	public static int rocket1 {
		get {
			return PlayerPrefs.GetInt (rocket1Key, 20);
		}
		set {
			PlayerPrefs.SetInt (rocket1Key, value);
		}
	}

	public static int rocket2 {
		get {
			return PlayerPrefs.GetInt (rocket2Key, 20);
		}
		set {
			PlayerPrefs.SetInt (rocket2Key, value);
		}
	}

	public static int gas1 {
		get {
			return PlayerPrefs.GetInt (gas1Key, 20);
		}
		set {
			PlayerPrefs.SetInt (gas1Key, value);
		}
	}

	public static int gas2 {
		get {
			return PlayerPrefs.GetInt (gas2Key, 20);
		}
		set {
			PlayerPrefs.SetInt (gas2Key, value);
		}
	}

	public static int trumpet1 {
		get {
			return PlayerPrefs.GetInt (trumpet1Key, 20);
		}
		set {
			PlayerPrefs.SetInt (trumpet1Key, value);
		}
	}

	public static int trumpet2 {
		get {
			return PlayerPrefs.GetInt (trumpet2Key, 20);
		}
		set {
			PlayerPrefs.SetInt (trumpet2Key, value);
		}
	}
	
	public static bool SoundMuted;
	public static bool MusicMuted;
	
	//Level Stuff
	public static bool meniu_pauza;
	public static bool LevelContainsIce, LevelContainsRainbow, LevelContainsLightning;
	public static bool level_found;

	//Items and combos:
	public static bool special_activated;
	public static int combo_counter;

	/// <summary>
	/// The getter returns the cached cos field without touching PlayerPrefs. The setter updates the
	/// cache and saves it under "Coins_no", so assigning cos directly would skip the save.
	/// </summary>
	public static int coins {
		get {
			return cos;
		}
		set {
			cos = value;
			PlayerPrefs.SetInt ("Coins_no", cos);
		}
	}
	//Save stuff
	public static string last_world;
	public static string last_lvl_unlocked;
	
	public static string last_world_arc;
	public static string last_lvl_unlocked_arc;
	
	public static int index_cu_nivel;
	
	
	private static string lvl;
	public static int last_score;
	public static string currentLevel {
		get {
			return lvl;
		}
		set {
			lvl = value;	
		}
	}

	public static string level_X;
	public static string mode;
	public static int invites;
	public static List<Color> materia; 
	public static List<int> texturesL;

	public static int bubblesPerLevel = 0;

	const int adMaxCount = 4;

	public static Color theme_color;
	public Color[] planet_colors;
	
	public static int bubblesThrown = 0;

	/// <summary>
	/// Number of ShowAd calls since the last ad was shown.
	/// </summary>
	private static int current;

	public static bool canShowAd;
	
	// Lines for each file:
	public static string[] lines1 = new string[1500];
	public static string[] lines2 = new string[1500];
	public static string[] lines3 = new string[1500];
	
	// Lines for Level Files #Campaigns:
	public static string[] linez1 = new string[3000];    
	public static string[] linez2 = new string[3000];    
	public static string[] linez3 = new string[3000];

	public static string[] linie = new string[29];

	public static int joc = 0;
	
	private static int cos = 200;

	//Campaign stuff
	public static int difficulty = 1;
	public static int selected_hero = 1;

	public static string user = "";
	public static string world = "";

	public static bool first_share = true;

	/// <summary>
	/// Calls one to four raise current from 0 to 4. The fifth call clears the banner flag, shows an
	/// ad and resets current to 0, then the increment leaves it at 1, so four more calls are
	/// needed. While the banner flag is false, current keeps growing, and the first call after the
	/// flag turns true shows an ad.
	/// </summary>
	public static void ShowAd()
	{
		if (current >= adMaxCount && BannerController.canShowAd) {
			BannerController.canShowAd = false;
			current = 0;
			LP_AdsManager.instance.ShowAd (false);
		}
		current++;
	}


	void Awake(){
		Application.targetFrameRate = 60;
		selected_hero = PlayerPrefs.GetInt("selected_hero", 1);
		// Going through the coins setter also writes the loaded value, 200 when none is saved,
		// back to "Coins_no".
		coins = PlayerPrefs.GetInt ("Coins_no", 200);
		
		// first_play stays 0 until this block sets it, so the seeding to world "w1", level "1"
		// runs once and later launches keep their saved progress.
		if(PlayerPrefs.GetInt("first_play", 0) == 0){
			PlayerPrefs.SetString("last_world","w1");
			PlayerPrefs.SetString("last_lvl_unlocked","1");
			
			PlayerPrefs.SetString("last_world_arc","w1");
			PlayerPrefs.SetString("last_lvl_unlocked_arc","1");
			
			PlayerPrefs.SetInt("first_play", 1);
		}
		
		last_world_arc =  PlayerPrefs.GetString ("last_world_arc");
		last_lvl_unlocked_arc = PlayerPrefs.GetString ("last_lvl_unlocked_arc");
		
		last_world =  PlayerPrefs.GetString ("last_world");
		last_lvl_unlocked = PlayerPrefs.GetString ("last_lvl_unlocked");
	}
	
	void Start(){
		SoundMuted = false;
		MusicMuted = false;
		
		DontDestroyOnLoad(this.gameObject);
		
		// "\n"[0] is the newline character, so each asset is split into one entry per line.
		if(Application.loadedLevelName == "0.Loading"){
			fileread1 = lvl1.text;
			fileread2 = lvl2.text;
			fileread3 = lvl3.text;
			
			flr1 = l1.text;
			flr2 = l2.text;
			flr3 = l3.text;
			
			lines1 = fileread1.Split("\n"[0]);
			lines2 = fileread2.Split("\n"[0]);
			lines3 = fileread3.Split("\n"[0]);	
			
			linez1 = flr1.Split("\n"[0]);
			linez2 = flr2.Split("\n"[0]);
			linez3 = flr3.Split("\n"[0]);
		}
	}

	private string flr1;
	private string flr2;
	private string flr3;
	private string fileread1;
	private string fileread2;
	private string fileread3;
	
	//Levels Stuff
	public TextAsset lvl1;
	public TextAsset lvl2;
	public TextAsset lvl3;

	public TextAsset l1;
	public TextAsset l2;
	public TextAsset l3;
}
