/*
 * Drives the settings flow end to end through a simulated engine. Each test calls ToMenu, then
 * presses or clicks UI objects found by path, advances frames or touches, and asserts on activity,
 * sprite names, label texts, depths and audio mute state. Panel slides are awaited with
 * Engine.RunUntil under a step budget. Every test ends by asserting Engine.Errors is empty, so a
 * logged error fails it even when all UI checks pass.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static MenuTests;

/// <summary>The settings job (PROJECT.md 10): tiny menu, panels, sound and music, info pages,
/// the back key and the music.</summary>
public class SettingsTests
{
	/// <summary>
	/// Panels slide in, so being active is not enough: a panel still moving has a nonzero y and
	/// counts as not shown. The exact float compare needs the position to land on zero exactly.
	/// </summary>
	static bool Shown(GameObject panel) { return panel.activeSelf && panel.transform.localPosition.y == 0; }

	[Fact]
	public void SettingsButtonTogglesTheTinyMenuAndATouchOutsideClosesIt()
	{
		ToMenu();
		GameObject settings = At("UI Root/1.MeniuPP/4.Settings"), tiny = At("UI Root/5.tiny_menu");
		UISprite sprite = At("UI Root/1.MeniuPP/4.Settings/settings").GetComponent<UISprite>();
		// OnPress with true both opens and closes the menu, so the button toggles on press, not
		// release.
		settings.SendMessage("OnPress", true);
		Assert.True(tiny.activeSelf);
		Assert.Equal("settings_pressed", sprite.spriteName);
		// While the tiny menu is open, hero rotation is blocked. It comes back once an outside
		// touch closes the menu.
		Assert.False(hero_menu_rotation.rotation_permition);
		settings.SendMessage("OnPress", true);
		Assert.False(tiny.activeSelf);
		Assert.Equal("settings", sprite.spriteName);

		settings.SendMessage("OnPress", true);
		Engine.Touch(TouchPhase.Began, new Vector2(390, 700)); // over the tiny menu
		Engine.Frame();
		Assert.True(tiny.activeSelf);
		// A touch away from the menu closes it after one frame and resets the button sprite, as a
		// second press would.
		Engine.Touch(TouchPhase.Began, new Vector2(100, 100));
		Engine.Frame();
		Assert.False(tiny.activeSelf);
		Assert.Equal("settings", sprite.spriteName);
		Assert.True(hero_menu_rotation.rotation_permition);
		// This press opens the menu again, which shows that the outside close also reset the
		// button's toggle state.
		settings.SendMessage("OnPress", true);
		Assert.True(tiny.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GameplayPanelsOpenSlideAwayAndToggleSoundAndMusic()
	{
		ToMenu();
		GameObject gameInfo = At("UI Root/5.10.GameInfo"), logFB = At("UI Root/5.12.LogFB"), gameplay = At("UI Root/5.13.Gameplay");
		UISprite dim = At("UI Root/0.background").GetComponent<UISprite>();
		At("UI Root/1.MeniuPP/4.Settings").SendMessage("OnPress", true);
		Click("UI Root/5.tiny_menu/1.gameplay");
		Assert.False(At("UI Root/5.tiny_menu").activeSelf);
		Assert.Equal(2, At("UI Root/1.MeniuPP/4.Settings").GetComponent<sprite_pressed>().counter);
		// Opening a panel raises the dim to depth 10 and stores 16 as the depth to restore. In the
		// info test, stacked panels give 19 and then 29.
		Assert.Equal((10, 16), (dim.depth, settings_button.prevDepth));
		// If the budget of 30 runs out, RunUntil yields false, so a stalled slide fails the
		// assert.
		Assert.True(Engine.RunUntil(() => Shown(gameInfo) && Shown(logFB) && Shown(gameplay), 30));
		Assert.Equal(0.8f, dim.alpha, 3);

		Click("UI Root/5.13.Gameplay/sound");
		Assert.True(TheIndestructible.SoundMuted);
		Assert.True(GameObject.Find("AudioSourceSFX").GetComponent<AudioSource>().mute);
		Assert.Equal(("sound_off", "Sounds OFF"), (At("UI Root/5.13.Gameplay/sound").GetComponent<UISprite>().spriteName, At("UI Root/5.13.Gameplay/sound/label").GetComponent<UILabel>().text));
		// Each click flips the music, so three clicks starting from on end muted.
		Click("UI Root/5.13.Gameplay/music");
		Click("UI Root/5.13.Gameplay/music");
		Click("UI Root/5.13.Gameplay/music");
		Assert.True(TheIndestructible.MusicMuted);
		Assert.True(GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().mute);
		Assert.Equal("Music OFF", At("UI Root/5.13.Gameplay/music/label").GetComponent<UILabel>().text);
		Click("UI Root/5.13.Gameplay/sound");
		Assert.False(TheIndestructible.SoundMuted);
		Assert.Equal("Sounds ON", At("UI Root/5.13.Gameplay/sound/label").GetComponent<UILabel>().text);

		Click("UI Root/5.13.Gameplay/back");
		// Back slides all three panels out. The dim then fades fully out and its collider is
		// turned off.
		Assert.True(Engine.RunUntil(() => !gameInfo.activeSelf && !logFB.activeSelf && !gameplay.activeSelf, 40));
		Assert.Equal(0, dim.alpha, 3);
		Assert.False(dim.GetComponent<BoxCollider>().enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void InfoPanelFlipsItsPagesAndItsCloseRestoresTheDepth()
	{
		ToMenu();
		GameObject gameInfo = At("UI Root/5.10.GameInfo"), info = At("UI Root/12.Buying_info");
		UISprite dim = At("UI Root/0.background").GetComponent<UISprite>();
		At("UI Root/1.MeniuPP/4.Settings").SendMessage("OnPress", true);
		Click("UI Root/5.tiny_menu/4.info");
		Assert.Equal(19, dim.depth);
		Assert.True(Engine.RunUntil(() => Shown(gameInfo), 30));
		At("UI Root/5.10.GameInfo/0.info").SendMessage("OnPress", true);
		// Opening buying info on top of GameInfo raises the dim to 29 and stores 19 to restore
		// when it closes.
		Assert.Equal((29, 19), (dim.depth, settings_button.prevDepth));
		Assert.True(Engine.RunUntil(() => Shown(info), 30));

		// The first next shows the page3 object under label "2". A second next goes back to page
		// 1.
		Click("UI Root/12.Buying_info/next");
		Assert.Equal((false, true, "2"), (At("UI Root/12.Buying_info/page1").activeSelf, At("UI Root/12.Buying_info/page3").activeSelf, At("UI Root/12.Buying_info/page").GetComponent<UILabel>().text));
		Click("UI Root/12.Buying_info/next");
		Assert.Equal((true, false, "1"), (At("UI Root/12.Buying_info/page1").activeSelf, At("UI Root/12.Buying_info/page3").activeSelf, At("UI Root/12.Buying_info/page").GetComponent<UILabel>().text));

		Click("UI Root/12.Buying_info/1.close");
		Assert.Equal(19, dim.depth);
		Assert.True(Engine.RunUntil(() => !info.activeSelf, 30));
		// The dim stays at 0.8 because GameInfo is still open. Only closing GameInfo clears it,
		// and that happens at once, before the slide-out ends.
		Assert.Equal(0.8f, dim.alpha, 3);
		Click("UI Root/5.10.GameInfo/1.close");
		Assert.Equal(0, dim.alpha, 3);
		Assert.True(Engine.RunUntil(() => !gameInfo.activeSelf, 30));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BackKeyClosesTheOpenSubmenuAndTheMusicPlays()
	{
		ToMenu();
		AudioSource music = GameObject.Find("BackgroundMusic").GetComponent<AudioSource>();
		Assert.Equal(("menu", 0.25f), (music.clip.name, music.volume));
		GameObject meniu = At("UI Root/1.MeniuPP");
		// Escape on the main menu itself leaves it active.
		Engine.Key(KeyCode.Escape);
		Engine.Frame();
		Assert.True(meniu.activeSelf);
		// Each submenu hides the main menu. Escape must bring the main menu back with both
		// submenus hidden.
		foreach (string button in new[] { "2.Puzzle", "7.Hero" })
		{
			Click("UI Root/1.MeniuPP/" + button);
			Assert.False(meniu.activeSelf);
			Engine.Key(KeyCode.Escape);
			Engine.Frame();
			Assert.True(meniu.activeSelf);
			Assert.False(At("UI Root/1.SelW").activeSelf || At("UI Root/6.Hero").activeSelf);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FacebookPanelOpensAndTellsTheLoginState()
	{
		ToMenu();
		// Logging out and clearing status make the panel report the signed-out state instead of
		// any leftover status.
		FB.Logout();
		initiere_fb.status = string.Empty;
		At("UI Root/1.MeniuPP/4.Settings").SendMessage("OnPress", true);
		Click("UI Root/5.tiny_menu/2.facebook");
		GameObject logFB = At("UI Root/5.12.LogFB");
		UILabel details = At("UI Root/5.10.GameInfo/details").GetComponent<UILabel>();
		// The wait also covers the details text, so it is not read before it is filled.
		Assert.True(Engine.RunUntil(() => Shown(logFB) && details.text != "", 40));
		Assert.Equal("You are not \nsigned in. ", details.text);
		Assert.True(At("UI Root/5.12.LogFB/login").activeSelf);
		Assert.False(At("UI Root/5.12.LogFB/invite").activeSelf || At("UI Root/5.12.LogFB/share").activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
