/*
 * Holds helpers that the other test classes share through using static and Play. ToMenu clears
 * saves, writes the given ones, resets the static flags the boot reads, and runs until the menu is
 * up. At walks a path of child names, and Click sends OnClick to the object found. The tests check
 * the world map's level marks per mode, difficulty, the level modal and loading into a level, and
 * the order in which the hero menu's back button closes things.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu jobs (PROJECT.md 2, 3), run through 2.meniuri as the host builds it.</summary>
public class MenuTests
{
	/// <summary>Boots with the given saves and runs until the menu has started, with the network
	/// off (the scoreboard shows the saved best).</summary>
	internal static void ToMenu(params (string key, object value)[] saved)
	{
		// Cleared first, so only the given pairs exist. An int value is saved as an int and any
		// other value is cast to string, so a value of another type throws.
		PlayerPrefs.DeleteAll();
		foreach ((string key, object value) in saved)
			if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
		// Statics keep their values between tests, so the modal flags and the mode are reset
		// before booting.
		buton_back_world.modal_activated = modal_update.activated = false;
		TheIndestructible.joc = 0;
		Scenes.Boot();
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "2.meniuri", 40));
		// The network is switched off after boot, and one frame then lets the menu start with it
		// off.
		Engine.Reachability = NetworkReachability.NotReachable;
		Engine.Frame();
	}

	/// <summary>An object of the menu by its path of names from a root, active or not.</summary>
	internal static GameObject At(string path)
	{
		string[] names = path.Split('/');
		// Only the root goes through GameObject.Find, which finds active objects only; FindChild
		// on each later name reaches inactive children too, and a missing name ends in a null
		// reference.
		Transform t = GameObject.Find(names[0]).transform;
		foreach (string name in names.Skip(1))
			t = t.FindChild(name);
		return t.gameObject;
	}

	internal static void Click(string path) { At(path).SendMessage("OnClick"); }

	static string Sprite(GameObject level) { return level.GetComponent<UIButton>().normalSprite; }

	[Fact]
	public void WorldMapMarksEachModesLevelsAndBackReturns()
	{
		// Puzzle is unlocked to w1 level 3 and arcade to w1 level 1, with two saved level bests.
		ToMenu(("first_play", 1), ("last_world", "w1"), ("last_lvl_unlocked", "3"), ("last_world_arc", "w1"), ("last_lvl_unlocked_arc", "1"),
			("lvl 1w11", 5000), ("lvl 2w11", 300));
		GameObject background0 = At("UI Root/1.SelW/scroll/background0");
		Assert.Equal(new[] { "w1", "w2", "w3" }, background0.transform.Cast<Transform>().Select(w => w.name));
		// The second world shows its number 2, and the third world carries its separator message
		// sprite.
		Assert.Equal("2", background0.transform.GetChild(1).GetChild(2).GetComponent<UILabel>().text);
		Assert.Equal("worldSeparator_world03_message", background0.transform.GetChild(2).GetChild(3).GetComponent<UISprite>().spriteName);

		Click("UI Root/1.MeniuPP/2.Puzzle");
		Assert.Equal(1, TheIndestructible.joc);
		Assert.False(At("UI Root/1.MeniuPP").activeSelf);
		// In puzzle mode levels 1 and 2 show as played, 3 as open, later ones as locked, and w2 as
		// locked.
		Assert.Equal(new[] { "level_played", "level_played", "level_unplayed_unlocked", "level_unplayed_locked", "level_unplayed_locked" },
			Enumerable.Range(1, 5).Select(n => Sprite(Scenes.LevelButton("w1", n))));
		Assert.Equal("level_unplayed_locked", Sprite(Scenes.LevelButton("w2", 1)));
		GameObject current = Scenes.LevelButton("w1", 3);
		// The open level's child sprite is wider (265 against 175), it bounces, and the map brings
		// it to the anchor's position.
		Assert.Equal(265, current.transform.GetChild(0).GetComponent<UISprite>().width);
		Assert.Equal(175, Scenes.LevelButton("w1", 1).transform.GetChild(0).GetComponent<UISprite>().width);
		Assert.NotNull(current.GetComponent<Bounciness>());
		Assert.Equal(At("UI Root/1.SelW/anchor").transform.position, current.transform.position);

		// In puzzle mode the difficulty3 click leaves difficulty at 1; in arcade mode the same
		// click sets 3 and moves the on mark.
		Click("UI Root/1.SelW/difficulty3");
		Assert.Equal(1, TheIndestructible.difficulty);
		Click("UI Root/1.SelW/0.back");
		Assert.Equal(0, TheIndestructible.joc);
		Assert.True(At("UI Root/1.MeniuPP").activeSelf);

		// Entering arcade resets a leftover speed of 3 to 1, and the map shows arcade's own
		// unlock.
		ArcadeSpeedManager.viteza = 3;
		Click("UI Root/1.MeniuPP/3.Arcade");
		Assert.Equal((2, 1), (TheIndestructible.joc, ArcadeSpeedManager.viteza));
		Assert.Equal("level_unplayed_unlocked", Sprite(Scenes.LevelButton("w1", 1)));
		Assert.Equal("level_unplayed_locked", Sprite(Scenes.LevelButton("w1", 3)));
		Click("UI Root/1.SelW/difficulty3");
		Assert.Equal(3, TheIndestructible.difficulty);
		Assert.True(At("UI Root/1.SelW/difficulty_on3").activeSelf);
		Assert.False(At("UI Root/1.SelW/difficulty_on1").activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OpenLevelShowsItsModalAndPlayLoadsTheLevel()
	{
		// With level 2 the last unlocked, level 3 is locked, so clicking it leaves currentLevel
		// null.
		ToMenu(("first_play", 1), ("last_world", "w1"), ("last_lvl_unlocked", "2"), ("lvl 1w11", 9000));
		TheIndestructible.bubblesPerLevel = 40;
		TheIndestructible.currentLevel = null;
		stats.scorul = 5;
		Click("UI Root/1.MeniuPP/2.Puzzle");
		Scenes.LevelButton("w1", 3).SendMessage("OnClick");
		Engine.Frame();
		Assert.Null(TheIndestructible.currentLevel);

		GameObject level = Scenes.LevelButton("w1", 1);
		level.SendMessage("OnClick");
		Assert.Equal(("1", "w1", "1", "w1"), (TheIndestructible.currentLevel, TheIndestructible.world, ScoreBoard.level, ScoreBoard.world));
		// The theme colour is taken from the colour of the level button's parent sprite.
		Assert.Equal(level.transform.parent.GetComponent<UISprite>().color, TheIndestructible.theme_color);
		GameObject modal = At("UI Root/2.LevelModal/modal");
		Assert.True(Engine.RunUntil(() => modal.transform.localPosition.y == 0, 30));
		Assert.Equal("LVL 1-1", At("UI Root/2.LevelModal/modal/level").GetComponent<UILabel>().text);
		Assert.Equal("9000", At("UI Root/2.LevelModal/modal/high_score").GetComponent<UILabel>().text);
		Assert.Equal("9000", At("UI Root/2.LevelModal/modal/score").GetComponent<UILabel>().text);
		// A best of 9000 gives two of the three stars.
		Assert.Equal(new[] { "bigStar_full", "bigStar_full", "bigStar_empty" }, new[] { "star1", "star2", "star3" }.Select(s => At("UI Root/2.LevelModal/modal/" + s).GetComponent<UISprite>().spriteName));

		Assert.Empty(Engine.Errors);
		Click("UI Root/2.LevelModal/modal/6.play");
		// Play resets the score set to 5 above and removes the world map objects.
		Assert.Equal(0, stats.scorul);
		Assert.Empty(GameObject.FindGameObjectsWithTag("world"));
		Assert.NotEqual("", At("UI Root/2.LevelModal/LoadingBar/hint").GetComponent<UILabel>().text);
		UISlider bar = At("UI Root/2.LevelModal/LoadingBar/bar").GetComponent<UISlider>();
		System.Collections.Generic.List<float> shown = new System.Collections.Generic.List<float>();
		// The bar is sampled and rounded each frame until the level scene loads; its distinct
		// non-zero values step from 0.1 to 0.7.
		Assert.True(Engine.RunUntil(() => { if (bar) shown.Add((float)System.Math.Round(bar.value, 2)); return Application.loadedLevelName == "3.level"; }, 60));
		Assert.Equal(new[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f }, shown.Distinct().Where(v => v > 0));
		Assert.Equal("hero1(Clone)", Assert.Single(GameObject.FindGameObjectsWithTag("hero")).name);
		// The pool for the w1 prefab holds 3 objects once the level is loaded.
		Assert.Equal(3, ObjectPool.instance.pooledObjects[System.Array.FindIndex(ObjectPool.instance.objectPrefabs, p => p.name == "w1")].Count);

		// Mute is set before going back to the menu; the reload rebuilds the map and the music
		// source comes back muted.
		TheIndestructible.MusicMuted = true;
		Application.LoadLevel("2.meniuri");
		Engine.Frames(2);
		Assert.Equal(new[] { "w1", "w2", "w3" }, At("UI Root/1.SelW/scroll/background0").transform.Cast<Transform>().Select(w => w.name));
		Assert.True(GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void HeroMenuOpensOnTheSelectedHeroAndBackClosesTheCoinsPanelFirst()
	{
		// A saved hero 3 opens the wheel at index 3 and 120 degrees.
		ToMenu(("selected_hero", 3));
		Click("UI Root/1.MeniuPP/7.Hero");
		Engine.Frame();
		GameObject heroMenu = At("UI Root/6.Hero");
		Assert.True(heroMenu.activeSelf);
		Assert.Equal(3, heroMenu.GetComponent<hero_menu_rotation>().i);
		Assert.Equal(120, At("UI Root/6.Hero/planeta").transform.eulerAngles.z, 3);

		Click("UI Root/6.Hero/coins");
		GameObject panel = At("UI Root/5.11.GetMoreCoins");
		Assert.True(Engine.RunUntil(() => panel.transform.localPosition.y == 0, 30));
		// Back while the coins panel is open leaves the hero menu up. Once the panel has closed
		// and 30 frames pass, back closes the hero menu and shows the main menu.
		Click("UI Root/6.Hero/back");
		Assert.True(heroMenu.activeSelf);
		Click("UI Root/5.11.GetMoreCoins/back");
		Assert.True(Engine.RunUntil(() => !panel.activeSelf, 40));
		Engine.Frames(30);
		Click("UI Root/6.Hero/back");
		Assert.False(heroMenu.activeSelf);
		Assert.True(At("UI Root/1.MeniuPP").activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
