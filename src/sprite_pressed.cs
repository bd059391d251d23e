/*
 * Drives NGUI button visuals and menu actions by object name. The sprite on the first child, or on
 * the object itself, switches to a "_pressed" variant on press or hover. The settings, ability and
 * info buttons additionally open or close menus and block hero rotation.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class sprite_pressed : MonoBehaviour {
	
	public int counter;
	public string old_name;
	public string new_name;
	public int lowest_depth;
	public int prev_depth;
	public GameObject tiny_menu;
	public GameObject add_more;
	public bool checkItem;
	public AbilityItem abItem;

	/// <summary>
	/// The base name is captured once at start; later sprite changes restore to this value.
	/// </summary>
	void Start () 
	{
		if(gameObject.transform.childCount >0)
		old_name = gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName;
		else
		old_name = gameObject.GetComponent<UISprite>().spriteName;
		new_name = old_name + "_pressed";
	}
	void OnPress(bool pressed){

		if(pressed){
			UISprite sp = null;

			if(gameObject.transform.childCount >0)
				sp = gameObject.transform.GetChild(0).GetComponent<UISprite>();
			else sp = gameObject.GetComponent<UISprite>();

			// Locked sprites keep their look when pressed.
			if(!sp.spriteName.EndsWith("_locked"))
				sp.spriteName = new_name;

			if(gameObject.name == "4.Settings")
			{
				// Counter parity toggles the settings menu. An even count opens it and blocks
				// rotation, and an odd count closes it, restores the sprite and allows rotation
				// again.
				if(counter % 2 == 0)
				{
					tiny_menu.SetActive(true);
					hero_menu_rotation.rotation_permition = false;
					tiny_menu.GetComponent<settings_touch_away>().butonul = gameObject.transform.GetChild(0).gameObject;
				}
				else{
					tiny_menu.SetActive(false);
					hero_menu_rotation.rotation_permition = true;
					gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = old_name;
				}
				counter ++;
			}
			else if(gameObject.name == "1.special" || gameObject.name == "2.super_special")
			{
				// Refills are offered only in the "2.meniuri" scene and only when the refill rank
				// is reached.
				if(Application.loadedLevelName == "2.meniuri")
				{
					if(abItem.refillIsUnlocked == false)
						return;
					
					if(gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName.EndsWith("pressed"))
					{
						add_more.SetActive(true);
						hero_menu_rotation.rotation_permition = false;
						add_more.GetComponent<add_more_specials>().show_button = true;
						add_more.GetComponent<add_more_specials>().parent_name = old_name;
					}		
				}
			}
			else if(gameObject.name == "0.info")
			{
				tiny_menu.SetActive(true);
				tiny_menu.GetComponent<moving_modals>().activated =true;
				tiny_menu.GetComponent<moving_modals>().goback = false;
				// The modal background's depth is saved in settings_button.prevDepth before it is
				// set to one below lowest_depth.
				settings_button.prevDepth = tiny_menu.GetComponent<moving_modals>().background.GetComponent<UISprite>().depth;
				tiny_menu.GetComponent<moving_modals>().background.GetComponent<UISprite>().depth = lowest_depth - 1;
				tiny_menu.GetComponent<moving_modals>().greaterAlpha = true;
				tiny_menu.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
			}
		}
		else {
			// Ability and settings buttons keep their pressed sprite on release, since their state
			// is managed by the menus they open.
			if(gameObject.name != "1.special" && gameObject.name != "2.super_special" && gameObject.name != "4.Settings")
			if(gameObject.transform.childCount > 0){
				gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = old_name;
			}
			else  { 
				gameObject.GetComponent<UISprite>().spriteName = old_name;
			}
		}

	}

	void OnHover(bool isOver)
	{
		// Hover mirrors press and release for the same buttons, excluding the ones whose pressed
		// look carries state.
		if(gameObject.name != "1.special" && gameObject.name != "2.super_special" && gameObject.name != "4.Settings"){
			if(isOver){
				if(gameObject.transform.childCount > 0)
					gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = new_name;
				else gameObject.GetComponent<UISprite>().spriteName = new_name;
			}
			else {
				if(gameObject.transform.childCount > 0)
					gameObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = old_name;
				else gameObject.GetComponent<UISprite>().spriteName = old_name;
			}
		}
	}
}
