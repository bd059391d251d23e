/*
 * Restarts the current level. On press it resets the combo and clears every "bila" bubble the way
 * the menu button does. It then zeroes the score, pools the animation children of "stabine"
 * objects, reloads the level scene and closes the pause or Lose panel.
 */
using UnityEngine;

public class buton_retry : MonoBehaviour {
	
	public GameObject Lose, MeniuPauza, parent;
	GameObject bule;
	 Transform child;
	GameObject[] lista;
	
	int i, index;
	
	void OnPress(bool isDown){
		if(isDown){
			GameObject.FindGameObjectWithTag("hero").transform.parent=null;
			TheIndestructible.combo_counter=0;
			Selected();
		}
	}
	
	public void Selected(){	
		bule = GameObject.Find("7.bule");
		lista=GameObject.FindGameObjectsWithTag("bila");
		for(i=0;i<lista.Length;i++){
			// Grid clones get their local y and z set to 0, keeping x.
			if(lista[i].name=="bilasus(Clone)")
				lista[i].transform.localPosition=new Vector3(lista[i].transform.localPosition.x, 0,0);
			
			if(lista[i].transform.childCount>=1){
				// Undoes the 1.5 times collider enlargement given to coin and trigger bubbles.
				if(lista[i].GetComponent<AnimationManager>().culoarea==12||lista[i].GetComponent<AnimationManager>().culoarea==Static_values.ColorCoin){
					lista[i].GetComponent<SphereCollider>().radius=lista[i].GetComponent<SphereCollider>().radius/1.5f;}
				ObjectPool.instance.PoolObject(lista[i].transform.GetChild(0).gameObject);}
			lista[i].gameObject.SetActive(false);
		}
		stats.scorul=0;
		stats.ChangeStuff();
		bule.transform.parent=null;
		PoolAnimations();
		Application.LoadLevel("3.level");
		// activeSelf checks only the panel's own flag; pause takes priority over Lose.
		if(MeniuPauza.activeSelf)DeActivate(MeniuPauza);
		else if(Lose.activeSelf)DeActivate(Lose);
			ThrowingBubblePermission.permisiune=false;
	}
	
	/// <summary>
	/// Clears the pause flag and runs the parent's action 6 for the panel before hiding it.
	/// </summary>
	void DeActivate(GameObject menu){
		TheIndestructible.meniu_pauza=false;
		parent=menu.transform.parent.gameObject;
		parent.GetComponent<moving_modals>().parentObject=menu;
		parent.GetComponent<moving_modals>().goback=true;
		parent.GetComponent<moving_modals>().activated=true;
		parent.GetComponent<moving_modals>().ACTIONS=6;
		parent.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
		NGUITools.SetActive(menu, false);
		
	}

	void PoolAnimations()
	{
		lista=GameObject.FindGameObjectsWithTag("stabine");
		foreach(GameObject bila in lista)
			ObjectPool.instance.PoolObject(bila.transform.GetChild(0).gameObject);
	}
	
}
