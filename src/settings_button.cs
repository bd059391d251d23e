/*
 * Opens settings modals chosen by button_nr through their moving_modals components, hides
 * tiny_menu, and resets the pressed sprite of any active settings button. Each opening records the
 * modal background's old depth in the static prevDepth, which buton_back_meniuPP restores when the
 * modal closes.
 */
using UnityEngine;
using System.Collections;

public class settings_button : MonoBehaviour {
	public int button_nr;
	public int lowest_depth;
	public GameObject settings_btn, settings_btn_hero, tiny_menu, Gameplay, GameInfo, LogFB, LogGoogle;

	public static int prevDepth;
	
	public void OnClick(){
		switch (button_nr){
		case 1:
			// cDepth is false, so the 16 is ignored and GameInfo's background gets lowest_depth -
			// 1. prevDepth ends up holding Gameplay's old depth, because that call runs last.
			ActivateModals(GameInfo, false, 16);
			ActivateModals(LogFB, true);
			ActivateModals(Gameplay, true, 10);
			break;
		case 2:
			ActivateModals(LogFB, true);
			GameInfo.GetComponent<buton_login>().StartCoroutine("StatusChecker");
			break;
		case 3:
			ActivateModals(LogGoogle, false);
			break;
		case 4:
			ActivateModals(GameInfo, false);
			break;
		}//switch
		
		if (settings_btn.activeInHierarchy){
			settings_btn.GetComponent<sprite_pressed>().counter++;
			settings_btn.transform.GetChild(0).GetComponent<UISprite>().spriteName = settings_btn.GetComponent<sprite_pressed>().old_name;
		}
		
		if (settings_btn_hero.activeInHierarchy){
			settings_btn_hero.GetComponent<sprite_pressed>().counter++;
			settings_btn_hero.transform.GetChild(0).GetComponent<UISprite>().spriteName = settings_btn_hero.GetComponent<sprite_pressed>().old_name;
		}

	}//OnClick
	
	public void FbLogin(){
		StartCoroutine(LoginThenInvite());
	}

	public IEnumerator LoginThenInvite()
	{
		// Setting -10 first means ActivateModals then stores -10 in prevDepth before raising the
		// depth to 16.
		LogFB.GetComponent<moving_modals>().background.GetComponent<UISprite>().depth = -10;
		ActivateModals(LogFB, true);
		buton_login lgBut = GameInfo.GetComponent<buton_login>();
		// Yielding the started coroutine makes LoginThenInvite finish only after StatusChecker
		// does.
		yield return lgBut.StartCoroutine(lgBut.StatusChecker());
	}
	
	private void ActivateModals(GameObject modalul, bool cDepth=false, int newDepth = 16){
		modalul.SetActive(true);
			modalul.GetComponent<moving_modals>().goback = false;
			modalul.GetComponent<moving_modals>().greaterAlpha = true;
			modalul.GetComponent<moving_modals>().activated = true;
		prevDepth = modalul.GetComponent<moving_modals>().background.GetComponent<UISprite>().depth;
		if (cDepth)
		{
			modalul.GetComponent<moving_modals>().background.GetComponent<UISprite>().depth = newDepth;
		}
		else
		{
			modalul.GetComponent<moving_modals>().background.GetComponent<UISprite>().depth = (lowest_depth - 1);
		}
			modalul.GetComponent<moving_modals>().ACTIONS = 0;
		modalul.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
		tiny_menu.SetActive(false);
	}
	
}
