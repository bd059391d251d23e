/*
 * Recolours each planet under this object with a random entry of planet_colors. It then hands
 * every level beneath it the last world and last unlocked level from PlayerPrefs, read under the
 * arcade keys when the mode is arcade.
 */
using UnityEngine;

public class level_sprite_changer : MonoBehaviour {
	private int index, i, randomColorNr;
	private string last_world, last_lvl_unlocked;
	private TheIndestructible DontDestroyObject;
	private Transform planet, level;
	
	public void CallLevels(){
		
		DontDestroyObject = GameObject.Find("indestructible").GetComponent<TheIndestructible>();

		if (TheIndestructible.joc == Static_values.arcade){
			last_world = PlayerPrefs.GetString("last_world_arc");
			last_lvl_unlocked = PlayerPrefs.GetString("last_lvl_unlocked_arc");
		}else{
			last_world = PlayerPrefs.GetString("last_world");
			last_lvl_unlocked = PlayerPrefs.GetString("last_lvl_unlocked");
		}
		
		for (index=0; index<gameObject.transform.childCount; index++){
			
			// The int overload of Random.Range excludes the upper bound, so the index runs from 0
			// to Length - 1.
			randomColorNr = Random.Range(0,DontDestroyObject.planet_colors.Length);
			
			planet = gameObject.transform.GetChild(index);
			
			planet.GetComponent<UISprite>().color = DontDestroyObject.planet_colors[randomColorNr];
			
			for (i=0; i<planet.transform.childCount; i++){
				
				level = planet.transform.GetChild(i);
				
				level.GetComponent<start_level>().SpriteChangeLevel(last_world, last_lvl_unlocked );
			}
			
		}
	}
	
	
}
