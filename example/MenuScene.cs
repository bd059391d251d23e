// 2.meniuri as the engine loads it: main menu, world map (worlds from the pool), level modal with
// the loading bar, hero menu with abilities and the charges shop, coins, settings and their panels,
// the back key, music and the menu's HUD effects. Panels slide 100 units a frame; art is blank.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The carousel heroes, named as their unlock keys (hero_locked_ + name).</summary>
	static readonly string[] HeroNames = { "1. Turcoaz_Idle", "2. Rosu_Idle", "3. Verde_Idle", "4. Galben_Idle", "5. Mov_Idle", "6. Portocaliu_Idle" };

	/// <summary>A level's button on the shown world map (world w1..w3, level 1..100).</summary>
	public static GameObject LevelButton(string world, int level)
	{
		// Searches the world-tagged objects for the one named world, then each planet under its
		// first child for a child named with the level number; the first match wins, and a world
		// that isn't found or a missing level gives null, as the is pattern rejects a null
		// FindChild result.
		foreach (GameObject w in GameObject.FindGameObjectsWithTag("world"))
			if (w.name == world)
				foreach (Transform planet in w.transform.GetChild(0))
					if (planet.FindChild(level.ToString()) is Transform button)
						return button.gameObject;
		return null;
	}

	static partial void Menu()
	{
		GameObject Sprite(string name, GameObject parent, float x = 0, float y = 0, string sprite = null, bool active = true)
		{
			GameObject go = Go(name, parent, x, y);
			// Without a sprite name the object's own name is used; every sprite starts 100 × 100.
			Add<UISprite>(go, s => { s.spriteName = sprite ?? name; s.width = s.height = 100; });
			go.SetActive(active);
			return go;
		}
		GameObject Button(string name, GameObject parent, float x = 0, float y = 0)
		{
			GameObject go = Sprite(name, parent, x, y);
			// The button's normal sprite is the sprite of the same name, and its 100 × 100
			// collider covers the sprite exactly.
			Add<UIButton>(go, b => b.normalSprite = name);
			Add<BoxCollider>(go, c => c.size = new Vector3(100, 100, 1));
			return go;
		}
		// a method the button's onClick list calls
		void OnClick(GameObject button, EventDelegate.Callback call) { EventDelegate.Add(button.GetComponent<UIButton>().onClick, call); }
		// A panel that slides from y init to y final; hidden until opened.
		moving_modals Panel(GameObject go, float init, float final, GameObject dim, bool active = false)
		{
			// The panel is moved to init before it is hidden, so opening it later starts the slide
			// from there; z is set to 0.
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, init, 0);
			go.SetActive(active);
			// All panels share speed 6000 and the one dimmer as background.
			return Add<moving_modals>(go, m => { m.init_value = init; m.final_value = final; m.move_with_y = 6000; m.background = dim; });
		}

		GameObject cameraObject = Go("Camera", null, 0, 0, "MainCamera");
		// An orthographic size of half the screen height gives one world unit per pixel of height,
		// the units the 480 × 800 backdrops and 100-unit buttons are in.
		Camera camera = Add<Camera>(cameraObject, c => c.orthographicSize = Engine.ScreenHeight / 2f);
		GameObject musicObject = Go("BackgroundMusic");
		AudioSource music = Add<AudioSource>(musicObject);
		// The menu music is a new AudioClip named menu.
		Add<BackgroundMusic>(musicObject, b => b.sound_file = new AudioClip { name = "menu" });
		AudioSource sfx = Add<AudioSource>(Go("AudioSourceSFX"));
		Add<initiere_fb>(Go("initiere_fb"));
		Add<BannerController>(Go("BannerController"), b => b.adMobBannerId = "banner");

		GameObject ui = Go("UI Root");
		// The dimmer starts see-through with its full-screen collider off.
		GameObject dim = Sprite("0.background", ui);
		dim.GetComponent<UISprite>().alpha = 0;
		Add<BoxCollider>(dim, c => { c.size = new Vector3(480, 800, 1); c.enabled = false; });

		// main menu
		GameObject meniu = Go("1.MeniuPP", ui);
		Add<rescale_meniuri>(meniu, r => { r.rescaling_value = 1; r.val1 = 0.75f; r.val2 = 0.6f; r.val3 = 0.5f; r.maincam = camera; });
		// a panel's backdrop, behind its buttons: what a touch outside the tiny menu meets
		void Backdrop(GameObject panel)
		{
			// At local z 1 the backdrop lies behind the panel's buttons at z 0, and its 480 × 800
			// collider catches touches the buttons miss.
			GameObject fundal = Sprite("0.fundal", panel);
			fundal.transform.localPosition = new Vector3(0, 0, 1);
			Add<BoxCollider>(fundal, c => c.size = new Vector3(480, 800, 1));
		}
		Backdrop(meniu);
		// Puzzle, arcade and hero sit 150 apart at y 100, -50 and -200.
		GameObject puzzle = Button("2.Puzzle", meniu, 0, 100), arcade = Button("3.Arcade", meniu, 0, -50), heroButton = Button("7.Hero", meniu, 0, -200);
		Add<Bounciness>(puzzle);
		Add<Bounciness>(arcade);
		Add<Bounciness_manager>(Go("bounce", meniu), b => b.gameObjects = new[] { puzzle, arcade });
		// Top right at (180, 340); the same spot on the hero menu holds its settings.
		GameObject settingsMain = Go("4.Settings", meniu, 180, 340);
		Sprite("settings", settingsMain);
		Add<FPS_Counter>(meniu, f => f.LabelFPS = Label("FPS", meniu));

		// world select: worlds go under background0; its grandparent's last child is the anchor the
		// current level is brought to
		GameObject selW = Go("1.SelW", ui);
		selW.SetActive(false);
		Backdrop(selW);
		// scroll's parent is selW, so the anchor made at the end must stay selW's last child;
		// anything added to selW after it would take that place.
		GameObject background0 = Go("background0", Go("scroll", selW));
		Add<buton_back_meniuPP>(Button("0.back", selW, -180, 340), b => { b.SelW = selW; b.MeniuPP = meniu; });
		GameObject[] marks = new GameObject[3], difficulty = new GameObject[3];
		// Only the first difficulty mark starts shown; the buttons at x -100, 0 and 100 each get a
		// child named 1, 2 or 3.
		for (int d = 0; d < 3; d++)
		{
			marks[d] = Sprite("difficulty_on" + (d + 1), selW, -100 + 100 * d, -300, null, d == 0);
			Go((d + 1).ToString(), difficulty[d] = Button("difficulty" + (d + 1), selW, -100 + 100 * d, -300));
		}
		// Each difficulty button gets all three marks.
		foreach (GameObject d in difficulty)
			Add<arcade_difficulty>(d, a => { a.s1 = marks[0]; a.s2 = marks[1]; a.s3 = marks[2]; });
		GameObject creator = Go("map_creator");
		// The three world spots stand 1000 apart in y.
		GameObject[] spots = { Go("world_spot1", creator, 0, 0), Go("world_spot2", creator, 0, 1000), Go("world_spot3", creator, 0, 2000) };
		Add<map_creator>(creator, m =>
		{
			// ObjectPool.instance must exist when the menu is built; Array.Find gives null if no
			// prefab is named w1.
			m.world = Array.Find(ObjectPool.instance.objectPrefabs, p => p.name == "w1");
			m.root = creator; m.parent = background0; m.music = music;
			m.w1 = spots[0]; m.w2 = spots[1]; m.w3 = spots[2];
		});

		// hero menu: the carousel turns planeta 60 degrees a hero
		GameObject heroMenu = Go("6.Hero", ui);
		heroMenu.SetActive(false);
		hero_menu_rotation rotation = Add<hero_menu_rotation>(heroMenu);
		Backdrop(heroMenu);
		GameObject planeta = Go("planeta", heroMenu);
		GameObject[] carousel = new GameObject[6];
		UISprite[] heroSprites = new UISprite[6];
		for (int h = 0; h < 6; h++)
		{
			// Hero h sits on a circle of radius 200 at h × 60 degrees: h 1 is at (-173.2, 100)
			// turned -60 degrees, h 3 at (0, -200) turned -180.
			carousel[h] = Sprite(HeroNames[h], planeta, -200 * (float)Math.Sin(h * Math.PI / 3), 200 * (float)Math.Cos(h * Math.PI / 3));
			carousel[h].transform.eulerAngles = new Vector3(0, 0, -60 * h);
			heroSprites[h] = carousel[h].GetComponent<UISprite>();
			// Sizes grow by 10 a hero, from 100 × 120 for the first to 150 × 170 for the sixth.
			heroSprites[h].width = 100 + 10 * h; heroSprites[h].height = 120 + 10 * h;
			// The first hero gets no buy button or HeroItem.
			if (h > 0)
			{
				GameObject buy = Button("buy", carousel[h]);
				// Costs are 500 × (h + 1), 1000 for the second hero up to 3000 for the sixth; the
				// buy button calls Aquire.
				OnClick(buy, Add<HeroItem>(carousel[h], i => { i.cost = 500 * (h + 1); i.heroKey = HeroNames[h]; i.button = buy; i.costLabel = Label("cost", buy); }).Aquire);
			}
		}
		// The tick starts hidden.
		GameObject tick = Sprite("tick", heroMenu, 0, 100, null, false);
		GameObject heroShown = Sprite("hero", heroButton);
		Add<change_hero_sprite>(heroButton, c =>
		{
			c.hero = heroShown;
			c.hero1 = heroSprites[0]; c.hero2 = heroSprites[1]; c.hero3 = heroSprites[2]; c.hero4 = heroSprites[3]; c.hero5 = heroSprites[4]; c.hero6 = heroSprites[5];
		});
		Add<main_hero_selection>(Button("select", heroMenu, 0, -100), s => { s.tick = tick; s.hero_parent = heroMenu; s.hero_main_menu = heroButton; s.heroes = carousel; });

		// the charges shop, opened by an ability's add button
		GameObject shop = Go("BuyMoreSpecials", ui);
		// Unlike the other panels the shop starts at y 0 and its slide ends at -1500.
		Panel(shop, 0, -1500, dim);
		// A charge costs 20 in the small and large packs (100 for 5, 400 for 20) and about 16.7 in
		// the medium one (200 for 12).
		ChargesShop charges = Add<ChargesShop>(shop, c => { c.smallCost = 100; c.smallCount = 5; c.mediumCost = 200; c.mediumCount = 12; c.largeCost = 400; c.largeCount = 20; });
		UISprite x5 = Button("x5", shop, -150).GetComponent<UISprite>(), x12 = Button("x12", shop).GetComponent<UISprite>(), x20 = Button("x20", shop, 150).GetComponent<UISprite>();
		OnClick(x5.gameObject, charges.BuySmall);
		OnClick(x12.gameObject, charges.BuyMedium);
		OnClick(x20.gameObject, charges.BuyLarge);
		GameObject shopClose = Button("0.close", shop, 180, 300);
		// This close button is also each add_more_specials' close_button.
		Add<buton_back_meniuPP>(shopClose);

		UISprite[] specialSprites = new UISprite[2];
		for (int slot = 1; slot <= 2; slot++)
		{
			// The two ability slots sit at x -100 and 100, y -250.
			GameObject special = Go(slot == 1 ? "1.special" : "2.super_special", heroMenu, slot == 1 ? -100 : 100, -250);
			// The slot sprites show hero1_sp1 and hero1_sp2.
			specialSprites[slot - 1] = Sprite("sprite", special, 0, 0, "hero1_sp" + slot).GetComponent<UISprite>();
			GameObject addMore = Button("add_more", special);
			// A copy of slot per iteration for the lambdas to capture, which the for variable is
			// not.
			int s = slot;
			// Each add button is a hidden panel that slides from 0 to -60.
			Panel(addMore, 0, -60, dim);
			Add<add_more_specials>(addMore, a =>
			{
				a.special_slot_nr = s; a.lowest_depth = 20; a.BuyMoreSpecials = shop; a.close_button = shopClose; a.hero_menu = heroMenu;
				a.special_x5 = x5; a.special_x12 = x12; a.special_x20 = x20; a.cShop = charges;
			});
			AbilityItem item = Add<AbilityItem>(special, a =>
			{
				a.slot = s; a.hRot = rotation; a.label = Label("charges", special);
				a.lockedSprite = Sprite("locked", special).GetComponent<UISprite>(); a.unlockedSprite = Sprite("unlocked", special).GetComponent<UISprite>();
				a.requiredRank = s == 1 ? HeroRankClassification.Lieut : HeroRankClassification.Major; a.requiredRankForRefill = HeroRankClassification.General;
			});
			Add<sprite_pressed>(special, p => { p.add_more = addMore; p.abItem = item; });
		}
		// The carousel rotation is wired only now, after the planet, tick and ability sprites
		// exist.
		rotation.planeta = planeta; rotation.main_hero_tick = tick; rotation.special1 = specialSprites[0]; rotation.special2 = specialSprites[1];

		// rank tabs: child 0 the selected look, child 1 the tab that selects it
		UILabel description = Label("description", heroMenu);
		GameObject[] ranks = new GameObject[4];
		string[] rankNames = { "About", "Lieut", "Major", "General" };
		for (int r = 0; r < 4; r++)
		{
			ranks[r] = Go(rankNames[r], heroMenu, -150 + 100 * r, -350);
			// Only About starts selected, and its tab is hidden, so every tab shown selects
			// another rank.
			GameObject selected = Sprite("1." + rankNames[r] + "_selected", ranks[r], 0, 0, null, r == 0);
			GameObject tab = Button("2." + rankNames[r] + "_deselected", ranks[r]);
			if (r > 0)
				OnClick(tab, Add<HeroRank>(selected, k => { k.description = selected.name.Substring(2, selected.name.Length - 11); k.descriptionLabel = description; k.myRank = (HeroRankClassification)Enum.Parse(typeof(HeroRankClassification), k.description); }).EnableDescription);
			tab.SetActive(r != 0);
		}
		foreach (GameObject rank in ranks)
			Add<select_rank>(rank.transform.GetChild(1).gameObject, s => { s.hero_rotation = heroMenu; s.about = ranks[0]; s.lieut = ranks[1]; s.major = ranks[2]; s.general = ranks[3]; });
		Add<buton_back_world>(Button("back", heroMenu, -180, 340), b => { b.SelW = meniu; b.SelLVL = heroMenu; b.hero_main_menu = heroButton; });
		GameObject settingsHero = Go("4.Settings", heroMenu, 180, 340);
		Sprite("settings", settingsHero);
		Add<HeroHelper>(heroMenu, h => h.animObject = Sprite("swipe_hint", heroMenu));

		start_puzzle StartButton(GameObject go, GameObject panel)
		{
			// The puzzle and hero buttons share start_puzzle, differing only in the panel passed
			// as SelW.
			return Add<start_puzzle>(go, s => { s.backgrond = dim.GetComponent<UISprite>(); s.SelW = panel; s.MeniuPP = meniu; s.background0 = background0; s.Hero_menu = heroMenu; s.tick = tick; });
		}
		StartButton(puzzle, selW);
		StartButton(heroButton, heroMenu);
		Add<start_arcade>(arcade, s => { s.SelW = selW; s.MeniuPP = meniu; s.background0 = background0; s.background = dim.GetComponent<UISprite>(); });

		// level modal: the scoreboard, play (with the hero made for the level) and close
		GameObject levelModal = Go("2.LevelModal", ui);
		GameObject modal = Go("modal", levelModal);
		// Of the panels only the level modal is built shown, at y 1500.
		Panel(modal, 1500, 0, dim, true);
		// Every star starts as bigStar_empty.
		UISprite Star(string name) { return Sprite(name, modal, 0, 0, "bigStar_empty").GetComponent<UISprite>(); }
		Add<modal_update>(levelModal, m =>
		{
			m.lowest_depth = 20; m.modal = modal; m.background = dim;
			m.star1 = Star("star1"); m.star2 = Star("star2"); m.star3 = Star("star3");
			m.Level = Label("level", modal); m.High_Score = Label("high_score", modal);
		});
		Board(modal);
		GameObject loadingBar = Go("LoadingBar", levelModal);
		Panel(loadingBar, 1500, 0, dim);
		GameObject bar = Go("bar", loadingBar);
		Add<UISlider>(bar);
		// The bar loads 3.level, the level scene, whose own bar loads 2.meniuri back.
		Add<loading>(loadingBar, l => { l.progressbar = bar; l.level_name = "3.level"; l.enabled = false; });
		Add<Hints>(loadingBar, h => h.text = Label("hint", loadingBar));
		GameObject play = Button("6.play", modal, 0, -250);
		Add<play_level>(play, p => { p.lowest_depth = 20; p.LoadingBar = loadingBar; p.background = dim; });
		// the heroes as the level shows them (hidden until PentruLevel shows one); clips idle, idle
		// 1..3, cannon idle, death, transform
		GameObject[] heroes = new GameObject[6];
		for (int h = 0; h < 6; h++)
		{
			heroes[h] = Animation("hero" + (h + 1), null, 12, 10, 10, 10, 12, 12, 12);
			heroes[h].tag = "hero";
			heroes[h].renderer.enabled = false;
			Add<BubbleListContainer>(heroes[h]);
			Add<IdleAnimationsHero>(heroes[h]);
			Engine.Prefab(heroes[h]);
		}
		// CreateSelectedHero gets all six heroes.
		Add<CreateSelectedHero>(play, c => c.heroes = heroes);
		// The close button takes the whole level modal as modal_up.
		Add<buton_back_meniuPP>(Button("5.close", modal, 180, 300), b => b.modal_up = levelModal);

		// coins: the three coin buttons open the same panel
		GameObject getCoins = Go("5.11.GetMoreCoins", ui), coinsTitle = Go("coins_title", ui);
		Panel(getCoins, 1500, 0, dim);
		Panel(coinsTitle, 1500, 0, dim);
		// Each coin button below buys one of the three SKUs.
		IAP iap = Add<IAP>(getCoins, i => { i.iapKey = "key"; i.firstSku = "coins1"; i.secondSku = "coins2"; i.thirdSku = "coins3"; });
		OnClick(Button("coins1", getCoins, -150), iap.PurchaseFirst);
		OnClick(Button("coins2", getCoins), iap.PurchaseSecond);
		OnClick(Button("coins3", getCoins, 150), iap.PurchaseThird);
		GameObject coinsBack = Button("back", getCoins);
		// The back button slides from 200 to 100.
		Panel(coinsBack, 200, 100, dim);
		GameObject[] coinButtons = new GameObject[3];
		GameObject[] coinPanels = { meniu, selW, heroMenu };
		// One coin button per panel, each at (-100, 340), all opening getCoins with its title and
		// back button.
		for (int c = 0; c < 3; c++)
		{
			coinButtons[c] = Button("coins", coinPanels[c], -100, 340);
			Add<coins_btn>(coinButtons[c], b => { b.lowest_depth = 20; b.coin_nr = Label("coin_nr", b.gameObject); b.GetMoreCoins = getCoins; b.Name = coinsTitle; b.Back_Btn = coinsBack; b.background = dim; });
		}
		// buton_back_world's coins fields take the three coin buttons here.
		Add<buton_back_world>(coinsBack, b => { b.coins1 = coinButtons[0]; b.coins2 = coinButtons[1]; b.coins3 = coinButtons[2]; });
		// LP_AdsManager.instance must exist when the menu is built.
		Add<buton_watchAd>(Button("watchAd", getCoins, 0, -200), w => w.AdManager = LP_AdsManager.instance);

		// settings: the tiny menu and the panels its buttons open
		GameObject tiny = Go("5.tiny_menu", ui, 150, 150);
		tiny.SetActive(false);
		// The 150 × 400 collider spans the four buttons below, 100 tall at y 150 down to -150, so
		// y -200 to 200.
		Add<BoxCollider>(tiny, c => c.size = new Vector3(150, 400, 1));
		Add<settings_touch_away>(tiny, t => t.direction = new Vector3(0, 0, 1));
		GameObject gameInfo = Go("5.10.GameInfo", ui), logFB = Go("5.12.LogFB", ui), logGoogle = Go("5.14.LogGoogle", ui), gameplay = Go("5.13.Gameplay", ui), info = Go("12.Buying_info", ui);
		// game info starts shown (off screen): its buton_login checks the Facebook state for the
		// Facebook button
		foreach (GameObject panel in new[] { gameInfo, logFB, logGoogle, gameplay, info })
		{
			// Gameplay gets no close button; its back button comes later.
			Panel(panel, 1500, 0, dim, panel == gameInfo);
			if (panel != gameplay)
				Add<buton_back_meniuPP>(Button("1.close", panel, 180, 300));
		}
		settings_button SettingsButton(string name, GameObject parent, int nr, float y)
		{
			return Add<settings_button>(Button(name, parent, 0, y), s =>
			{
				// Every settings button knows both settings buttons, the tiny menu and all four
				// panels; button_nr tells them apart.
				s.button_nr = nr; s.lowest_depth = 20; s.settings_btn = settingsMain; s.settings_btn_hero = settingsHero; s.tiny_menu = tiny;
				s.Gameplay = gameplay; s.GameInfo = gameInfo; s.LogFB = logFB; s.LogGoogle = logGoogle;
			});
		}
		SettingsButton("1.gameplay", tiny, 1, 150);
		// The Facebook button is kept for invite, share and like.
		settings_button fbLogin = SettingsButton("2.facebook", tiny, 2, 50);
		SettingsButton("3.google", tiny, 3, -50);
		SettingsButton("4.info", tiny, 4, -150);
		foreach (GameObject s in new[] { settingsMain, settingsHero })
			Add<sprite_pressed>(s, p => p.tiny_menu = tiny);
		buton_login Login(GameObject go)
		{
			return Add<buton_login>(go, l =>
			{
				// gameInfo is built with Go, not Button, so it has no UIButton of its own; the
				// login button made by Button does.
				l.detalii = Label("details", go); l.buton_background = go.GetComponent<UIButton>() ?? Add<UIButton>(go); l.picture = Sprite("picture", go);
				// The profile picture texture starts hidden.
				l.texture = Go("texture", go); l.profile_picture = Add<UITexture>(l.texture); l.texture.SetActive(false);
			});
		}
		buton_login login = Login(gameInfo);
		GameObject infoButton = Go("0.info", gameInfo, -180, 300);
		Sprite("info", infoButton);
		// It gets the buying info as its tiny_menu and a lowest_depth of 30, against 20 elsewhere.
		Add<sprite_pressed>(infoButton, p => { p.tiny_menu = info; p.lowest_depth = 30; });
		// Only page 1 starts shown.
		GameObject page1 = Sprite("page1", info), page2 = Sprite("page2", info, 0, 0, null, false), page3 = Sprite("page3", info, 0, 0, null, false);
		Add<next_page>(Button("next", info, 150, -300), n => { n.page1 = page1; n.page2 = page2; n.page3 = page3; n.page_number_label = Label("page", info); });
		GameObject inviteButton = Button("invite", logFB, 0, 0), shareButton = Button("share", logFB, 0, -100);
		invite_fb invite = Add<invite_fb>(inviteButton, i => { i.settings_btn = fbLogin; i.login = login; });
		Add<share_fb>(shareButton, s => s.settings_btn = fbLogin);
		GameObject like = Button("like", logFB, 0, -200);
		OnClick(like, Add<MoneyGain>(like, m => m.settings_btn = fbLogin).LikeOurPage);
		// A second buton_login sits on the Facebook panel's login button.
		Add<FbMenus>(logFB, f => { f.loginButon = Login(Button("login", logFB)).gameObject; f.inviteButton = inviteButton; f.shareButton = shareButton; f.inviteScript = invite; });
		// Here the coins fields hold the game info, Facebook and gameplay panels.
		Add<buton_back_world>(Button("back", gameplay, 180, 300), b => { b.coins1 = gameInfo; b.coins2 = logFB; b.coins3 = gameplay; });
		// The sound and music toggles each take the button's own UISprite and their AudioSource,
		// sfx or music.
		Add<Sound_off>(Button("sound", gameplay, 0, 100), s => { s.off_btn_name = "sound_off"; s.on_btn_name = "sound_on"; s.button_background = s.GetComponent<UISprite>(); s.x = sfx; s.label = Label("label", s.gameObject); });
		Add<Music_off>(Button("music", gameplay, 0, -100), s => { s.off_btn_name = "music_off"; s.on_btn_name = "music_on"; s.button_background = s.GetComponent<UISprite>(); s.x = music; s.label = Label("label", s.gameObject); });

		// the back key closes the open submenu
		Add<TurnON_OFF>(selW, t => { t.panelsON = new[] { meniu }; t.panelsOFF = new[] { selW }; });
		Add<TurnON_OFF>(heroMenu, t => { t.panelsON = new[] { meniu }; t.panelsOFF = new[] { heroMenu }; });
		// The back key handler gets the main menu, world select and hero menu.
		Add<AndroidBackButtonPressed>(Go("AndroidBackButtonPressed"), a => { a.menu1 = meniu; a.menu2 = selW; a.menu3 = heroMenu; });
		// last child of the world select: where start_level brings the current level
		Go("anchor", selW, 0, -100);
	}
}
