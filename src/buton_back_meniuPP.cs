/*
 * Acts on modals or leaves world selection, depending on this button's name. "5.close" reopens
 * modal_up and moves its modal with goback set. "0.close" moves the specials modal with action 3.
 * "1.close" moves the parent modal and restores the background depth saved in
 * settings_button.prevDepth. Any other name resets the game mode to 0 and swaps SelW for MeniuPP.
 */
using UnityEngine;

public class buton_back_meniuPP : MonoBehaviour {
	public GameObject SelW, MeniuPP, modal_up;
	
	private void OnClick(){
		if (gameObject.name == "5.close"){
			modal_up.SetActive(true);
			ActivateGoBack(modal_up.GetComponent<modal_update>().modal, 1, true, true);
		}
		else if (gameObject.name == "0.close"){
			hero_menu_rotation.rotation_permition = true;
			ActivateGoBack(modal_up.GetComponent<add_more_specials>().BuyMoreSpecials, 3, true, false);
		}//A
		else if (gameObject.name == "1.close"){
			hero_menu_rotation.rotation_permition = true;
			// The buying-info modal keeps its background visible and clickable; any other parent
			// also gets the background hidden (alpha 0) with its collider off.
			if (gameObject.transform.parent.name == "12.Buying_info"){
				gameObject.transform.parent.gameObject.GetComponent<moving_modals>().background.GetComponent<UISprite>().depth = settings_button.prevDepth;
				ActivateGoBack(gameObject.transform.parent.gameObject, 3, false, true);
			}
			else{
					gameObject.transform.parent.gameObject.GetComponent<moving_modals>().background.GetComponent<UISprite>().alpha = 0;
					gameObject.transform.parent.gameObject.GetComponent<moving_modals>().background.collider.enabled = false;
					gameObject.transform.parent.gameObject.GetComponent<moving_modals>().background.GetComponent<UISprite>().depth = settings_button.prevDepth;
				ActivateGoBack(gameObject.transform.parent.gameObject, 3, false, true);
			}
		}//B
		else{
			TheIndestructible.joc = 0;
			NGUITools.SetActive (SelW,false);
			NGUITools.SetActive (MeniuPP,true);

		}//C
		
	}//OnClick
	
	/// <summary>
	/// The flags go in before StartCoroutine because Unity runs Move_Modal up to its first yield
	/// inside that call.
	/// </summary>
	private void ActivateGoBack(GameObject modal, int action, bool alpha, bool val){
		modal.GetComponent<moving_modals>().goback = val;
		modal.GetComponent<moving_modals>().tinierAlpha = alpha;
		modal.GetComponent<moving_modals>().activated = true;
		modal.GetComponent<moving_modals>().ACTIONS = action;
		modal.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
	}
	public void CloseBackground(){
		gameObject.transform.parent.gameObject.GetComponent<moving_modals>().background.GetComponent<UISprite>().depth = -10;
	}

}
