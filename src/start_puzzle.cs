/*
 * Handles a main-menu mode button. It clears level_found, then either refreshes the level sprites
 * of each world or, for the 7.Hero button, gives the hero menu the selected hero. It then shows
 * SelW and hides MeniuPP.
 */
using UnityEngine;

public class start_puzzle : MonoBehaviour {
	
	public UISprite backgrond;
	public GameObject SelW;
	public GameObject MeniuPP;
	public GameObject background0;
	public GameObject Hero_menu;
	public GameObject tick;
	GameObject bule;
	Transform world;

	private void OnClick(){

		// Only this button sets puzzle mode and hides the backdrop.
		if(name=="2.Puzzle"){

			TheIndestructible.joc=Static_values.puzzle;
			
			backgrond.alpha=0;
			backgrond.collider.enabled=false;
			
		}
		
		TheIndestructible.level_found=false;



		if(name!="7.Hero"){

			for( int a=0;a<background0.transform.childCount;a++){
				world=background0.transform.GetChild(a);
				// Only children whose names start with "w" count as worlds, and CallLevels runs on
				// the first child of each.
				if(world.name.StartsWith("w")){
					world.GetChild(0).GetComponent<level_sprite_changer>().CallLevels();
				}
			}

		}else{
			Hero_menu.GetComponent<hero_menu_rotation>().i=TheIndestructible.selected_hero;
		}


		NGUITools.SetActive(SelW,true);
		NGUITools.SetActive(MeniuPP,false);
			
	}
}
