// 3.level as the engine loads it: the field, walls, cannon with its bubble prefab, HUD, labels,
// the special buttons with the four power folders, the permission areas, pause, the Win, Lose and
// Pause modals with their buttons, the arcade descent and the level start. CameraScale fits the
// 480x800 screen to x -4.625..4.625 with its top at field_top, y 14.5: the top row at y 12.5
// (puzzle) or 23.4 (arcade, the field above the screen), the cannon at (0, 1.5), the bottom wall at
// 2.8; the cannon's bubbles wait at z -5.7, the areas touched are in front of them.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The depth of the field and of what meets it (the rocket's marker is drawn at -3.371408).</summary>
	public const float FieldZ = -3.37f;

	/// <summary>The pooled animations the hero powers turn the cannon bubble into (in 0.Loading).</summary>
	public static readonly string[] PowerAnimations = { "anim_rainbow1", "anim_rainbow2", "anim_bomb1", "anim_bomb2" };

	static partial void Level()
	{
		// Places the object with Go at (x, y), then sets its local position again to add the depth
		// z, which Go is not given; the collider is w by h and 1 deep, and trigger and layer
		// default to a solid collider on layer 0.
		GameObject Box(string name, GameObject parent, float x, float y, float z, float w, float h, bool trigger = false, int layer = 0)
		{
			GameObject go = Go(name, parent, x, y);
			go.transform.localPosition = new Vector3(x, y, z);
			go.layer = layer;
			Add<BoxCollider>(go, c => { c.size = new Vector3(w, h, 1); c.isTrigger = trigger; });
			return go;
		}
		// The sprite shows the art named like the object; passing active false builds it hidden.
		UISprite Sprite(string name, GameObject parent, bool active = true)
		{
			GameObject go = Go(name, parent);
			go.SetActive(active);
			return Add<UISprite>(go, s => s.spriteName = name);
		}
		Uni2DSprite Uni(string name, GameObject parent, float x = 0, float y = 0) { return Add<Uni2DSprite>(Go(name, parent, x, y)); }
		GameObject Inactive(GameObject go) { go.SetActive(false); return go; }
		// Prefab objects are made with no parent at the origin, optionally tagged, and handed to
		// Engine.Prefab, whose return value is what the callers keep.
		GameObject Prefab(string name, string tag = null) { return Engine.Prefab(Go(name, null, 0, 0, tag)); }

		GameObject camObject = Go("Main Camera", null, 0, 7, "MainCamera");
		// The UI camera below gets depth 3, one above this one, so Unity draws the HUD and modals
		// after the field.
		Camera maincam = Add<Camera>(camObject, c => c.depth = 2);
		// field_top's y 14.5 is the screen top that CameraScale fits to, so moving it moves the
		// whole visible range.
		Add<CameraScale>(Go("field_top", null, 0, 14.5f), s => s.maincam = maincam);
		GameObject uiObject = Go("UI Camera");
		Camera uicam = Add<Camera>(uiObject, c => c.depth = 3);
		Go("Anchor", uiObject);
		AudioSource sfx = Add<AudioSource>(Go("AudioSourceSFX")), music = Add<AudioSource>(Go("Music"));
		// One clip object is handed to every sound field below, so all of them refer to the same
		// clip.
		AudioClip clip = new AudioClip();

		// the field: 7.bule comes under toate_bilele; the top wall and its row origin move with it
		GameObject toate = Go("toate_bilele");
		// Its y 12.98 is the pozitie_per PentruLevel is given, and 23.88 its arcade value; the
		// 10.9 between them is the same gap as between the puzzle and arcade top rows, 12.5 and
		// 23.4.
		GameObject peretesus = Box("peretesus", toate, 0, 12.98f, FieldZ, 9, 0.3f);
		// As peretesus's child it sits 0.48 below the wall: 12.98 - 0.48 = 12.5 in puzzle and
		// 23.88 - 0.48 = 23.4 in arcade, the two top row heights.
		Go("StartWallPosition", peretesus, -3.63f, -0.48f);
		Uni2DSprite pereteSprite = Uni("perete_sprite", toate, 0, 13.08f);
		// Layer 2 is Unity's built-in Ignore Raycast layer, so raycasts with the default mask pass
		// through both side walls; only the right wall is kept, for Cannon_Actions.
		Box("perete_stanga", null, -4.46f, 12, FieldZ, 1, 40, false, 2);
		GameObject pereteDr = Box("perete_dreapta", null, 4.79f, 12, FieldZ, 1, 40, false, 2);
		Uni2DSprite planeta = Uni("planeta", null), pamant = Uni("pamant", null);

		GameObject heroes = Go("heroes", null, -3, 0.8f);
		// The red bar starts hidden and the magenta bar shown; Winning_Script and Losing_Script
		// both get the pair.
		GameObject redBar = Inactive(Add<UISprite>(Go("red_bar")).gameObject), magentaBar = Add<UISprite>(Go("magenta_bar")).gameObject;

		// HUD: the score and coin labels bounce when they change
		GameObject hud = Go("HUD", uiObject);
		UILabel score = Label("Score", hud), coins = Label("Coins", hud);
		Add<Bounciness>(score.gameObject);
		Add<Bounciness>(coins.gameObject);
		GameObject coinIcon = Go("coin", hud);
		Add<Bounciness>(coinIcon);
		// The coin icon and the coin label bounce as one group of coin assets, with the score
		// label kept apart.
		BounceCoin bounce = Add<BounceCoin>(hud, b => { b.coinRelatedAssets = new[] { coinIcon, coins.gameObject }; b.score = score.gameObject; });
		Add<stats>(hud, s => { s.bounciness_m = bounce; s.Level = Label("Level", hud); s.Coins = coins; s.Score = score; });

		GameObject combos = Go("combos", uiObject);
		Label("points", combos);
		Label("combo", combos);
		// LabelName must match the name of the pooled label made next, ScorePerBall_Label.
		Add<LabelsAndCombos>(Go("LabelsAndCombos"), l => { l.combos = combos; l.NGUICam = uicam; l.LabelName = "ScorePerBall_Label"; });
		GameObject scoreLabel = Go("ScorePerBall_Label");
		Add<UILabel>(scoreLabel, l => l.fontSize = 130);
		Add<LabelDeactivate>(scoreLabel, l => l.alpha_value = 0.1f);
		Engine.Prefab(scoreLabel);
		GameObject labels = Go("Labels");
		// The pool's only prefab is that label, with 20 copies buffered and kept under Labels.
		Add<ObjectPool>(Go("LabelPool"), p => { p.objectPrefabs = new[] { scoreLabel }; p.amountToBuffer = new[] { 20 }; p.ExistantContainer = labels; });

		// the level builder names the pooled animations through these
		GameObject[] anims = new GameObject[BubbleAnimations.Length];
		// Cannon_Actions takes entries 0 to 7 and Generate_SelectedLevel 0 to 13, so
		// BubbleAnimations must hold at least 14 names or the indexing below throws.
		for (int i = 0; i < anims.Length; i++)
			anims[i] = Prefab(BubbleAnimations[i]);

		// the thrown bubble: 0.66 wide like the grid's; once in the grid its collider shrinks to 0.035
		// and larger_scale keeps it 0.33 in the world (z, which a flat sprite doesn't show)
		GameObject bila = Go("bila", null, 0, 0, "stabine");
		// With the collider's radius 0.5 at scale 0.66 the bubble is 0.33 in radius in the world,
		// the HalfBubblesDistance_x below, so touching neighbours lie 0.66 apart.
		bila.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
		Add<Renderer>(bila);
		Add<SphereCollider>(bila, c => c.radius = 0.5f);
		Add<Rigidbody>(bila);
		Add<AnimationManager>(bila);
		Add<AnimationSpeedChanger>(bila, a => a.time = 1);
		Add<Specials_methods>(bila);
		Add<Lerping>(bila, l => { l.enabled = false; l.Falling_value = 0.57f; l.dist = 0.57f; });
		Add<RainbowSpecial_DeathAnimations>(bila);
		Add<ThrownBubble>(bila, t =>
		{
			// All seven sound fields share the one clip.
			t.side_wall_hit1 = t.side_wall_hit2 = t.side_wall_hit3 = t.connect = t.roof = t.down = t.link = clip;
			// The row step 0.57 is about 0.66 × √3 / 2 = 0.5716, the height between rows of
			// 0.66-wide circles packed in offset rows; Falling_value and Lerping's values repeat
			// it.
			t.HalfBubblesDistance_x = 0.33f; t.BubblesDistance_y = 0.57f; t.BetweenBubblesDistance_x = 0.66f; t.Falling_value = 0.57f;
			t.SameY_Limit = 3.5f; t.DifferentY_Limit = 3.5f; t.larger_scale = new Vector3(0.66f, 0.66f, 9.43f); t.once = true;
		});
		Engine.Prefab(bila);

		// the cannon tun: its first child, the barrel 1.tun, holds Cannon_Actions (AnimationManager finds
		// it by that name, specials as tun's child 0) and the mouth
		GameObject tun = Go("tun", null, 0, 1.5f);
		// Go places tun at (0, 1.5); the position is set again to put it at FieldZ, the field's
		// depth.
		tun.transform.position = new Vector3(0, 1.5f, FieldZ);
		GameObject barrel = Go("1.tun", tun);
		GameObject mouth = Go("spawnLocation", barrel);
		Uni2DSprite front = Uni("cannon_front", tun), back = Uni("cannon_back", tun), stone = Uni("cannon_stone", tun);
		// secondlocation and the switch area below share the point (-1.2, 0.8).
		GameObject aside = Go("secondlocation", null, -1.2f, 0.8f);
		// peretejos at y 2.8 is the bottom line handed to Losing_Script, the rocket, the specials
		// and ArcadeSpeedManager, which also sits at 2.8.
		GameObject peretejos = Go("peretejos", null, 0, 2.8f);
		Add<Cannon_Actions>(barrel, c =>
		{
			c.maincam = maincam; c.spawnLocation = mouth; c.bila = bila; c.toate_bilele = toate; c.secondlocation = aside; c.peretesus = peretesus; c.perete_dr = pereteDr;
			c.anim_ball1 = anims[0]; c.anim_ball2 = anims[1]; c.anim_ball3 = anims[2]; c.anim_ball4 = anims[3];
			c.anim_ball5 = anims[4]; c.anim_ball6 = anims[5]; c.anim_ball7 = anims[6]; c.anim_ball8 = anims[7];
			c.shoot1 = c.shoot2 = c.change = clip; c.x = sfx;
		});
		// The 9 × 3 area centred on the cannon covers x -4.5 to 4.5 and y 0 to 3; its trigger
		// collider is what a touch meets at z -8.
		Add<ThrowingBubblePermission>(Box("ThrowingBubblePermission", null, 0, 1.5f, -8, 9, 3, true), t => t.maincam = maincam);
		// The 0.8 square spans x -1.6 to -0.8 and y 0.4 to 1.2, inside the throwing area, and sits
		// nearer, at z -9 against -8.
		Add<SwitchBubblesPermission>(Box("SwitchBubblesPermission", null, -1.2f, 0.8f, -9, 0.8f, 0.8f, true), s => { s.maincam = maincam; s.tunul = barrel; });

		// modals: Win, Lose and Pause slide down from y 2 under one moving_modals over a dimmer
		GameObject modale = Go("Modale");
		// The 20 × 20 dimmer at z -10 starts see-through with its collider off.
		GameObject dim = Box("fundal", modale, 0, 7, -10, 20, 20);
		dim.GetComponent<BoxCollider>().enabled = false;
		Add<UISprite>(dim, s => s.alpha = 0);
		// The modals are built at y 2, the init_value here, and slide to final_value 0.
		Add<moving_modals>(modale, m => { m.background = dim; m.init_value = 2; m.final_value = 0; m.move_with_y = 20; });
		// Each modal gets its own level and score labels and three stars; bubblText starts hidden.
		GameObject Modal(string name)
		{
			GameObject go = Go(name, modale, 0, 2);
			Add<modale>(go, m =>
			{
				m.background = dim; m.modal = go; m.bubblText = Inactive(Go("bubblText", go));
				m.Level = Label("Level", go); m.OldScore = Label("OldScore", go); m.NewScore = Label("NewScore", go);
				m.star1 = Sprite("star1", go); m.star2 = Sprite("star2", go); m.star3 = Sprite("star3", go);
			});
			return go;
		}
		GameObject win = Modal("7.Win"), lose = Modal("7.Lose"), pause = Modal("7.Pause");
		// Only Win holds a scoreboard.
		Board(Go("ScoreBoard", win));
		// The loading bar waits at y 20 with loading disabled and the object hidden; its
		// level_name is 2.meniuri, the menu scene.
		GameObject loadingBar = Go("LoadingBar", null, 0, 20);
		GameObject progress = Go("bar", loadingBar);
		Add<UISlider>(progress);
		Add<loading>(loadingBar, l => { l.progressbar = progress; l.level_name = "2.meniuri"; l.enabled = false; });
		Add<moving_modals>(loadingBar, m => { m.init_value = 20; m.final_value = 0; m.move_with_y = 100; });
		loadingBar.SetActive(false);
		GameObject loadingDim = Sprite("fundal_loading", null).gameObject;
		// Every menu button knows all three modals and the loading bar, not just its own modal.
		GameObject Meniu(GameObject modal)
		{
			GameObject go = Go("buton_meniu", modal);
			Add<Save_prefs_EndLVL>(go);
			Add<buton_meniu>(go, b => { b.MeniuPauza = pause; b.Win = win; b.Lose = lose; b.LoadingBar = loadingBar; b.background = loadingDim; });
			return go;
		}
		void Retry(GameObject modal) { Add<buton_retry>(Go("buton_retry", modal), r => { r.Lose = lose; r.MeniuPauza = pause; }); }
		// The Win menu button is kept for buton_next_level's menu_button.
		GameObject winMenu = Meniu(win);
		GameObject next = Go("buton_next_level", win);
		Add<Save_prefs_EndLVL>(next);
		Add<buton_next_level>(next, n => { n.Win = win; n.menu_button = winMenu; });
		Retry(lose);
		Meniu(lose);
		GameObject resume = Go("buton_resume", pause);
		Add<buton_resume>(resume, r => r.MeniuPauza = pause);
		Retry(pause);
		Meniu(pause);
		// All three modals start hidden; the buttons and scripts holding them show them.
		foreach (GameObject m in new[] { win, lose, pause })
			m.SetActive(false);
		// At (3.9, 13.8) the 0.6 square sits inside the top right corner, below the top at 14.5
		// and left of x 4.625, on layer 12.
		GameObject pauseButton = Box("ButonulDePauza", null, 3.9f, 13.8f, -8, 0.6f, 0.6f, false, 12);
		Add<ButonulDePauza>(pauseButton, p => { p.sound = clip; p.x = sfx; p.MeniuPauza = pause; p.Lose = lose; p.Win = win; });
		Add<AndroidBackButtonPressed>(Go("AndroidBackButtonPressed"), a => { a.PauseButton = pauseButton; a.MenuPause = pause; a.resume = resume; a.win = win; a.lose = lose; });

		// Winning_Script sits on the top wall and Losing_Script on the bottom one.
		Add<Winning_Script>(peretesus, w =>
		{
			w.red_bar = redBar; w.magenta_bar = magentaBar; w.peretejos = peretejos; w.heroes = heroes; w.maincam = maincam; w.secondcam = uicam;
			w.Win = win; w.Lose = lose; w.Pause = pause;
		});
		Add<Losing_Script>(peretejos, l => { l.down = clip; l.x = sfx; l.red_bar = redBar; l.magenta_bar = magentaBar; l.heroes = heroes; l.maincam = maincam; l.secondcam = uicam; l.Lose = lose; });

		// hero powers: rocket, laser, gas and trumpet folders, hidden until a special button opens one
		GameObject Explosion(string name) { GameObject e = Prefab(name, "explosion"); Add<Renderer>(e); return e; }
		GameObject bomb1 = Explosion("explode_bomb1"), bomb2 = Explosion("explode_bomb2");
		GameObject rockets = Go("Rockets", null, 0, 1.5f);
		GameObject target = Go("target", null, 0, 1);
		Add<Renderer>(target);
		Add<Renderer>(Go("sprite", target));
		GameObject targetStart = Go("target_init", null, 0, 1);
		// Two rockets, each with a sprite and a hidden flame, are built hidden.
		for (int r = 0; r < 2; r++)
		{
			GameObject rocket = Go("rocket" + (r + 1), rockets);
			Add<Specials_methods>(rocket);
			Add<Bomb_Special>(rocket);
			Go("sprite", rocket);
			Inactive(Go("flame", rocket));
			rocket.SetActive(false);
		}
		Add<Rocket_Special>(rockets, r =>
		{
			// Both rocket start fields point at one rocket_init object at the cannon's height, y
			// 1.5.
			r.target_sprite = target; r.initialPositionRocket = r.initialPositionRocketPlus = Go("rocket_init", null, 0, 1.5f); r.cannon = barrel;
			r.target_initPosition = targetStart; r.lower_wall = peretejos;
		});
		GameObject lasers = Go("Lasers", null, 0, 1.5f), laserStart = Go("laser_init", null, 0, 1.5f);
		// The folder and its start point are placed at FieldZ, the cannon's depth.
		lasers.transform.position = laserStart.transform.position = new Vector3(0, 1.5f, FieldZ);
		for (int l = 0; l < 2; l++)
		{
			GameObject laser = Go("laser" + (l + 1), lasers);
			Add<Specials_methods>(laser);
			// b runs up to l, so laser1 gets one beam and laser2 two, each a trigger sphere of
			// radius 0.3 that starts hidden.
			for (int b = 0; b <= l; b++)
			{
				GameObject beam = Go("beam", laser);
				Add<SphereCollider>(beam, c => { c.radius = 0.3f; c.isTrigger = true; });
				Add<Rigidbody>(beam);
				Add<Laser_Bullet>(beam);
				Go("sprite", beam);
				beam.SetActive(false);
			}
			laser.SetActive(false);
		}
		Add<Laser_Special>(lasers, l =>
		{
			// The three bullet start fields share laser_init.
			l.initPosBullet = l.initPosBullet1Plus = l.initPosBullet2Plus = laserStart; l.cannon = barrel; l.upper_wall = peretesus; l.spawnLocation = mouth;
		});
		GameObject gas = Go("Gas", null, 0, 1.5f), gasStart = Go("gas_init", null, 0, 1.5f);
		gas.transform.position = gasStart.transform.position = new Vector3(0, 1.5f, FieldZ);
		for (int g = 0; g < 2; g++)
		{
			GameObject cloud = Go("gas" + (g + 1), gas);
			Add<SphereCollider>(cloud, c => { c.radius = 0.3f; c.isTrigger = true; });
			Add<Rigidbody>(cloud);
			Add<Specials_methods>(cloud);
			Uni2DSprite first = Uni("cloud", cloud), second = Uni("burst", cloud);
			// Only the burst sprite gets the added clip and it starts hidden; Gas_Bullet is given
			// both children.
			second.spriteAnimation.Clips.Add(new Uni2DAnimationClip(12, 12));
			second.gameObject.SetActive(false);
			Add<Gas_Bullet>(cloud, b => { b.first_child = first.gameObject; b.second_child = second.gameObject; });
			cloud.SetActive(false);
		}
		Add<Gas_Special>(gas, g => g.init_pos = gasStart);
		GameObject trumpets = Go("Trumpets", null, 0, 1.5f);
		for (int t = 0; t < 2; t++)
		{
			GameObject trumpet = Go("trumpet" + (t + 1), trumpets);
			Go("sprite", trumpet);
			Uni2DSprite wind = Uni("wind", trumpet);
			wind.spriteAnimation.Clips.Add(new Uni2DAnimationClip(12, 12));
			wind.gameObject.SetActive(false);
			trumpet.SetActive(false);
		}
		// GoUpValue 1.14 equals two row steps of 0.57.
		Add<Thrumpet_Special>(trumpets, t => { t.GoUpValue = 1.14f; t.AllBubbles = toate; });
		// Each folder starts hidden until a special button opens one.
		foreach (GameObject folder in new[] { rockets, lasers, gas, trumpets })
			folder.SetActive(false);

		// the special buttons, each locked until its rank's stars
		GameObject[] powers = new GameObject[PowerAnimations.Length];
		// PowerAnimations is read in order, so powers holds rainbow1, rainbow2, bomb1 and bomb2 at
		// 0 to 3, as the specials take them.
		for (int i = 0; i < powers.Length; i++)
			powers[i] = Prefab(PowerAnimations[i]);
		UILabel[] counts = new UILabel[2];
		UISprite[] buttons = new UISprite[2];
		GameObject[] specialObjects = new GameObject[2];
		// All boxes and labels are built first, because each specials component below takes both
		// counts and both buttons.
		for (int s = 0; s < 2; s++)
		{
			// The buttons sit at x -3 and -1.8, y 0.5, in front at z -8.
			specialObjects[s] = Box("special" + (s + 1), null, -3 + 1.2f * s, 0.5f, -8, 0.8f, 0.8f);
			buttons[s] = Add<UISprite>(specialObjects[s]);
			counts[s] = Label("number", specialObjects[s]);
		}
		for (int s = 0; s < 2; s++)
		{
			// A variable per iteration for the lambda to capture, which the for variable s, one
			// variable shared by all iterations, is not.
			int slot = s + 1;
			AbilityItem item = Add<AbilityItem>(specialObjects[s], a =>
			{
				a.slot = slot; a.label = counts[slot - 1]; a.lockedSprite = Sprite("locked", a.gameObject); a.unlockedSprite = Sprite("unlocked", a.gameObject);
				// Slot 1 unlocks at Lieut and slot 2 at Major; both refill at General.
				a.requiredRank = slot == 1 ? HeroRankClassification.Lieut : HeroRankClassification.Major; a.requiredRankForRefill = HeroRankClassification.General;
			});
			Add<specials>(specialObjects[s], p =>
			{
				p.sound = clip; p.x = sfx; p.peretesus = peretesus; p.peretejos = peretejos; p.tun = tun;
				p.rocketz = rockets; p.laserz = lasers; p.gasz = gas; p.trumpetz = trumpets;
				p.special1_no = counts[0]; p.special2_no = counts[1]; p.special1 = buttons[0]; p.special2 = buttons[1];
				p.rainbow1 = powers[0]; p.rainbow2 = powers[1]; p.bomb1 = powers[2]; p.bomb2 = powers[3];
				p.explode_bomb1 = p.explode_rocket1 = bomb1; p.explode_bomb2 = p.explode_rocket2 = bomb2;
				p.abItem = item;
			});
		}

		// arcade: the field descends while the camera's depth is 2, by the difficulty's distances
		Add<ArcadeSpeedManager>(Go("ArcadeSpeedManager", null, 0, 2.8f), a =>
		{
			a.toate_bilele = toate; a.perete_jos = peretejos; a.maincamera = maincam; a.valoare_coborare = -2;
			// Each of dif1's distances 5, 6 and 7 is two more than dif2's 3, 4 and 5.
			a.dif1_v1 = 5; a.dif1_v2 = 6; a.dif1_v3 = 7;
			a.dif2_v1 = 3; a.dif2_v2 = 4; a.dif2_v3 = 5;
		});

		// Generate_SelectedLevel takes the same prefabs as Cannon_Actions for 0 to 7 and six more,
		// 8 to 13.
		Generate_SelectedLevel level = Add<Generate_SelectedLevel>(Go("Generate_SelectedLevel"), g =>
		{
			g.alien_coin = clip; g.toate_bile = toate;
			g.anim1_00 = anims[0]; g.anim2_00 = anims[1]; g.anim3_00 = anims[2]; g.anim4_00 = anims[3]; g.anim5_00 = anims[4]; g.anim6_00 = anims[5]; g.anim7_00 = anims[6]; g.anim8_00 = anims[7];
			g.animC_00 = anims[8]; g.animB_00 = anims[9]; g.animL_00 = anims[10]; g.animI_00 = anims[11]; g.animR_00 = anims[12]; g.animF_00 = anims[13];
		});
		Add<PentruLevel>(Go("PentruLevel"), p =>
		{
			// y_arcade minus y_puzzle, 17.4 - 6.5 = 10.9, is the same gap as pozitie_per_arc minus
			// pozitie_per, 23.88 - 12.98.
			p.pozitie_per = 12.98f; p.pozitie_per_arc = 23.88f; p.pozitie_pe_x_bule = 0; p.poz_x = 0; p.y_puzzle = 6.5f; p.y_arcade = 17.4f;
			p.planeta = planeta.gameObject; p.pamant = pamant.gameObject; p.heroes = heroes; p.peretesus = peretesus; p.perete_sprite = pereteSprite.gameObject;
			p.nivel = level.gameObject; p.tunul = barrel; p.cannon_front = front; p.cannon_back = back; p.cannon_stone = stone; p.maincam = maincam;
			p.special1 = buttons[0]; p.special2 = buttons[1]; p.music = music; p.SFX = sfx;
		});
	}
}
