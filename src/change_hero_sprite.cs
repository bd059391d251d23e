/*
 * At Start or on demand, sizes the hero sprite from whichever of hero1 to hero6 matches
 * selected_hero. It also points the parent button's normal sprite at "hero" plus that number.
 */
using UnityEngine;

public class change_hero_sprite : MonoBehaviour {
	public GameObject hero;
	public UISprite hero1, hero2, hero3, hero4, hero5, hero6;
	
	void Start(){
		ChangeHeroSprite();
	}
	
	public void ChangeHeroSprite(){
		switch (TheIndestructible.selected_hero){
		case 1:
			// Adds half of each size using integer division, so a height of 101 becomes 101 + 50 =
			// 151.
			hero.GetComponent<UISprite>().height = hero1.height + hero1.height/2;
			hero.GetComponent<UISprite>().width = hero1.width + hero1.width/2;
			break;
		case 2:
			hero.GetComponent<UISprite>().height = hero2.height + hero2.height/2;
			hero.GetComponent<UISprite>().width = hero2.width + hero2.width/2;
			break;
		case 3:
			hero.GetComponent<UISprite>().height = hero3.height + hero3.height/2;
			hero.GetComponent<UISprite>().width = hero3.width + hero3.width/2;
			break;
		case 4:
			hero.GetComponent<UISprite>().height = hero4.height + hero4.height/2;
			hero.GetComponent<UISprite>().width = hero4.width + hero4.width/2;
			break;
		case 5:
			hero.GetComponent<UISprite>().height = hero5.height + hero5.height/2;
			hero.GetComponent<UISprite>().width = hero5.width + hero5.width/2;
			break;
		case 6:
			hero.GetComponent<UISprite>().height = hero6.height + hero6.height/2;
			hero.GetComponent<UISprite>().width = hero6.width + hero6.width/2;
			break;
		}
		// Runs for any value: outside 1 to 6 the size is kept, but the name is still built, e.g.
		// "hero0".
		hero.transform.parent.GetComponent<UIButton>().normalSprite = "hero" + TheIndestructible.selected_hero.ToString();
	}


}
