/*
 * Play is the driver that every level test shares. It builds level file text from short row
 * strings, resets the static game flags that outlive a level, boots to the map, opens the level
 * and presses play. It also turns world points into screen touches for aiming and waits for shots
 * to settle. PlayTests uses it to check the built grid, the shot's flight, bounce and snap, the
 * cannon's aiming limits and swap, bursts with scores and combos, the wall coming down, and losing
 * by throws.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starts levels through the menu and plays them as the example does.</summary>
static class Play
{
	/// <summary>A puzzle level from rows of 12 cells ("11b0..."), the rest empty.</summary>
	internal static string Puzzle(params string[] rows) { return Level(14, rows); }

	/// <summary>An arcade level: 28 rows, the given ones last, then the bare CR.</summary>
	internal static string Arcade(params string[] rows) { return Level(27, new string[27 - rows.Length].Select(r => "").Concat(rows).ToArray()) + "\r\n"; }

	/// <summary>
	/// Each row string is padded with 0 to 12 cells and written as [a,b,...] plus CR LF, for count
	/// rows, then one blank CR LF line. "11b" becomes [1,1,b,0,0,0,0,0,0,0,0,0], and rows past
	/// those given are all zeros; longer strings are not cut.
	/// </summary>
	static string Level(int count, string[] rows)
	{
		return string.Concat(Enumerable.Range(0, count).Select(i => "[" + string.Join(",", (i < rows.Length ? rows[i] : "").PadRight(12, '0').ToCharArray()) + "],\r\n")) + "\r\n";
	}

	/// <summary>Boots with the given level file text (or the shipped files), opens the level on the
	/// map in the mode and presses play; returns when the cannon may fire.</summary>
	internal static void Start(int mode, int world, int level, string text = null, int hero = 1, params (string key, object value)[] saved)
	{
		// The text is stored under lvl plus the world for puzzle mode and l plus the world for
		// arcade mode.
		Scenes.LevelText.Clear();
		if (text != null)
			Scenes.LevelText[(mode == 1 ? "lvl" : "l") + world] = text;
		// These statics keep their values between tests, so the flags, counters and combos are
		// reset before each start.
		Cannon_Actions.bubbleStopped = Cannon_Actions.callWallDown = Cannon_Actions.BubbleThrown = false;
		AnimationManager.total = AnimationManager.totalLista = 0;
		Winning_Script.counter = Winning_Script.AttachedToWallChecker = 0;
		TheIndestructible.combo_counter = 0;
		TheIndestructible.difficulty = 1;
		Lerping.lerpIsActive = specials.bombed = LabelsAndCombos.rocket_Activated = ThrowingBubblePermission.permisiune = false;
		// Both modes' unlocks point at the requested level, so its button is open in either mode.
		// The extra saves come after, so a repeated key takes the later value.
		MenuTests.ToMenu(new (string, object)[] { ("first_play", 1), ("selected_hero", hero),
			("last_world", "w" + world), ("last_lvl_unlocked", level.ToString()), ("last_world_arc", "w" + world), ("last_lvl_unlocked_arc", level.ToString()) }.Concat(saved).ToArray());
		MenuTests.Click(mode == 1 ? "UI Root/1.MeniuPP/2.Puzzle" : "UI Root/1.MeniuPP/3.Arcade");
		Scenes.LevelButton("w" + world, level).SendMessage("OnClick");
		// 30 frames let the level modal slide in before play is pressed.
		Engine.Frames(30);
		MenuTests.Click("UI Root/2.LevelModal/modal/6.play");
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "3.level" && Cannon_Actions.bubbleStopped, 200));
	}

	/// <summary>The screen point over a world point, through the level's camera.</summary>
	internal static Vector2 Screen(float x, float y) { Vector3 v = Camera.main.WorldToViewportPoint(new Vector3(x, y, 0)); return new Vector2(v.x * 480, v.y * 800); }

	/// <summary>A touch that begins at one world point and is released at another.</summary>
	internal static void Touch(Vector2 from, Vector2 to)
	{
		// The three phases each get a frame, so aiming follows the move and the release happens at
		// the target.
		Engine.Touch(TouchPhase.Began, Screen(from.x, from.y));
		Engine.Frame();
		Engine.Touch(TouchPhase.Moved, Screen(to.x, to.y));
		Engine.Frame();
		Engine.Touch(TouchPhase.Ended, Screen(to.x, to.y));
		Engine.Frame();
	}

	/// <summary>Touches the permission area, aims at the world point and releases; runs until the
	/// shot has landed and what it burst is gone.</summary>
	internal static void Shoot(float x, float y)
	{
		Touch(new Vector2(0, 1.5f), new Vector2(x, y));
		Settle();
	}

	internal static void Settle()
	{
		// Runs until the cannon has stopped, no special is active, and no object named altceva or
		// tagged todestroy remains, within 600; a failure lists the engine errors. 60 more frames
		// run after that.
		Assert.True(Engine.RunUntil(() => Cannon_Actions.bubbleStopped && !TheIndestructible.special_activated && !GameObject.Find("altceva") && !GameObject.FindGameObjectWithTag("todestroy"), 600), string.Join("\n", Engine.Errors));
		Engine.Frames(60);
	}

	internal static GameObject[] Bubbles() { return GameObject.FindGameObjectsWithTag("bila"); }
	internal static int Colour(GameObject bubble) { return bubble.GetComponent<AnimationManager>().culoarea; }
	/// <summary>
	/// Finds a bubble within 0.05 of a point on the field plane, or null if none is there.
	/// </summary>
	internal static GameObject At(float x, float y) { return Bubbles().FirstOrDefault(b => Vector3.Distance(b.transform.position, new Vector3(x, y, Scenes.FieldZ)) < 0.05f); }
	internal static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }
	internal static int CannonColour() { return Colour(GameObject.Find("sta")); }
}

/// <summary>The jobs of play (PROJECT.md 11-14), each from the level's start.</summary>
public class PlayTests : System.IDisposable
{
	public void Dispose() { Scenes.LevelText.Clear(); }

	const float Top = 12.5f;

	[Fact]
	public void LevelBuildsTheGridFromItsFileWithColoursCannonAndHud()
	{
		Play.Start(1, 3, 5);

		Assert.Equal(66, TheIndestructible.bubblesPerLevel);
		Assert.Equal(66, Play.Bubbles().Length);
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, TheIndestructible.texturesL.OrderBy(c => c));
		Assert.Equal(6, TheIndestructible.index_cu_nivel);
		Assert.True(TheIndestructible.LevelContainsIce && TheIndestructible.LevelContainsRainbow && TheIndestructible.LevelContainsLightning);
		Assert.Equal(Scenes.LevelText["lvl3"].Split('\n')[60], TheIndestructible.linie[0]);
		GameObject first = BubbleListContainer.Container[0];
		// The top row's first slot is at x -3.63, y 12.5, and slots are 0.66 apart.
		Play.Near(new Vector3(-3.63f, Top, Scenes.FieldZ), first.transform.position);
		Assert.Equal(GameObject.Find("toate_bilele").transform, GameObject.Find("7.bule").transform.parent);
		// Colour 10 is a coin: a trigger on layer 2, Unity's Ignore Raycast layer, with
		// TriggeredBubble. Colour 14 carries RainbowBubble.
		GameObject coin = Play.Bubbles().Single(b => Play.Colour(b) == 10);
		Assert.True(coin.collider.isTrigger && coin.layer == 2 && coin.GetComponent<TriggeredBubble>());
		Assert.NotNull(Play.Bubbles().Single(b => Play.Colour(b) == 14).GetComponent<RainbowBubble>());
		Assert.Equal("anim" + Play.Colour(first) + "_00", first.transform.GetChild(0).name);

		// sta is the loaded bubble and stabine the one aside; only sta's ThrownBubble is enabled,
		// and both colours come from those on the board.
		GameObject sta = GameObject.Find("sta"), aside = GameObject.Find("stabine");
		Assert.Contains(Play.CannonColour(), TheIndestructible.texturesL);
		Assert.Contains(Play.Colour(aside), TheIndestructible.texturesL);
		Assert.True(sta.GetComponent<ThrownBubble>().enabled && !aside.GetComponent<ThrownBubble>().enabled);
		Assert.Equal(GameObject.Find("heroes").transform, GameObject.FindGameObjectWithTag("hero").transform.parent);
		Assert.Equal("00000", GameObject.Find("Score").GetComponent<UILabel>().text);
		Assert.Equal("200", GameObject.Find("Coins").GetComponent<UILabel>().text);
		Assert.Equal("66", GameObject.Find("Level").GetComponent<UILabel>().text);
		Assert.Equal("hero1_sp1", GameObject.Find("special1").GetComponent<UISprite>().spriteName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ShotFliesBouncesOffTheSideAndSnapsBesideWhatItHitsNudgingIt()
	{
		// A single bubble at slot 5 of the top row: -3.63 + 5 × 0.66 = -0.33.
		Play.Start(1, 1, 1, Play.Puzzle("000001000000"));
		GameObject hit = Play.At(-0.33f, Top);
		Vector3 place = hit.transform.position;
		Play.Touch(new Vector2(0, 1.5f), new Vector2(-0.3f, 8));
		// The landing pushes the hit bubble up before it settles back. The new bubble snaps to row
		// 1 at x -0.66, slot 4 after the odd row's 0.33 shift, touching top slots 4 and 5.
		Assert.True(Engine.RunUntil(() => hit.transform.position.y > place.y, 120));
		Play.Settle();
		Play.Near(place, hit.transform.position);
		GameObject below = Play.Bubbles().Single(b => b.name == "bila(Clone)");
		Play.Near(new Vector3(-0.66f, Top - 0.57f, Scenes.FieldZ), below.transform.position);
		Assert.Equal(1, TheIndestructible.bubblesThrown);

		// into the top wall: the nearest column of the first row
		Play.Shoot(2.5f, Top);
		// -3.63 + 9 × 0.66 = 2.31, slot 9.
		Assert.NotNull(Play.At(-3.63f + 9 * 0.66f, Top));
		// off the left wall and back to the right: lands on the first row right of the middle
		GameObject[] before = Play.Bubbles();
		Play.Shoot(-3.2f, 5.5f);
		Vector3 bounced = Play.Bubbles().Except(before).Single().transform.position;
		Assert.Equal(Top, bounced.y, 3);
		Assert.True(bounced.x > 0);
		// The bounced shot has to land on a whole column: (x + 3.63) / 0.66 rounds to itself at
		// two decimals.
		float column = (bounced.x + 3.63f) / 0.66f;
		Assert.Equal(System.Math.Round(column), column, 2);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ReleaseBelowTheLimitKeepsTheBubblePastTheClampFiresAlongItAndSwitchSwaps()
	{
		Play.Start(1, 1, 1, Play.Puzzle("120000000000"));
		GameObject barrel = GameObject.Find("1.tun"), sta = GameObject.Find("sta");

		// Released at y 2.4 or 2.3, below the firing limit, the bubble stays in the cannon. The
		// second release aims past the clamp, so the barrel stops at -55 degrees, read as 305.
		Play.Touch(new Vector2(0, 1.5f), new Vector2(1, 2.4f));
		Assert.Equal(sta, GameObject.Find("sta"));
		Play.Touch(new Vector2(0, 1.5f), new Vector2(4, 2.3f));
		Assert.Equal(-55, barrel.transform.eulerAngles.z - 360, 2);
		Assert.Equal(sta, GameObject.Find("sta"));
		Assert.Equal(0, TheIndestructible.bubblesThrown);
		Assert.Equal(45, barrel.GetComponent<Cannon_Actions>().CalculateAngle(new Vector3(-1, 2.5f), new Vector3(0, 2.5f)).z, 3);

		GameObject aside = GameObject.Find("stabine");
		// Touching the aside bubble's place swaps it with the loaded one: the names, the enabled
		// ThrownBubble and the cannon position all pass over.
		Engine.Touch(TouchPhase.Began, Play.Screen(-1.2f, 0.8f));
		Engine.Frame();
		Assert.Equal(aside, GameObject.Find("sta"));
		Assert.Equal(sta, GameObject.Find("stabine"));
		Assert.True(aside.GetComponent<ThrownBubble>().enabled && !sta.GetComponent<ThrownBubble>().enabled);
		Assert.Equal(new Vector2(0, 1.5f), (Vector2)aside.transform.position);

		// past the clamp and high enough: the shot leaves along the barrel
		Play.Touch(new Vector2(0, 1.5f), new Vector2(-4, 3.5f));
		// Aimed left past the clamp, the barrel stops at +55. After 3 frames the offset from the
		// muzzle point has x/y = -tan 55°, about -1.43, so the bubble left along the barrel.
		Assert.Equal(55, barrel.transform.eulerAngles.z, 2);
		Assert.Equal(1, TheIndestructible.bubblesThrown);
		Engine.Frames(3);
		Vector3 flown = aside.transform.position - new Vector3(0, 1.5f, aside.transform.position.z);
		Assert.Equal(-System.Math.Tan(55 * System.Math.PI / 180), flown.x / flown.y, 2);
		Play.Settle();
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ThreeOfAColourBurstScoreWithCombosAndWhatHungFromThemFalls()
	{
		// Two 1s at slots 0 and 1 and two 2s at slots 10 and 11 make the top row. The rock on row
		// 1, slot 0 touches only top slots 0 and 1, so it hangs from the 1s.
		Play.Start(1, 1, 1, Play.Puzzle("110000000022", "b"));
		GameObject rock = Play.Bubbles().Single(b => Play.Colour(b) == 11), yellow = Play.At(-3.63f, Top), anim = yellow.transform.GetChild(0).gameObject;
		GameObject anchor = GameObject.Find("Anchor");
		int first = Play.CannonColour();
		// Aims beside the pair that matches the cannon: 2.31 is slot 9, next to the 2s, and -2.31
		// is slot 2, next to the 1s.
		Play.Touch(new Vector2(0, 1.5f), new Vector2(first == 1 ? -2.31f : 2.31f, Top));
		Assert.True(Engine.RunUntil(() => anchor.transform.childCount > 0, 200));
		// Each burst bubble shows 50; when the 1s burst, the falling rock adds a 75, so the score
		// is 375 rather than 300.
		Assert.Equal(first == 1 ? new[] { "50", "50", "50", "75" } : new[] { "50", "50", "50" },
			anchor.transform.Cast<Transform>().Select(l => l.GetComponent<UILabel>().text).OrderBy(t => t));
		Play.Settle();
		Assert.Equal(0, anchor.transform.childCount);
		Assert.Equal(first == 1 ? 375 : 300, stats.scorul);
		Assert.Equal("00" + stats.scorul, GameObject.Find("Score").GetComponent<UILabel>().text);
		// Only the other colour, 3 - first, remains, and both cannon bubbles take it.
		Assert.Equal(new[] { 3 - first }, TheIndestructible.texturesL);
		Assert.Equal(3 - first, Play.CannonColour());
		Assert.Equal(3 - first, Play.Colour(GameObject.Find("stabine")));
		Assert.Equal(first != 1, rock.activeSelf);
		Assert.Equal(first != 1, yellow.activeSelf);
		// A burst bubble's anim child goes back under ObjectPool, while a pair left standing keeps
		// its own parent.
		Assert.Equal(first == 1 ? "ObjectPool" : "bilasus(Clone)", anim.transform.parent.name);

		Play.Shoot(first == 1 ? 2.31f : -2.31f, Top);
		// Either order reaches 875, because the rock's 75 is counted with whichever burst drops
		// it; the combo counter is then 2.
		Assert.Equal(875, stats.scorul);
		Assert.Equal(2, TheIndestructible.combo_counter);
		GameObject combos = GameObject.Find("combos");
		Assert.Equal(new[] { "200", "combo x2" }, combos.transform.Cast<Transform>().Select(l => l.GetComponent<UILabel>().text));
		Assert.Empty(Play.Bubbles());
		Assert.Null(GameObject.Find("bila(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EverySeventhMoveTheWallComesDownAndTheDangerBarFollowsTheField()
	{
		// Below the 1s, 13 rocks alternate between slot 0 on odd rows and slot 1 on even rows, so
		// they all hang from the 1s. When the 1s burst, the 13 rocks fall for 75, 80, … 135
		// points, and only the top-row rocks at slots 10 and 11 stay.
		string[] chain = Enumerable.Range(1, 13).Select(r => r % 2 == 1 ? "b" : "0b").ToArray();
		Play.Start(1, 1, 1, Play.Puzzle(new[] { "1100000000bb" }.Concat(chain).ToArray()));
		Losing_Script losing = GameObject.Find("peretejos").GetComponent<Losing_Script>();
		GameObject red = losing.red_bar, magenta = losing.magenta_bar, field = GameObject.Find("toate_bilele");
		Play.Touch(new Vector2(0, 1.5f), new Vector2(-2.31f, Top));
		// The danger bar turns red while the long chain reaches down, and magenta once the chain
		// has fallen.
		Assert.True(Engine.RunUntil(() => red.activeSelf && !magenta.activeSelf, 60));
		Play.Settle();
		Assert.True(magenta.activeSelf && !red.activeSelf);
		Assert.Equal(2, Play.Bubbles().Length);
		Assert.Equal(300 + Enumerable.Range(0, 13).Sum(i => 75 + 5 * i), stats.scorul);

		// Five more throws make 6 moves without moving the field. The seventh lowers it one row,
		// 0.57, and the top wall to 12.41, leaving 2 rocks plus 6 thrown bubbles.
		foreach (float column in new[] { 0, 2, 4, 6, 8 })
			Play.Shoot(-3.63f + column * 0.66f, Top);
		Assert.Equal(6, Cannon_Actions.nr_moves);
		Assert.Equal(0, field.transform.position.y);
		Play.Shoot(-3.3f, Top - 0.57f);
		Assert.Equal(7, Cannon_Actions.nr_moves);
		Assert.Equal(-0.57f, field.transform.position.y, 3);
		Assert.Equal(12.41f, GameObject.Find("peretesus").transform.position.y, 3);
		Assert.Equal(8, Play.Bubbles().Length);
		Assert.Null(GameObject.Find("7.Lose"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MoreThrowsThanTheLevelAllowsLose()
	{
		// Five rocks and a yellow under them: six bubbles, so world 3 allows six throws and the
		// seventh, which also brings the wall down, loses.
		Play.Start(1, 3, 1, Play.Puzzle("bbbbb000000001"));
		// Six throws are allowed here; the seventh shows the lose panel together with its text and
		// the red bar.
		foreach (Vector2 at in new[] { new Vector2(-1.32f, Top - 0.57f), new Vector2(-3.3f, Top - 0.57f), new Vector2(3.63f, Top), new Vector2(2.31f, Top), new Vector2(1.65f, Top), new Vector2(0.33f, Top) })
			Play.Shoot(at.x, at.y);
		Assert.Null(GameObject.Find("7.Lose"));
		Play.Shoot(-0.33f, Top);
		Assert.Equal(7, TheIndestructible.bubblesThrown);
		Assert.True(GameObject.Find("7.Lose") && GameObject.Find("bubblText") && GameObject.Find("red_bar"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("7.Lose").transform.localPosition.y == 0, 60));
		Assert.True(TheIndestructible.meniu_pauza);
		Assert.Empty(Engine.Errors);
	}
}
