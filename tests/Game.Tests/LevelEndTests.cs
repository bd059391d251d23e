/*
 * Plays small built levels to their ends. It covers a win and what it saves, the next-level button
 * across levels and worlds in both modes, pause, resume and the back key, retry, and the menu
 * button. It also covers the arcade field's speeds and its loss, and the grid the random level
 * generator prints. Play.Start stores each level's text in Scenes.LevelText, so Dispose clears it
 * after every test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Winning (PROJECT.md 17), after a level (18), arcade (19) and the level generator (21).</summary>
public class LevelEndTests : System.IDisposable
{
	public void Dispose() { Scenes.LevelText.Clear(); }

	const float Top = 12.5f;

	/// <summary>Plays "11" to a win: the shot beside them bursts all three for 300.</summary>
	static void Win()
	{
		// x -2.31 is slot 2 of the top row (-3.63 + 2 × 0.66), beside the two 1s. The win counts
		// once the 7.Win panel has slid to y 0.
		Play.Shoot(-2.31f, Top);
		Assert.True(Engine.RunUntil(() => GameObject.Find("7.Win") && GameObject.Find("7.Win").transform.localPosition.y == 0, 60));
	}

	[Fact]
	public void ClearingTheBoardWinsWithStarsHighScoreAndStarTotal()
	{
		// The saved best of 100 is below 300, so it is overwritten; the star total goes from 5 to
		// 6 for the one star earned.
		Play.Start(1, 1, 1, Play.Puzzle("11"), 1, ("lvl 1w11", 100), ("starsAquired", 5));
		Win();
		modale win = GameObject.Find("7.Win").GetComponent<modale>();
		Assert.Equal(300, stats.scorul);
		// The level's two bubbles are counted in bubblesPerLevel.
		Assert.Equal(2, TheIndestructible.bubblesPerLevel);
		Assert.Equal("LVL 1-1", win.Level.text);
		Assert.Equal("300", win.OldScore.text);
		Assert.Equal(new[] { "bigStar_full", "star2", "star3" }, new[] { win.star1, win.star2, win.star3 }.Select(s => s.spriteName));
		Assert.Equal(300, PlayerPrefs.GetInt("lvl 1w11"));
		Assert.Equal(6, PlayerPrefs.GetInt("starsAquired"));
		// A win pauses the game and blocks throwing.
		Assert.True(TheIndestructible.meniu_pauza);
		Assert.False(ThrowingBubblePermission.permisiune);
		Assert.Null(GameObject.Find("7.Lose"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NextLevelAfterAWinSavesTheUnlockAndLoadsIt()
	{
		// World 2's text holds two puzzle levels; winning level 1 saves level 2 of w2 as unlocked
		// and 300 as this level's best.
		Play.Start(1, 2, 1, Play.Puzzle("11") + Play.Puzzle("2222"));
		Win();
		GameObject hero = GameObject.FindGameObjectWithTag("hero");
		GameObject.Find("buton_next_level").SendMessage("OnPress", true);
		Assert.Equal(("w2", "2"), (PlayerPrefs.GetString("last_world"), PlayerPrefs.GetString("last_lvl_unlocked")));
		Assert.Equal(300, PlayerPrefs.GetInt("lvl 1w21"));
		Engine.Frames(2);
		// Two frames let the next level start loading; it is ready once the cannon has stopped and
		// the game is unpaused, with the score back at 0 and the hero moved under heroes.
		Assert.True(Engine.RunUntil(() => Cannon_Actions.bubbleStopped && !TheIndestructible.meniu_pauza, 60));
		Assert.Equal(("2", "w2", 0), (TheIndestructible.currentLevel, TheIndestructible.world, stats.scorul));
		Assert.Equal(new[] { 2, 2, 2, 2 }, Play.Bubbles().Select(Play.Colour));
		Assert.Equal(GameObject.Find("heroes").transform, hero.transform.parent);
		Assert.Null(GameObject.Find("7.Win"));
		Assert.Empty(Engine.Errors);

		// arcade keeps its own unlock, in world 2 as well
		Play.Start(2, 2, 1, Play.Arcade("11"));
		Play.Shoot(-2.31f, 8.4f);
		Assert.True(Engine.RunUntil(() => GameObject.Find("7.Win") && GameObject.Find("7.Win").transform.localPosition.y == 0, 60));
		GameObject.Find("buton_next_level").SendMessage("OnPress", true);
		Assert.Equal(("w2", "2"), (PlayerPrefs.GetString("last_world_arc"), PlayerPrefs.GetString("last_lvl_unlocked_arc")));
	}

	[Fact]
	public void NextAfterAWorldsLastLevelPlaysTheNextWorldAndAfterTheLastTheMenu()
	{
		// Builds a world of 100 copies of the same level. Winning level 100 of world 2 unlocks
		// level 1 of w3, and that level's first row matches the first line of world 3's text.
		string world = string.Concat(Enumerable.Repeat(Play.Puzzle("11"), 100));
		Play.Start(1, 2, 100, world);
		Win();
		GameObject.Find("buton_next_level").SendMessage("OnPress", true);
		Assert.Equal(("w3", "1"), (PlayerPrefs.GetString("last_world"), PlayerPrefs.GetString("last_lvl_unlocked")));
		Engine.Frames(2);
		Assert.True(Engine.RunUntil(() => Cannon_Actions.bubbleStopped && !TheIndestructible.meniu_pauza, 60));
		Assert.Equal(("1", "w3"), (TheIndestructible.currentLevel, TheIndestructible.world));
		Assert.Equal(Scenes.LevelText["lvl3"].Split('\n')[0], TheIndestructible.linie[0]);

		// Winning level 100 of world 3 goes back to the menu scene instead.
		Play.Start(1, 3, 100, world);
		Win();
		GameObject.Find("buton_next_level").SendMessage("OnPress", true);
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "2.meniuri", 60));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PauseHoldsTheShotResumeAndTheBackKeyToggleIt()
	{
		Play.Start(1, 1, 1, Play.Puzzle("11"));
		// A touch at this world point opens the pause menu; a throw while paused leaves
		// bubblesThrown at 0.
		Engine.Touch(TouchPhase.Began, Play.Screen(3.9f, 13.8f));
		Engine.Frame();
		modale pause = GameObject.Find("7.Pause").GetComponent<modale>();
		Assert.True(TheIndestructible.meniu_pauza);
		Play.Touch(new Vector2(0, 1.5f), new Vector2(-2.31f, Top));
		Assert.Equal(0, TheIndestructible.bubblesThrown);

		pause.transform.FindChild("buton_resume").SendMessage("OnClick");
		Assert.True(Engine.RunUntil(() => !pause.gameObject.activeSelf && !TheIndestructible.meniu_pauza, 60));
		// Escape opens the pause menu when it is closed and closes it when it is open.
		Engine.Key(KeyCode.Escape);
		Engine.Frame();
		Assert.True(pause.gameObject.activeSelf && TheIndestructible.meniu_pauza);
		Engine.Key(KeyCode.Escape);
		Engine.Frame();
		Assert.True(Engine.RunUntil(() => !pause.gameObject.activeSelf && !TheIndestructible.meniu_pauza, 60));
		// 30 frames after the pause menu closes, the winning shot still works.
		Engine.Frames(30);
		Win();
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RetryRestartsTheLevelFromThePauseMenu()
	{
		// The level is two 1s and a rock at slot 10; shooting at x 3 adds a fourth bubble and a
		// throw before the retry.
		Play.Start(1, 1, 1, Play.Puzzle("1100000000b"));
		Play.Shoot(3, Top);
		Engine.Touch(TouchPhase.Began, Play.Screen(3.9f, 13.8f));
		Engine.Frame();
		GameObject.Find("7.Pause").transform.FindChild("buton_retry").SendMessage("OnPress", true);
		Engine.Frames(2);
		Assert.True(Engine.RunUntil(() => Cannon_Actions.bubbleStopped && !TheIndestructible.meniu_pauza, 60));
		// Retry brings back the three bubbles of the file, with no throws and no score, and the
		// level can still be won.
		Assert.Equal(3, Play.Bubbles().Length);
		Assert.Equal(0, TheIndestructible.bubblesThrown);
		Assert.Equal(0, stats.scorul);
		Assert.False(TheIndestructible.meniu_pauza);
		Play.Shoot(-2.31f, Top);
		Assert.Equal(300, stats.scorul);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MenuAfterAWinSavesAndGoesBackToTheMap()
	{
		Play.Start(1, 1, 1, Play.Puzzle("11"));
		Win();
		GameObject.Find("7.Win").transform.FindChild("buton_meniu").SendMessage("OnClick");
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "2.meniuri", 60));
		Assert.Equal("2", PlayerPrefs.GetString("last_lvl_unlocked"));
		Assert.Equal(300, PlayerPrefs.GetInt("lvl 1w11"));
		// Going back to the menu detaches the hero and 7.bule and deactivates every grid bubble.
		Assert.Null(GameObject.FindGameObjectWithTag("hero").transform.parent);
		Assert.True(BubbleListContainer.Container.All(b => !b.activeSelf));
		Assert.Null(GameObject.Find("7.bule").transform.parent);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ArcadeFieldDescendsFasterNearTheBottomSlowerWhenLiftedAndLosesThere()
	{
		// Two full arcade rows at the bottom, with hero 6 and 250 stars.
		Play.Start(2, 1, 1, Play.Arcade("111111111111", "222222222222"), 6, ("starsAquired", 250));
		GameObject field = GameObject.Find("toate_bilele");
		float Lowest() { return Play.Bubbles().Min(b => b.transform.position.y); }
		Assert.Equal(2, TheIndestructible.joc);
		// Speed starts at 1, reaches 2 within 120 frames with the field below 7.8, and reaches 3
		// within 600; at speed 3 the field drops about 0.2 every 60 frames.
		Assert.Equal(8.58f, Lowest(), 2);
		Assert.Equal(1, ArcadeSpeedManager.viteza);
		Assert.True(Engine.RunUntil(() => ArcadeSpeedManager.viteza == 2, 120));
		Assert.True(Lowest() < 7.8f);
		Assert.True(Engine.RunUntil(() => ArcadeSpeedManager.viteza == 3, 600));
		float y = field.transform.position.y;
		Engine.Frames(60);
		Assert.InRange(field.transform.position.y - y, -0.21f, -0.19f);

		// special2 and then a touch fire hero 6's ability; once it ends the lowest bubble is above
		// 7.3 and the speed falls below 3.
		GameObject.Find("special2").SendMessage("OnMouseDown");
		Engine.Frames(15);
		Play.Touch(new Vector2(0, 1.5f), new Vector2(0, 5));
		Assert.True(Engine.RunUntil(() => !TheIndestructible.special_activated, 300));
		Assert.True(Engine.RunUntil(() => ArcadeSpeedManager.viteza < 3, 5));
		Assert.True(Lowest() > 7.3f);
		Assert.True(Engine.RunUntil(() => GameObject.Find("7.Lose"), 3000));
		// Left alone, the field sinks below 3.3 and the lose panel appears.
		Assert.True(Lowest() < 3.3f);
		Assert.InRange(GameObject.Find("7.Lose").transform.localPosition.y, 1, 2); // one slide, not one a bubble
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Levels of seeds 7 to 19: each bubble hangs from the top row through its neighbours
	/// (an odd row sits half a bubble right: it touches slots c and c+1 of the rows beside it, an
	/// even row c-1 and c), and odd rows leave their end slots empty, as the level files do.</summary>
	[Fact]
	public void GeneratorLogsARandomLevelInTheLevelFileForm()
	{
		// Console output is captured for each seed and restored in finally, so a failing boot
		// cannot leave it redirected.
		for (int seed = 7; seed <= 19; seed++)
		{
			StringWriter log = new StringWriter();
			TextWriter console = System.Console.Out;
			System.Console.SetOut(log);
			try
			{
				Scenes.Boot("Generator", seed);
				Engine.Frame();
			}
			finally { System.Console.SetOut(console); }
			Assert.Empty(Engine.Errors);
			// The printed grid is 20 lines, opened by [[ and closed by ]],. Each line's brackets
			// and commas are stripped to give 12 numbers.
			string[] rows = log.ToString().TrimEnd().Split('\n');
			Assert.Equal(20, rows.Length);
			Assert.StartsWith("[[", rows[0]);
			Assert.EndsWith("]],", rows[19]);
			int[][] cells = rows.Select(r => r.Trim('[', ']', ',').Split(',').Select(int.Parse).ToArray()).ToArray();
			Assert.All(cells, r => Assert.Equal(12, r.Length));
			// A grid holds 1 to 5 distinct colours, each from 1 to 8; the top row must hold a
			// bubble, since every bubble has to hang from it.
			int[] colours = cells.SelectMany(r => r).Where(c => c != 0).Distinct().ToArray();
			Assert.InRange(colours.Length, 1, 5);
			Assert.All(colours, c => Assert.InRange(c, 1, 8));
			Assert.NotEmpty(cells[0].Where(c => c != 0));
			Assert.All(cells.Where((r, i) => i % 2 == 1), r => Assert.True(r[0] == 0 && r[11] == 0));
			// Flood fill starts from each top-row slot over non-empty cells and uses the six
			// neighbours in the summary. s is the row parity: from row 1, slot 4, the row-0
			// neighbours are slots 4 and 5; from row 2, slot 4, the row-1 neighbours are slots 3
			// and 4.
			bool[,] held = new bool[20, 12];
			var todo = new System.Collections.Generic.Stack<(int r, int c)>(Enumerable.Range(0, 12).Select(c => (0, c)));
			while (todo.Count > 0)
			{
				(int r, int c) = todo.Pop();
				if (r < 0 || r > 19 || c < 0 || c > 11 || cells[r][c] == 0 || held[r, c])
					continue;
				held[r, c] = true;
				int s = r & 1;
				foreach ((int dr, int dc) in new[] { (0, -1), (0, 1), (-1, s - 1), (-1, s), (1, s - 1), (1, s) })
					todo.Push((r + dr, c + dc));
			}
			// Any non-empty cell the fill did not reach hangs from nothing.
			for (int r = 0; r < 20; r++)
				for (int c = 0; c < 12; c++)
					Assert.True(cells[r][c] == 0 || held[r, c], "seed " + seed + ": bubble at row " + r + ", slot " + c + " hangs from nothing");
		}
	}
}
