/*
 * Closes the pause menu with its parent's action 6, fading alpha down, and sets the screen to
 * never sleep again; meniu_pauza is left true.
 */
using UnityEngine;

public class buton_resume : MonoBehaviour {
	public GameObject MeniuPauza;
	public GameObject parent;
	
	void OnClick(){
		Selected();
	}
	
	public void Selected(){
	
		parent=MeniuPauza.transform.parent.gameObject;
		parent.GetComponent<moving_modals>().parentObject=MeniuPauza;
		parent.GetComponent<moving_modals>().goback=true;
		parent.GetComponent<moving_modals>().tinierAlpha=true;
		parent.GetComponent<moving_modals>().greaterAlpha=false;	
		parent.GetComponent<moving_modals>().activated=true;
		parent.GetComponent<moving_modals>().ACTIONS=6;
		parent.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
				TheIndestructible.meniu_pauza=true;
		Screen.sleepTimeout=SleepTimeout.NeverSleep;

	}
}
