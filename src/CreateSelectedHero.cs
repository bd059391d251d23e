/*
 * Spawns the selected hero prefab at the origin on click, unless a "hero"-tagged object exists;
 * selected_hero counts from 1.
 */
using UnityEngine;

public class CreateSelectedHero : MonoBehaviour {

	public GameObject[] heroes;
	GameObject hero;

	void OnClick () {
		if(!GameObject.FindGameObjectWithTag("hero"))
				hero=Instantiate(heroes[TheIndestructible.selected_hero-1],Vector3.zero,Quaternion.identity) as GameObject;
	}
}
