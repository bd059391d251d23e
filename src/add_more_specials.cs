/*
 * Drives a special-ability slot button and its buy-more shop modal through moving_modals
 * animations. Setting show_button makes the next Update slide the button in with action 4. Action4
 * marks the slot sprite pressed, and after three seconds Go_Back slides the button out with action
 * 5; Action5 then hides it and restores the sprite. Clicking opens BuyMoreSpecials and points the
 * shop and its sprites at the current hero and slot.
 */
using UnityEngine;
using System.Collections;

public class add_more_specials : MonoBehaviour {
		
	public string parent_name;
	public int lowest_depth, special_slot_nr;
	bool go_back;
	public bool show_button;

	public GameObject BuyMoreSpecials;
	public GameObject close_button, hero_menu;
	public UISprite special_x5, special_x12, special_x20 ;
	public float final_position, init_position;
	public ChargesShop cShop;
	
	// Update is called once per frame
	void Update () {
		//afiseaza sau nu (seteaza anim position)
		if(show_button){ PrepareButton(); show_button=false;}
	}
	
	void OnClick(){
		BuyMoreSpecials.SetActive (true);
		BuyMoreSpecials.GetComponent<moving_modals>().goback=true;
		BuyMoreSpecials.GetComponent<moving_modals>().parentObject=this.gameObject;
		BuyMoreSpecials.GetComponent<moving_modals>().activated=true;
		BuyMoreSpecials.GetComponent<moving_modals>().ACTIONS=0;
		BuyMoreSpecials.GetComponent<moving_modals>().greaterAlpha=true;
		// Puts the modal's background one depth step under lowest_depth.
		BuyMoreSpecials.GetComponent<moving_modals>().background.GetComponent<UISprite>().depth=lowest_depth-1;
		BuyMoreSpecials.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
		//trimit care' (SELF)
		close_button.GetComponent<buton_back_meniuPP>().modal_up=this.gameObject;
		changeSpriteAddMenu();
	}
		
		void PrepareButton(){
		this.gameObject.GetComponent<moving_modals>().goback=false;
		this.gameObject.GetComponent<moving_modals>().parentObject=this.gameObject;
		this.gameObject.GetComponent<moving_modals>().activated=true;
		this.gameObject.GetComponent<moving_modals>().ACTIONS=4;
		this.gameObject.GetComponent<moving_modals>().StartCoroutine("Move_Modal");			
		}
	
	public void Action4(){
			this.gameObject.transform.parent.transform.GetChild(0).GetComponent<UISprite>().spriteName=parent_name+"_pressed";
			StartCoroutine(Go_Back());
	}
	
	public void Action5(){
		
		this.gameObject.SetActive(false);	
		this.gameObject.transform.localPosition=new Vector3 (0,0,0);
		this.gameObject.transform.parent.transform.GetChild(0).GetComponent<UISprite>().spriteName=parent_name;
	}
	
	void changeSpriteAddMenu(){
		hero_menu_rotation h=hero_menu.GetComponent<hero_menu_rotation>();
		cShop.abilitySlot=special_slot_nr;
		cShop.heroIndex=h.i;
		// Sprite names combine hero, slot and pack size: hero 2 with slot 1 gives "hero2_sp1_05",
		// "hero2_sp1_12" and "hero2_sp1_20".
		special_x5.spriteName="hero"+h.i+"_sp"+special_slot_nr+"_05";
		special_x12.spriteName="hero"+h.i+"_sp"+special_slot_nr+"_12";
		special_x20.spriteName="hero"+h.i+"_sp"+special_slot_nr+"_20";
	}
	
	IEnumerator Go_Back (){
	yield return new WaitForSeconds(3f);
	// Hero menu rotation is re-enabled only if the shop modal is not open at the end of the wait.
	if(!BuyMoreSpecials.activeInHierarchy){ hero_menu_rotation.rotation_permition=true;}
	this.gameObject.GetComponent<moving_modals>().goback=true;
	this.gameObject.GetComponent<moving_modals>().activated=true;
	this.gameObject.GetComponent<moving_modals>().ACTIONS=5;
	this.gameObject.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
	}
	
}
