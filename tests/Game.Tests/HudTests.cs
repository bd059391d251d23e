/*
 * Checks HUD effects frame by frame. In the menu it covers the FPS label under a fixed frame time,
 * the timed bounces of the puzzle and arcade buttons, the hero's idle clip switching, and the
 * swipe hint's delay. In a level it covers the camera fit, the bounce of the coin and score
 * labels, the labels' refresh from static values, and the debug text.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static MenuTests;

/// <summary>The HUD effects (PROJECT.md 20): bounces, FPS, the idle hero, scaling to the screen,
/// the score and coin labels.</summary>
public class HudTests
{
	[Fact]
	public void MenuItemsBounceInTurnTheFpsShowsAndTheHeroIdles()
	{
		ToMenu();
		// At 1/32 s a frame the label reads 32; the finally restores 1/60, so a failing check
		// cannot leave later tests at this frame time.
		Engine.FrameTime = 1 / 32f;
		try
		{
			Engine.Frames(10);
			Assert.Equal("FPS: 32", At("UI Root/1.MeniuPP/FPS").GetComponent<UILabel>().text);
		}
		finally { Engine.FrameTime = 1 / 60f; }
		Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), At("UI Root/1.MeniuPP").transform.localScale);

		Transform puzzle = At("UI Root/1.MeniuPP/2.Puzzle").transform, arcade = At("UI Root/1.MeniuPP/3.Arcade").transform;
		GameObject hero = (GameObject)Object.Instantiate(At("UI Root/2.LevelModal/modal/6.play").GetComponent<CreateSelectedHero>().heroes[0]);
		Uni2DSpriteAnimation idle = hero.GetComponent<Uni2DSprite>().spriteAnimation;
		// Scale is read from whichever button is not at 1. A bounce is counted when scaling starts
		// after rest, and a start less than 1 s after the last counted one is taken as the same
		// bounce.
		float widest = 1, lowest = 1;
		List<float> bounces = new List<float>();
		bool wasBouncing = false;
		while (Time.time < 14.5f)
		{
			Engine.Frame();
			Vector3 scale = puzzle.localScale.x != 1 ? puzzle.localScale : arcade.localScale;
			widest = Mathf.Max(widest, scale.x);
			lowest = System.Math.Min(lowest, scale.y);
			bool bouncing = scale != Vector3.one;
			if (bouncing && !wasBouncing && (bounces.Count == 0 || Time.time - bounces[bounces.Count - 1] > 1))
				bounces.Add(Time.time);
			wasBouncing = bouncing;
		}
		// Over 14.5 s the bounces peak at 1.2 wide and dip to 0.9 tall. The first begins 3 to 6.1
		// s in and the rest follow every 3 to 6.6 s, so 2 to 4 of them fit.
		Assert.Equal(1.2f, widest, 2);
		Assert.Equal(0.9f, lowest, 2);
		Assert.InRange(bounces.Count, 2, 4);
		Assert.InRange(bounces[0], 3, 6.1f);
		for (int i = 1; i < bounces.Count; i++)
			Assert.InRange(bounces[i] - bounces[i - 1], 3, 6.6f);
		// The idle hero starts on clip 0, switches to clip 1, then back, each switch within 60
		// frames.
		Assert.Equal(0, idle.CurrentClipIndex);
		Assert.True(Engine.RunUntil(() => idle.CurrentClipIndex == 1, 60));
		Assert.True(Engine.RunUntil(() => idle.CurrentClipIndex == 0, 60));

		Click("UI Root/1.MeniuPP/7.Hero");
		float opened = Time.time;
		GameObject hint = At("UI Root/6.Hero/swipe_hint");
		Assert.False(hint.activeSelf);
		Assert.True(Engine.RunUntil(() => hint.activeSelf, 320));
		// The hint appears about 5 s after the hero menu opens.
		Assert.InRange(Time.time - opened, 4.98f, 5.05f);
		At("UI Root/1.MeniuPP").GetComponent<rescale_meniuri>().ChargeDotCom();
		Assert.Equal(new[] { "http://www.publisher.example" }, Engine.OpenedUrls);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LevelHudBouncesOnChangesRefreshesItsLabelsAndFitsTheCamera()
	{
		Play.Start(1, 1, 1, Play.Puzzle("11000c", "00000c"));
		Camera camera = Camera.main;
		// The size is half of 9.25 scaled by the 800/480 screen ratio, about 7.708. The camera
		// centre sits that far below 14.5, so the view's top edge is at 14.5.
		Assert.Equal(9.25f * 800 / 480 / 2, camera.orthographicSize, 4);
		Assert.Equal(14.5f - 9.25f * 800 / 480 / 2, camera.transform.position.y, 4);
		Assert.Equal(0, camera.transform.position.x);
		GameObject hud = GameObject.Find("HUD"), coin = GameObject.Find("coin");
		UILabel coins = GameObject.Find("Coins").GetComponent<UILabel>(), score = GameObject.Find("Score").GetComponent<UILabel>();
		// Attaches a score-and-coins script with fresh labels, plus a debug score script on the
		// camera, so their updates can be checked.
		Engine.Build(() =>
		{
			scor_CoinsNr labels = hud.AddComponent<scor_CoinsNr>();
			labels.Game = new GameObject("game"); labels.Coins_no = new GameObject("coins_no").AddComponent<UILabel>(); labels.Scor_no = new GameObject("scor_no").AddComponent<UILabel>();
			camera.gameObject.AddComponent<GUIText>();
			camera.gameObject.AddComponent<scorul_cfr>().maincam = camera;
		});
		Engine.Frames(40); // the level start's bounces end
		// one shot through two coins: the second restarts the coin's bounce, which still ends at its size
		Play.Shoot(-0.15f, 12.5f);
		// The coins go from the starting 200 to 202, one for each coin.
		Assert.Equal((202, Vector3.one), (TheIndestructible.coins, coin.transform.localScale));

		TheIndestructible.coins = 230;
		stats.scorul = 42;
		// ChangeStuff writes the coins as they are and the score padded to five digits, and starts
		// both labels bouncing; a second call mid-bounce still ends at scale 1.
		stats.ChangeStuff();
		Assert.Equal(("230", "00042"), (coins.text, score.text));
		Engine.Frames(4);
		Assert.True(coin.transform.localScale.x > 1 && score.transform.localScale.x > 1);
		stats.ChangeStuff();
		Engine.Frames(40);
		Assert.Equal(Vector3.one, coin.transform.localScale);
		Assert.False(score.GetComponent<Bounciness>().score_change);

		scor_CoinsNr.scorul = 7;
		// The attached script copies its static score into its label within 31 frames.
		Assert.True(Engine.RunUntil(() => hud.GetComponent<scor_CoinsNr>().Scor_no.text == "7", 31));
		Assert.Equal("230", hud.GetComponent<scor_CoinsNr>().Coins_no.text);
		GUIText debug = camera.GetComponent<GUIText>();
		Engine.Frames(31);
		Assert.False(debug.enabled);
		// The debug text stays off with the camera at x 0 and turns on at this x. A level index of
		// 4 shows as Level: 3.
		camera.transform.position = new Vector3(-0.1507175f, 0, -30);
		scorul_cfr.scorul = 9;
		TheIndestructible.index_cu_nivel = 4;
		Engine.Frames(31);
		Assert.True(debug.enabled);
		Assert.Equal("  Level: 3   Score:  9   Coins :   230", debug.text);
		Assert.Empty(Engine.Errors);
	}
}
