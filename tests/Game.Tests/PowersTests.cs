/*
 * Each test starts a small puzzle level with Play.Start, then fires shots, presses a hero's power
 * button or drags a touch, and checks what the board and the static TheIndestructible counters
 * hold afterwards. Play.Puzzle takes one string per row, and Play.At finds the bubble at a world
 * point. Power tests go through Press, which picks the star count for the slot before the button
 * is sent OnMouseDown. Each test ends by requiring Engine.Errors to be empty, and Dispose clears
 * the static level text between tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Special bubbles in the grid (PROJECT.md 15) and the heroes' powers (16).</summary>
public class PowersTests : System.IDisposable
{
	/// <summary>
	/// xUnit calls this after every test. Clearing the static Scenes.LevelText keeps one test's
	/// entries from reaching the next test.
	/// </summary>
	public void Dispose() { Scenes.LevelText.Clear(); }

	/// <summary>
	/// Rows are 0.57 apart, as the Top - n * 0.57 lookups use. A top-row cell i sits at x = -3.63 +
	/// 0.66·i. Second-row cells are shifted half a cell, to -3.3 + 0.66·i, so "00001" puts its
	/// bubble at -0.66.
	/// </summary>
	const float Top = 12.5f, Row2 = 11.93f;

	[Fact]
	public void CoinAShotPassesThroughBurstsAddsACoinAndLetsFallWhatHungFromIt()
	{
		// The c is character 5, so it sits at -3.63 + 3.3 = -0.33, which is where the coin is
		// looked up.
		Play.Start(1, 1, 1, Play.Puzzle("00000c00000b", "00001", "0000b"));
		GameObject coin = Play.At(-0.33f, Top);
		Play.Shoot(0.3f, 10);
		Assert.False(coin.activeSelf);
		Assert.Equal(201, TheIndestructible.coins);
		Assert.Equal("201", GameObject.Find("Coins").GetComponent<UILabel>().text);
		Assert.Equal(75 + 80, stats.scorul);
		// The second-row bubble at -0.66 hung only from the coin, so it must have fallen.
		Assert.Null(Play.At(-0.66f, Row2));
		// Something now fills 0.33 in the top row, which the level left empty, so the shot went on
		// past the coin.
		Assert.NotNull(Play.At(0.33f, Top));
		// The spent coin is switched off, put back on layer 0 and stripped of its TriggeredBubble.
		Assert.Equal(0, coin.layer);
		Assert.Null(coin.GetComponent<TriggeredBubble>());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void IceBesideAGroupThatBurstsTakesItsColour()
	{
		// The ice is character 2, at -2.31. The shot lands at -3.3 in the second row, touching
		// both 1s and making a group of three that bursts.
		Play.Start(1, 1, 1, Play.Puzzle("11i"));
		GameObject ice = Play.At(-2.31f, Top);
		Play.Shoot(-3.3f, Row2);
		Assert.Equal(1, Play.Colour(ice));
		// The first child's name follows "anim" + colour + "_00", the same pattern checked for the
		// rock below.
		Assert.Equal("anim1_00", ice.transform.GetChild(0).name);
		Assert.Equal(new[] { ice }, Play.Bubbles());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RainbowBesideWhereAShotLandsTakesTheShotsColour()
	{
		// The rainbows are characters 2 and 5 (-2.31 and -0.33). The shot lands at 0.33 beside the
		// one at -0.33.
		Play.Start(1, 1, 1, Play.Puzzle("00r00r000001"));
		GameObject rainbow = Play.At(-0.33f, Top), byTheWall = Play.At(-2.31f, Top);
		Play.Shoot(0.1f, Top);
		Assert.Equal(1, Play.Colour(rainbow));
		Assert.Null(rainbow.GetComponent<RainbowBubble>());
		Assert.Equal("anim1_00", rainbow.transform.GetChild(0).name);
		// a shot into the top wall beside a rainbow: the wall is in reach too
		Play.Shoot(-1.6f, Top);
		// The shot stops at -1.65, which is cell 3, beside the rainbow in cell 2. That rainbow
		// then takes colour 1 as well.
		Assert.NotNull(Play.At(-1.65f, Top));
		Assert.Equal(1, Play.Colour(byTheWall));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LightningBesideWhereAShotLandsBurstsItsRowAndTheShot()
	{
		// The f is cell 4 (-0.99). A shot at (-0.66, Row2) lands below it, and afterwards only the
		// third-row bubble at 2.97 remains.
		Play.Start(1, 1, 1, Play.Puzzle("1100f0000b11", "", "00000000001"));
		Play.Shoot(-0.66f, Row2);
		Assert.Equal(new[] { Play.At(2.97f, Top - 2 * 0.57f) }, Play.Bubbles());
		// The shot object itself must be gone too, not left on the board.
		Assert.Null(GameObject.Find("bila(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Starts a level with the hero and the stars, presses the power's button and waits
	/// for it to be ready.</summary>
	static void Press(int hero, int slot, string level)
	{
		// Slot 1 is given 100 stars, the count that unlocks it in the last test, and slot 2 is
		// given 250. The 15 frames let the power become ready.
		Play.Start(1, 1, 1, level, hero, ("starsAquired", slot == 1 ? 100 : 250));
		GameObject.Find("special" + slot).SendMessage("OnMouseDown");
		Engine.Frames(15);
	}

	[Fact]
	public void RainbowPowerRecoloursTheStruckRowAndTheOneAboveForSlotTwo()
	{
		// The rows alternate colours 1 and 2. The fourth row holds the rock at -3.3 and a 1 at
		// 3.3.
		Press(1, 2, Play.Puzzle("121212121212", "212121212121", "", "b00000000001"));
		Assert.Equal(16, Play.CannonColour());
		// The number under the button shows the charges left, 20 minus one.
		Assert.Equal("19", GameObject.Find("special2").transform.FindChild("number").GetComponent<UILabel>().text);
		int struck = Play.Colour(Play.At(0, Row2));
		Play.Shoot(0, 8);
		Assert.True(Play.Bubbles().Where(b => b.transform.position.y > 11).All(b => Play.Colour(b) == struck));
		// The count is 12 + 12 + 2 = 26, so the power recoloured bubbles and burst none.
		Assert.Equal(26, Play.Bubbles().Length);
		Assert.Equal(19, TheIndestructible.rainbow2);
		// The slot-1 counter is untouched at 20.
		Assert.Equal(20, TheIndestructible.rainbow1);

		// a struck rock takes a board colour drawn at random, with that colour's look
		GameObject rock = Play.At(-3.3f, Top - 3 * 0.57f);
		GameObject.Find("special2").SendMessage("OnMouseDown");
		Engine.Frames(15);
		Play.Shoot(-3.3f, Top - 3 * 0.57f);
		// The board holds only colours 1 and 2, so the colour drawn for the rock must be one of
		// them.
		Assert.InRange(Play.Colour(rock), 1, 2);
		Assert.Equal("anim" + Play.Colour(rock) + "_00", rock.transform.GetChild(0).name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BombBurstsWhatLiesInItsRadiusRockIncluded()
	{
		// There are four bubbles: -0.33 and 0.33 on top, 0 in row 2, and -0.33 in row 3. Three
		// remain after the bomb, and the row-3 one is gone.
		Press(2, 1, Play.Puzzle("000001100000", "000002", "00000b"));
		Assert.Equal(17, Play.CannonColour());
		Play.Shoot(0, 8);
		Assert.Null(Play.At(-0.33f, Top - 2 * 0.57f));
		Assert.Equal(3, Play.Bubbles().Length);
		Assert.Single(GameObject.FindGameObjectsWithTag("explosion"));
		Assert.Equal(19, TheIndestructible.bomb1);
		// The active flag is cleared once the bomb has gone off.
		Assert.False(TheIndestructible.special_activated);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LaserBurstsWhatItsBeamCrossesToTheTopWall()
	{
		// The level holds 13 bubbles: 12 on top and one at x = 0 in row 2.
		Press(3, 1, Play.Puzzle("111111111111", "000001"));
		GameObject sta = GameObject.Find("sta"), cannon = GameObject.Find("special1").GetComponent<specials>().tun;
		Assert.True(TheIndestructible.special_activated);
		// While the laser aims, the cannon is hidden and sta's collider is off.
		Assert.False(cannon.activeSelf || sta.collider.enabled);
		// A straight drag up x = 0 crosses -0.33 and 0.33 on top and 0 in row 2, so 13 drops to
		// 10.
		Play.Touch(new Vector2(0, 1.5f), new Vector2(0, 10));
		Play.Settle();
		Assert.Equal(10, Play.Bubbles().Length);
		Assert.Null(Play.At(-0.33f, Top) ?? Play.At(0.33f, Top) ?? Play.At(0, Row2));
		// The same sta object is back, not a new one, with its cannon and collider restored.
		Assert.True(cannon.activeSelf && sta.collider.enabled && GameObject.Find("sta") == sta);
		Assert.False(TheIndestructible.special_activated || GameObject.Find("Lasers"));
		Assert.Equal(19, TheIndestructible.laser1);

		// past the clamp: the beam leaves along the clamp's 55 degrees
		GameObject.Find("special1").SendMessage("OnMouseDown");
		// The beam is taken while "Lasers" exists, before the drag removes it.
		Transform beam = GameObject.Find("Lasers").transform.GetChild(0).GetChild(0);
		Engine.Frames(15);
		// From (0, 1.5), the point (4, 3.5) is 4 across and 2 up, about 63° from vertical. After
		// clamping, the offset's x/y should be tan 55° ≈ 1.43, to two decimals.
		Play.Touch(new Vector2(0, 1.5f), new Vector2(4, 3.5f));
		Engine.Frames(3);
		Vector3 flown = beam.position - new Vector3(0, 1.5f, Scenes.FieldZ);
		Assert.Equal(System.Math.Tan(55 * System.Math.PI / 180), flown.x / flown.y, 2);
		Play.Settle();
		// A second use brings the counter from 20 to 18.
		Assert.Equal(18, TheIndestructible.laser1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RocketBurstsAroundTheReleasedTarget()
	{
		Press(4, 1, Play.Puzzle("111111111111"));
		// Releasing on 0.33 in the top row bursts that cell and its neighbours at -0.33 and 0.99,
		// so 12 drops to 9.
		Play.Touch(new Vector2(0, 1.5f), new Vector2(0.33f, Top));
		Play.Settle();
		Assert.Equal(9, Play.Bubbles().Length);
		Assert.Null(Play.At(-0.33f, Top) ?? Play.At(0.33f, Top) ?? Play.At(0.99f, Top));
		// The target marker returns to (0, 1, 0) after release.
		Assert.Equal(new Vector3(0, 1, 0), GameObject.Find("target").transform.position);
		Assert.Equal(19, TheIndestructible.rocket1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GasBurstsTheLowestRow()
	{
		// Two full rows make 24 bubbles. The second row goes, leaving the 12 on top.
		Press(5, 1, Play.Puzzle("111111111111", "111111111111"));
		Play.Touch(new Vector2(0, 1.5f), new Vector2(0, 5));
		Play.Settle();
		Assert.Equal(12, Play.Bubbles().Length);
		Assert.True(Play.Bubbles().All(b => b.transform.position.y == Top));
		Assert.Equal(19, TheIndestructible.gas1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TrumpetLiftsTheField()
	{
		Press(6, 2, Play.Puzzle("111111111111"));
		Play.Touch(new Vector2(0, 1.5f), new Vector2(0, 5));
		// The game is paused while the field moves and unpaused after Settle.
		Assert.True(TheIndestructible.meniu_pauza);
		Play.Settle();
		// 2.28 is four row spacings of 0.57, compared to one decimal.
		Assert.Equal(2.28f, GameObject.Find("toate_bilele").transform.position.y, 1);
		Assert.False(TheIndestructible.meniu_pauza || TheIndestructible.special_activated);
		Assert.Equal(19, TheIndestructible.trumpet2);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void APowerLockedOrWithoutChargesDoesNothing()
	{
		// Hero 2 with 99 stars is one short of the 100 that slot 1 needs.
		Play.Start(1, 1, 1, Play.Puzzle("12"), 2, ("starsAquired", 99));
		GameObject sta = GameObject.Find("sta"), special = GameObject.Find("special1");
		special.SendMessage("OnMouseDown");
		Assert.Null(sta.GetComponent<Bomb_Special>());
		Assert.Equal(20, TheIndestructible.bomb1);
		Assert.True(special.transform.FindChild("locked").gameObject.activeSelf);

		// With 100 stars but no charges, one frame clears the lock, yet pressing still starts no
		// bomb and leaves the counter at 0.
		PlayerPrefs.SetInt("starsAquired", 100);
		TheIndestructible.bomb1 = 0;
		Engine.Frame();
		Assert.False(special.transform.FindChild("locked").gameObject.activeSelf);
		special.SendMessage("OnMouseDown");
		Assert.Null(sta.GetComponent<Bomb_Special>());
		Assert.Equal(0, TheIndestructible.bomb1);
		// An ordinary touch still reaches sta, which then carries the name "stabine".
		Engine.Touch(TouchPhase.Began, Play.Screen(-1.2f, 0.8f));
		Engine.Frame();
		Assert.Equal("stabine", sta.name);
		Assert.Empty(Engine.Errors);
	}
}
