/*
 * Enters arcade mode from the main menu: resets speed and level_found, hides the background,
 * refreshes the level sprites of every "w" world, then swaps MeniuPP for SelW.
 */
using UnityEngine;

public class start_arcade : MonoBehaviour {
	private GameObject bule;
	public GameObject SelW, MeniuPP, background0;
	private Transform world;
	public UISprite background;

	private void OnClick(){
		TheIndestructible.joc = Static_values.arcade;
		ArcadeSpeedManager.viteza = 1;
		background.alpha = 0;
		background.collider.enabled = false;
		TheIndestructible.level_found = false;
		
		for (int a=0; a<background0.transform.childCount; a++){
			world = background0.transform.GetChild(a);
			if (world.name.StartsWith("w")){
			// joc is set first because CallLevels reads it to pick the arcade PlayerPrefs keys.
			world.GetChild(0).GetComponent<level_sprite_changer>().CallLevels();
			}
		}
		NGUITools.SetActive (SelW,true);
		NGUITools.SetActive (MeniuPP,false);
	}	
}
