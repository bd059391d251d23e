/*
 * On click, takes the hero that the wheel in hero_parent shows, mapping slot 0 to hero 1, and
 * indexes heroes by selected_hero-1. A locked hero reverts the choice to the saved one and stops
 * there. An unlocked, changed hero destroys the existing "hero" object, saves the choice and
 * refreshes the main-menu sprite.
 */
using UnityEngine;

public class main_hero_selection : MonoBehaviour {

	public const string heroLockedKey = "hero_locked_";
    public GameObject tick, hero_parent,hero_main_menu;
	public GameObject[] heroes;
	GameObject lastHero;
	string last_selected_hero;

	void Start() {
		// The first hero's lock key is reset to 0 at every start, so it is always unlocked.
		PlayerPrefs.SetInt(heroLockedKey + "1. Turcoaz_Idle", 0);
	}
	
	void OnClick()
	{
		last_selected_hero = heroes[TheIndestructible.selected_hero-1].name;

        if (hero_parent.GetComponent<hero_menu_rotation>().i == 0)
			TheIndestructible.selected_hero = 1;
		else TheIndestructible.selected_hero = hero_parent.GetComponent<hero_menu_rotation>().i;

        // A missing lock key defaults to 1, so a hero stays locked until its key is set to 0.
        if (PlayerPrefs.GetInt(heroLockedKey + heroes[TheIndestructible.selected_hero-1].name, 1) == 1) {
			TheIndestructible.selected_hero = PlayerPrefs.GetInt("selected_hero", 1);
			return;
		}
		        tick.SetActive(true); 
		if(last_selected_hero != heroes[TheIndestructible.selected_hero-1].name){
			lastHero = GameObject.FindGameObjectWithTag("hero");
				if(lastHero)
					Destroy (lastHero);
		}
		PlayerPrefs.SetInt ("selected_hero", TheIndestructible.selected_hero);
        hero_main_menu.GetComponent<change_hero_sprite>().ChangeHeroSprite();
	}
}
