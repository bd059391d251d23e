/*
 * Boots from cleared saves and runs the engine until the menu scene is loaded. It then checks the
 * first-run seeds in both PlayerPrefs and static state, the level text split into lines, and the
 * steps the loading bar showed. It also checks that the persistent object outlives the loader,
 * that the grid container holds its bubbles, and that the object pool counts change when one
 * object is taken and returned.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests
{
	[Fact]
	public void FirstRunSeedsSplitsLevelsFillsPoolsAndLoadsTheMenu()
	{
		PlayerPrefs.DeleteAll();
		Scenes.Boot();
		UISlider bar = GameObject.Find("progress").GetComponent<UISlider>();
		List<float> shown = new List<float>();
		// Samples the bar once a frame, writing -1 on frames where the bar object no longer
		// exists; the run fails if the menu is not loaded within the limit of 20.
		Assert.True(Engine.RunUntil(() => { shown.Add(bar ? bar.value : -1); return Application.loadedLevelName == "2.meniuri"; }, 20));

		Assert.Equal(200, PlayerPrefs.GetInt("Coins_no"));
		Assert.Equal(200, TheIndestructible.coins);
		Assert.Equal("w1", PlayerPrefs.GetString("last_world"));
		Assert.Equal("1", PlayerPrefs.GetString("last_lvl_unlocked"));
		Assert.Equal("w1", TheIndestructible.last_world_arc);
		Assert.Equal("1", TheIndestructible.last_lvl_unlocked_arc);
		Assert.Equal(Scenes.LevelText["lvl2"].Split('\n'), TheIndestructible.lines2);
		Assert.Equal(Scenes.LevelText["l3"].Split('\n'), TheIndestructible.linez3);

		// Drops the -1 samples, so only shown values remain; the expected list is two zeros and
		// then steps of 0.1 up to 0.7.
		shown.RemoveAll(v => v < 0);
		Assert.Equal(shown.ConvertAll(v => System.Math.Round(v, 2)), new[] { 0, 0, 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7 });
		Assert.NotNull(GameObject.Find("indestructible"));
		Assert.Null(GameObject.Find("loading"));
		Assert.Empty(Engine.Errors);

		Assert.Equal(336, BubbleListContainer.Container.Count);
		Vector3 first = BubbleListContainer.Container[0].transform.position, next = BubbleListContainer.Container[13].transform.position;
		// With 12 slots a row, index 13 is the second slot of the second row: it sits half a
		// bubble (0.33) of odd-row shift plus one 0.66 step to the right, and one 0.57 row lower.
		Assert.Equal(new Vector3(first.x + 0.33f + 0.66f, first.y - 0.57f, first.z), next);

		ObjectPool pool = ObjectPool.instance;
		int before = pool.pooledObjects[0].Count;
		// Taking an object out shrinks the first pool's list by one and yields an active object;
		// returning it deactivates it and restores the count.
		GameObject bubble = pool.GetObjectForType("anim1_00", true);
		Assert.True(bubble.activeSelf);
		Assert.Equal(before - 1, pool.pooledObjects[0].Count);
		pool.PoolObject(bubble);
		Assert.False(bubble.activeSelf);
		Assert.Equal(before, pool.pooledObjects[0].Count);
		Assert.Null(pool.GetObjectForType("nothing", false));
	}
}
