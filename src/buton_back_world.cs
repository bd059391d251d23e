/*
 * Handles back clicks on world and level screens. Inside the coins or gameplay modals it sends the
 * three coin modals back. Otherwise, unless a coins modal is flagged open, it returns from SelLVL
 * to SelW.
 */
using UnityEngine;

public class buton_back_world : MonoBehaviour {
	public GameObject SelW, SelLVL, hero_main_menu,
						coins1, coins2, coins3;
	/// <summary>
	/// coins_btn sets this true when its modals open and clears it half a second after CallGoBack,
	/// which blocks screen changes in between.
	/// </summary>
	public static bool modal_activated = false;
	
	void OnClick(){
		if (gameObject.transform.parent.name == "5.11.GetMoreCoins"){
			hero_menu_rotation.rotation_permition = true;
			coins1.GetComponent<coins_btn>().CallGoBack();
			coins2.GetComponent<coins_btn>().CallGoBack();
			coins3.GetComponent<coins_btn>().CallGoBack();
		}
		else if (gameObject.transform.parent.name == "5.13.Gameplay"){
			hero_menu_rotation.rotation_permition = true;
			DeActivateModals(coins1);
			DeActivateModals(coins2);
			DeActivateModals(coins3);
		}
		else if (!modal_activated){
			
				NGUITools.SetActive (SelLVL, false);
				NGUITools.SetActive (SelW, true);
			
			if (SelLVL.name == "6.Hero"){
				// Turns the planet 60 degrees per hero, so selected_hero 3 gives a z angle of 120.
				SelLVL.GetComponent<hero_menu_rotation>().planeta.transform.eulerAngles = new Vector3(0,0,(TheIndestructible.selected_hero-1)*60);
				SelLVL.GetComponent<hero_menu_rotation>().i = TheIndestructible.selected_hero;
				SelLVL.GetComponent<hero_menu_rotation>().main_hero_tick.SetActive(true);
			}
		}//levels
	}//OnClick
	
	private void DeActivateModals(GameObject modalul){
		modalul.GetComponent<moving_modals>().goback = true;
		modalul.GetComponent<moving_modals>().tinierAlpha = true;
		modalul.GetComponent<moving_modals>().activated = true;
		modalul.GetComponent<moving_modals>().ACTIONS = 3;
		modalul.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
	}
	
}
