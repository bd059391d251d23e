/*
 * Leaves a level for the menu. It tears down the board, closes whichever pause or Lose panel is
 * up, and starts the loading-bar modal. buton_next_level also calls it after the last world.
 */
using UnityEngine;

public class buton_meniu : MonoBehaviour {

	GameObject[] lista;
	GameObject bule, parent;
	string nivelul;
	int ind, color;
	
	public GameObject MeniuPauza, Win, Lose, LoadingBar, background;

	void OnClick(){
		MenuButtonClicked();
	}


	public void MenuButtonClicked(){
		TheIndestructible.meniu_pauza=true;
		TheIndestructible.combo_counter=0;
		bule = GameObject.Find("7.bule");
		bule.transform.parent=null;
		GameObject.FindGameObjectWithTag("hero").transform.parent=null;
		lista=GameObject.FindGameObjectsWithTag("bila");
		
		for(int i=0;i<lista.Length;i++){
			// Grid clones get their local y and z set to 0, keeping x.
			if(lista[i].name=="bilasus(Clone)")
				lista[i].transform.localPosition=new Vector3(lista[i].transform.localPosition.x, 0,0);
			
			// A bubble with a child has its first child returned to the pool before the bubble is
			// deactivated.
			if(lista[i].gameObject.transform.childCount>=1){
				color= lista[i].GetComponent<AnimationManager>().culoarea;	
				// Reverses the 1.5 times collider enlargement given to coin (10) and trigger
				// (12) bubbles.
				if(color==12||color==Static_values.ColorCoin){
					lista[i].gameObject.GetComponent<SphereCollider>().radius=lista[i].gameObject.GetComponent<SphereCollider>().radius/1.5f;}
			ObjectPool.instance.PoolObject(lista[i].transform.GetChild(0).gameObject);}			
			lista[i].gameObject.SetActive(false);
		}
		// Only one panel is handled, with pause checked first, then Lose. A Win panel is not
		// animated away, but its scores are saved.
		if(MeniuPauza.activeInHierarchy)RemoveMenu(MeniuPauza);
		else if(Lose.activeInHierarchy)RemoveMenu(Lose);
		else if(Win.activeInHierarchy)
		{gameObject.GetComponent<Save_prefs_EndLVL>().Save_Prefs();}
		
		
		//---------------------------------------> loading a new scene
		LoadingBarACtivate();
}

void LoadingBarACtivate(){
			LoadingBar.SetActive(true);//activeaza bara, adica:
			LoadingBar.GetComponent<moving_modals>().activated=true;//a inceput miscarea
			LoadingBar.GetComponent<moving_modals>().goback=false;
			LoadingBar.GetComponent<moving_modals>().background=background; //seteaza backgroundul
			// The background gets a new BoxCollider of 3522 by 5510 and is drawn at depth 16 while
			// the bar animates in.
			LoadingBar.GetComponent<moving_modals>().background.AddComponent<BoxCollider>().size=new Vector3(3522, 5510, 0);
			LoadingBar.GetComponent<moving_modals>().background.GetComponent<UISprite>().depth=16;
			LoadingBar.GetComponent<moving_modals>().greaterAlpha=true;
			LoadingBar.GetComponent<moving_modals>().ACTIONS=2;//sa faca animatzia 2 (miscarea activa spre ecran)
			LoadingBar.GetComponent<moving_modals>().StartCoroutine("Move_Modal");//inceputul unei COROUTINE numite Move_Modal din script-ul moving_modals.cs
			TheIndestructible.meniu_pauza=true;			
	}
	
	/// <summary>
	/// Hides the panel and starts its parent's action 6 with goback set.
	/// </summary>
	void RemoveMenu(GameObject menu){
		NGUITools.SetActive(menu, false);
		parent=menu.transform.parent.gameObject;
		parent.GetComponent<moving_modals>().parentObject=menu;
		parent.GetComponent<moving_modals>().goback=true;		
		parent.GetComponent<moving_modals>().activated=true;
		parent.GetComponent<moving_modals>().ACTIONS=6;
		parent.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
	}

}
