/*
 * Drives the hero menu in the menu scene with simulated touches and clicks. It covers turning the
 * carousel by swipes, selecting and buying heroes with saved coins, and the rank tabs weighed
 * against saved stars. It also covers each ability slot's locked state and charges, and the
 * charges shop opened from a slot's refill button. Each test starts from ToMenu with its own saved
 * values. Results are read from both the static game state and PlayerPrefs, so each purchase or
 * selection is checked in memory and in the saves.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static MenuTests;

/// <summary>The hero menu jobs (PROJECT.md 4, 5): carousel, selection, buying, ranks, abilities
/// and charges.</summary>
public class HeroMenuTests
{
	/// <summary>
	/// A swipe is a touch begun at one x and moved to another at the same height, with a frame
	/// after each phase so the menu handles them in separate updates; no Ended phase is sent.
	/// </summary>
	static void Swipe(float fromX, float toX)
	{
		Engine.Touch(TouchPhase.Began, new Vector2(fromX, 400));
		Engine.Frame();
		Engine.Touch(TouchPhase.Moved, new Vector2(toX, 400));
		Engine.Frame();
	}

	[Fact]
	public void SwipeTurnsToTheNextHeroWhichIsBoughtThenSelected()
	{
		// 1200 coins buy the second hero at 1000 and leave 200, too few for the third.
		ToMenu(("Coins_no", 1200));
		Click("UI Root/1.MeniuPP/7.Hero");
		Engine.Frame();
		hero_menu_rotation rotation = At("UI Root/6.Hero").GetComponent<hero_menu_rotation>();
		Transform planeta = At("UI Root/6.Hero/planeta").transform;
		GameObject tick = At("UI Root/6.Hero/tick");
		Assert.True(tick.activeSelf);

		// a tap first turns nothing and leaves the wheel to the next swipe
		Engine.Touch(TouchPhase.Began, new Vector2(100, 400));
		Engine.Frame();
		Engine.Touch(TouchPhase.Ended, new Vector2(100, 400));
		Engine.Frame();
		// After the plain tap the index is still 1; the leftward swipe then turns the wheel to
		// index 2.
		Assert.Equal(1, rotation.i);
		Swipe(300, 100);
		Assert.True(Engine.RunUntil(() => rotation.i == 2, 60));
		Engine.Frame();
		// Each hero step turns the planet 60 degrees: index 1 sits at 0, index 2 at 60, and index
		// 3 at 120 in MenuTests.
		Assert.Equal(60, planeta.eulerAngles.z, 3);
		Assert.Equal("hero2_sp1", At("UI Root/6.Hero/1.special/sprite").GetComponent<UISprite>().spriteName);
		Assert.Equal("hero2_sp2", At("UI Root/6.Hero/2.super_special/sprite").GetComponent<UISprite>().spriteName);
		Assert.False(tick.activeSelf);

		// Select on a hero not yet bought keeps the choice at 1, both in memory and in the saves.
		Click("UI Root/6.Hero/select");
		Assert.Equal(1, TheIndestructible.selected_hero);
		Assert.Equal(1, PlayerPrefs.GetInt("selected_hero", 1));

		HeroItem second = At("UI Root/6.Hero/planeta/2. Rosu_Idle").GetComponent<HeroItem>(), third = At("UI Root/6.Hero/planeta/3. Verde_Idle").GetComponent<HeroItem>();
		Assert.Equal("1000", second.costLabel.text);
		Click("UI Root/6.Hero/planeta/2. Rosu_Idle/buy");
		// 1200 - 1000 = 200. The third hero's buy then fails, so the saved coins stay at 200 and
		// its buy button stays shown.
		Assert.Equal(200, TheIndestructible.coins);
		Assert.Equal(0, PlayerPrefs.GetInt("hero_locked_2. Rosu_Idle", 1));
		Assert.False(second.button.activeSelf);
		Click("UI Root/6.Hero/planeta/3. Verde_Idle/buy");
		Assert.Equal(200, PlayerPrefs.GetInt("Coins_no"));
		Assert.True(third.button.activeSelf);

		// A hero built from the play button's first prefab has to be gone after the new selection,
		// so selecting destroys the earlier hero object.
		GameObject previous = (GameObject)Object.Instantiate(At("UI Root/2.LevelModal/modal/6.play").GetComponent<CreateSelectedHero>().heroes[0]);
		Click("UI Root/6.Hero/select");
		Engine.Frame();
		Assert.Equal(2, TheIndestructible.selected_hero);
		Assert.Equal(2, PlayerPrefs.GetInt("selected_hero"));
		Assert.True(tick.activeSelf);
		Assert.False(previous);
		UISprite shown = At("UI Root/1.MeniuPP/7.Hero/hero").GetComponent<UISprite>();
		// The main menu's hero button takes the selected hero's sprite and size.
		Assert.Equal((165, 195), (shown.width, shown.height));
		Assert.Equal("hero2", At("UI Root/1.MeniuPP/7.Hero").GetComponent<UIButton>().normalSprite);

		// Swiping the other way turns back to index 1 and angle 0.
		Swipe(100, 300);
		Assert.True(Engine.RunUntil(() => rotation.i == 1, 60));
		Assert.Equal(0, planeta.eulerAngles.z, 3);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RankTabsShowOneRankAndTellTheStarsAgainstIt()
	{
		ToMenu(("starsAquired", 260));
		Click("UI Root/1.MeniuPP/7.Hero");
		Engine.Frame();
		UILabel description = At("UI Root/6.Hero/description").GetComponent<UILabel>();
		Click("UI Root/6.Hero/General/2.General_deselected");
		// Clicking a rank tab blocks rotation for a while; 13 frames later rotation is allowed
		// again.
		Assert.False(hero_menu_rotation.rotation_permition);
		// 260 stars read as locked against the General's 400, and as unlocked against the Major's
		// 250 below.
		Assert.Equal("General 260 of 400 required(locked)", description.text);
		string[] ranks = { "About", "Lieut", "Major", "General" };
		// Child 0 is active only on the clicked tab, and child 1 only on the other three.
		Assert.Equal(new[] { false, false, false, true }, ranks.Select(r => At("UI Root/6.Hero/" + r).transform.GetChild(0).gameObject.activeSelf));
		Assert.Equal(new[] { true, true, true, false }, ranks.Select(r => At("UI Root/6.Hero/" + r).transform.GetChild(1).gameObject.activeSelf));
		Engine.Frames(13);
		Assert.True(hero_menu_rotation.rotation_permition);
		Click("UI Root/6.Hero/Major/2.Major_deselected");
		Assert.Equal("Major 260 of 250 required(unlocked)", description.text);
	}

	[Fact]
	public void AbilityRefillOpensTheShopForThatHeroAndSlotWhichSellsCharges()
	{
		// 400 stars unlock both abilities; hero 2's second slot shows its charges from bomb2,
		// saved at 3.
		ToMenu(("starsAquired", 400), ("Coins_no", 500), ("selected_hero", 2), ("bomb2", 3));
		Click("UI Root/1.MeniuPP/7.Hero");
		Engine.Frame();
		GameObject special = At("UI Root/6.Hero/2.super_special");
		Assert.Equal("3", At("UI Root/6.Hero/2.super_special/charges").GetComponent<UILabel>().text);
		Assert.True(At("UI Root/6.Hero/2.super_special/unlocked").activeSelf);

		// Pressing the slot shows its refill button, which slides to y -60, and swaps in the
		// pressed sprite.
		special.SendMessage("OnPress", true);
		GameObject addMore = At("UI Root/6.Hero/2.super_special/add_more");
		Assert.True(addMore.activeSelf);
		Assert.True(Engine.RunUntil(() => addMore.transform.localPosition.y == -60, 20));
		Assert.Equal("hero2_sp2_pressed", At("UI Root/6.Hero/2.super_special/sprite").GetComponent<UISprite>().spriteName);
		addMore.SendMessage("OnClick");
		GameObject shop = At("UI Root/BuyMoreSpecials");
		Assert.True(Engine.RunUntil(() => shop.transform.localPosition.y == 0, 30));
		ChargesShop charges = shop.GetComponent<ChargesShop>();
		// The shop records hero 2 and slot 2, and shows that hero's sprites.
		Assert.Equal((2, 2), (charges.heroIndex, charges.abilitySlot));
		Assert.Equal("hero2_sp2_12", At("UI Root/BuyMoreSpecials/x12").GetComponent<UISprite>().spriteName);

		// x5 takes coins from 500 to 400 and charges from 3 to 8; x20 spends the remaining 400 for
		// 28; x12 at 0 coins changes nothing.
		Click("UI Root/BuyMoreSpecials/x5");
		Assert.Equal((8, 400), (TheIndestructible.bomb2, TheIndestructible.coins));
		Click("UI Root/BuyMoreSpecials/x20");
		Assert.Equal((28, 0), (PlayerPrefs.GetInt("bomb2"), PlayerPrefs.GetInt("Coins_no")));
		Click("UI Root/BuyMoreSpecials/x12");
		Assert.Equal((28, 0), (TheIndestructible.bomb2, TheIndestructible.coins));
		Engine.Frame();
		// The slot's label shows the new count after one frame.
		Assert.Equal("28", At("UI Root/6.Hero/2.super_special/charges").GetComponent<UILabel>().text);

		Click("UI Root/BuyMoreSpecials/0.close");
		// Closing slides the shop away; the refill button hides later and the normal sprite
		// returns.
		Assert.True(Engine.RunUntil(() => !shop.activeSelf, 40));
		Assert.True(Engine.RunUntil(() => !addMore.activeSelf, 200));
		Assert.Equal("hero2_sp2", At("UI Root/6.Hero/2.super_special/sprite").GetComponent<UISprite>().spriteName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AbilitiesBelowTheirRankAreLockedAndTheirRefillDoesNotOpen()
	{
		// 250 stars unlock the second slot. Dropping the saved stars to 120 relocks it by the next
		// frame, while the first slot stays unlocked.
		ToMenu(("starsAquired", 250));
		Click("UI Root/1.MeniuPP/7.Hero");
		Engine.Frame();
		Assert.True(At("UI Root/6.Hero/2.super_special/unlocked").activeSelf);
		PlayerPrefs.SetInt("starsAquired", 120);
		Engine.Frame();
		Assert.True(At("UI Root/6.Hero/1.special/unlocked").activeSelf);
		Assert.True(At("UI Root/6.Hero/2.super_special/locked").activeSelf);
		Assert.False(At("UI Root/6.Hero/2.super_special/charges").activeSelf);
		At("UI Root/6.Hero/1.special").SendMessage("OnPress", true);
		Engine.Frame();
		Assert.False(At("UI Root/6.Hero/1.special/add_more").activeSelf);
	}

	[Fact]
	public void SwipingPastTheSixthHeroShowsTheFirstWithItsCharges()
	{
		// The 7 saved as rainbow1 is expected on the first hero's first slot, and the 9 saved as
		// trumpet1 on the sixth hero's.
		ToMenu(("starsAquired", 100), ("rainbow1", 7), ("trumpet1", 9));
		Click("UI Root/1.MeniuPP/7.Hero");
		Engine.Frame();
		hero_menu_rotation rotation = At("UI Root/6.Hero").GetComponent<hero_menu_rotation>();
		UILabel charges = At("UI Root/6.Hero/1.special/charges").GetComponent<UILabel>();
		for (int i = 2; i <= 6; i++)
		{
			Swipe(300, 100);
			Assert.True(Engine.RunUntil(() => rotation.i == i, 60));
		}
		Engine.Frame();
		Assert.Equal("9", charges.text);
		Swipe(300, 100);
		// Past the sixth hero the index wraps to 0, not 1, with the angle back at 0; select there
		// still stores hero 1.
		Assert.True(Engine.RunUntil(() => rotation.i == 0, 60));
		Engine.Frame();
		Assert.Equal(0, At("UI Root/6.Hero/planeta").transform.eulerAngles.z, 3);
		Assert.Equal("hero1_sp1", At("UI Root/6.Hero/1.special/sprite").GetComponent<UISprite>().spriteName);
		Assert.True(At("UI Root/6.Hero/tick").activeSelf);
		Assert.Equal("7", charges.text);
		Click("UI Root/6.Hero/select");
		Assert.Equal(1, TheIndestructible.selected_hero);
	}
}
