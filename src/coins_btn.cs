/*
 * Opens and closes a coins modal group of GetMoreCoins, Name and Back_Btn through their
 * moving_modals components, and copies TheIndestructible.coins into the label every frame. While
 * the group is open, hero rotation is off and buton_back_world.modal_activated blocks the world
 * back button.
 */
using UnityEngine;
using System.Collections;

public class coins_btn : MonoBehaviour {
	public int lowest_depth;
	public UILabel coin_nr;
	public GameObject GetMoreCoins, Name, Back_Btn, background;
	
	private void Update(){
		coin_nr.text =TheIndestructible.coins.ToString();
	}
	
	private void OnClick(){
		hero_menu_rotation.rotation_permition = false;
		Initialize(GetMoreCoins);	
		Initialize(Name);	
		Initialize(Back_Btn);
		buton_back_world.modal_activated = true;
	}
	
	private void Initialize(GameObject obiect){
		obiect.SetActive(true);
			obiect.GetComponent<moving_modals>().parentObject = gameObject;
			obiect.GetComponent<moving_modals>().activated = true;
		// NGUI draws higher depths on top, so lowest_depth 20 puts the background at 19, just
		// beneath widgets from depth 20 up.
		background.GetComponent<UISprite>().depth = (lowest_depth -1);
			obiect.GetComponent<moving_modals>().background = background;
			obiect.GetComponent<moving_modals>().greaterAlpha = true;
			obiect.GetComponent<moving_modals>().goback = false;
			obiect.GetComponent<moving_modals>().ACTIONS = 0;
		obiect.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
	}
	
	private void PrepareToGoBack(GameObject obiect){
			obiect.GetComponent<moving_modals>().activated = true;
			obiect.GetComponent<moving_modals>().goback = true;
			obiect.GetComponent<moving_modals>().ACTIONS = 3;
			obiect.GetComponent<moving_modals>().tinierAlpha = true;
		obiect.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
	}
	
	public void CallGoBack(){
		coin_nr.text = TheIndestructible.coins.ToString();
		PrepareToGoBack(GetMoreCoins);	
		PrepareToGoBack(Name);	
		PrepareToGoBack(Back_Btn);
		// A coroutine cannot start on an inactive object, so when this button is hidden the flag
		// is not cleared here.
		if (gameObject.activeInHierarchy)
			StartCoroutine(ModalActivated());
	}
	
	System.Collections.IEnumerator ModalActivated(){
		yield return new WaitForSeconds(0.5f);
		buton_back_world.modal_activated = false;
	}
}
