// The host's part: builds the scenes the scripts load, as the engine would from the scene files
// (objects, names, tags, components with their inspector values and links; prefabs are
// templates outside the scene; art is blank).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public static readonly string[] LevelFiles = { "lvl1", "lvl2", "lvl3", "l1", "l2", "l3" };
	public static readonly string[] BubbleAnimations = { "anim1_00", "anim2_00", "anim3_00", "anim4_00", "anim5_00", "anim6_00", "anim7_00", "anim8_00", "animC_00", "animB_00", "animL_00", "animI_00", "animR_00", "animF_00" };

	/// <summary>The text of each level file, by field name; read from Levels/ unless a test
	/// sets its own.</summary>
	public static Dictionary<string, string> LevelText = new Dictionary<string, string>();

	/// <summary>Starts the game (or another scene, with a seed for Random): the engine hands every
	/// scene load to Build.</summary>
	public static void Boot(string scene = "0.Loading", int seed = 1)
	{
		Engine.SceneBuilder = Build;
		Engine.Boot(scene, seed);
	}

	public static void Build(string scene)
	{
		switch (scene)
		{
			case "0.Loading": Loading(); break;
			case "2.meniuri": Menu(); break;
			case "3.level": Level(); break;
			// a level designer's scene: Generator logs a random level when it starts
			case "Generator": Add<Generator>(Go("Generator")); break;
		}
	}

	/// <summary>2.meniuri, in MenuScene.cs.</summary>
	static partial void Menu();

	/// <summary>3.level, in LevelScene.cs.</summary>
	static partial void Level();

	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null)
			go.tag = tag;
		return go;
	}

	static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	static UILabel Label(string name, GameObject parent) { return Add<UILabel>(Go(name, parent)); }

	/// <summary>A sprite animation with clips of the given frame counts, at 12 frames a second.</summary>
	static GameObject Animation(string name, GameObject parent = null, params int[] frames)
	{
		GameObject go = Go(name, parent);
		Add<Renderer>(go);
		Uni2DSprite sprite = Add<Uni2DSprite>(go);
		foreach (int count in frames.Length > 0 ? frames : new[] { 12, 12, 12, 12, 12, 12, 12 })
			sprite.spriteAnimation.Clips.Add(new Uni2DAnimationClip(count, 12));
		return go;
	}

	static string Level(string file)
	{
		if (!LevelText.TryGetValue(file, out string text))
			LevelText[file] = text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Levels", file + ".txt"));
		return text;
	}

	static void Loading()
	{
		GameObject indestructible = Go("indestructible");
		Add<TheIndestructible>(indestructible, t =>
		{
			t.lvl1 = new TextAsset(Level("lvl1")); t.lvl2 = new TextAsset(Level("lvl2")); t.lvl3 = new TextAsset(Level("lvl3"));
			t.l1 = new TextAsset(Level("l1")); t.l2 = new TextAsset(Level("l2")); t.l3 = new TextAsset(Level("l3"));
			t.planet_colors = new[] { new Color(0.2f, 0.6f, 1f), new Color(1f, 0.5f, 0.2f), new Color(0.6f, 1f, 0.3f) };
		});
		List<GameObject> prefabs = new List<GameObject>();
		List<int> amounts = new List<int>();
		foreach (string name in BubbleAnimations.Concat(PowerAnimations))
		{
			prefabs.Add(Engine.Prefab(Animation(name)));
			amounts.Add(name.Length == 8 && char.IsDigit(name[4]) ? 40 : 6);
		}
		prefabs.Add(Engine.Prefab(World()));
		amounts.Add(3);
		Add<ObjectPool>(indestructible, p => { p.objectPrefabs = prefabs.ToArray(); p.amountToBuffer = amounts.ToArray(); });

		GameObject bule = Go("7.bule", indestructible);
		bule.transform.localPosition = new Vector3(0, 0, FieldZ);
		for (int i = 0; i < 28; i++)
			Go("linia" + (i + 1), bule, -3.63f + (i % 2) * 0.33f, 6f - 0.57f * i);
		Add<Initial_BubbleInstantiation>(bule, b => { b.bule = bule; b.bilasus = Engine.Prefab(GridBubble()); b.DistanceBetweenBubbles = 0.66f; });

		GameObject ads = Go("LP_AdsManager");
		LP_AdsManager manager = Add<LP_AdsManager>(ads);
		LP_Gems gems = Add<LP_Gems>(ads);
		LP_AdMob adMob = Add<LP_AdMob>(ads);
		LP_ApplifierAds unityAds = Add<LP_ApplifierAds>(ads, a => { a.gemsManager = gems; a.adsManager = manager; a.appId = "local"; });
		LP_AdColony adColony = Add<LP_AdColony>(ads, a => { a.gemsManager = gems; a.adsManager = manager; a.androidAppId = "local"; a.androidZone1 = "zone1"; });
		LP_VungleAds vungle = Add<LP_VungleAds>(ads, a => { a.gemsManager = gems; a.adsManager = manager; a.vungleAppID = "local"; });
		manager.adMob = adMob;
		manager.adMessagers = new List<LP_AdsMessager> { unityAds, adColony, vungle };

		GameObject bar = Go("progress");
		UISlider slider = Add<UISlider>(bar);
		Add<loading>(Go("loading"), l => { l.progressbar = bar; l.level_name = "2.meniuri"; });
		Add<friends_score>(Go("friends_score"));
	}

	/// <summary>A level's scoreboard: the best three, the player's own best, the login button
	/// and the picture state.</summary>
	static void Board(GameObject parent)
	{
		UISprite Sprite(string name, GameObject p) { return Add<UISprite>(Go(name, p), s => s.spriteName = name); }
		ScoreBoardEntry Entry(string name)
		{
			GameObject e = Go(name, parent);
			return new ScoreBoardEntry
			{
				fbPic = Add<UITexture>(Go("picture", e)), isFriend = Sprite("friend", e), fbName = Label("name", e), points = Label("points", e),
				star_I = Sprite("star1", e), star_II = Sprite("star2", e), star_III = Sprite("star3", e),
			};
		}
		Add<ScoreBoard>(parent, b =>
		{
			b.firstPlace = Entry("first"); b.secondPlace = Entry("second"); b.thirdPlace = Entry("third");
			b.scoreLabel = Label("score", parent); b.loginButon = Go("login", parent); b.pictureStatus = Sprite("picture_status", parent).gameObject;
		});
	}

	/// <summary>A grid bubble: hidden until a level gives it a colour and an animation; 0.66 wide
	/// (the snap reads the spacing from its scale), its collider reaching 0.33, nudged by Lerping
	/// and recoloured by the rainbow power.</summary>
	public static GameObject GridBubble()
	{
		GameObject b = Go("bilasus", null, 0, 0, "bila");
		Add<Renderer>(b);
		b.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
		Add<SphereCollider>(b, c => c.radius = 0.5f);
		Add<AnimationManager>(b);
		Add<AnimationSpeedChanger>(b, a => a.time = 1);
		Add<Lerping>(b, l => { l.enabled = false; l.Falling_value = 0.57f; l.dist = 0.57f; });
		Add<RainbowSpecial_DeathAnimations>(b);
		return b;
	}

	/// <summary>A world of the map: two markers, its number and its separator; the first marker
	/// holds twenty planets of five level buttons each, the world's hundred levels (a level sprite
	/// as child 0).</summary>
	static GameObject World()
	{
		GameObject w = Go("w1", null, 0, 0, "world");
		GameObject planets = Go("marker0", w);
		Add<level_sprite_changer>(planets);
		GameObject planet = null;
		for (int n = 1; n <= 100; n++)
		{
			if (n % 5 == 1)
				Add<UISprite>(planet = Go("planet" + (n + 4) / 5, planets, 200 * (n / 5)));
			GameObject level = Go(n.ToString(), planet, 0, 100 * ((n - 1) % 5 + 1));
			Add<UISprite>(Go("sprite", level));
			Add<UIButton>(level);
			Add<start_level>(level);
		}
		Go("marker1", w);
		Add<UILabel>(Go("number", w));
		Add<UISprite>(Go("separator", w));
		return w;
	}
}
