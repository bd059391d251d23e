/*
 * On click, resets the score and opens LoadingBar as a modal with action 2, over a background one
 * depth below lowest_depth. It then renames every object tagged "world" to "w1" and returns it to
 * ObjectPool.
 */
using UnityEngine;

public class play_level : MonoBehaviour {
	private int i;
	private GameObject[] world;
	public int lowest_depth;
	public GameObject LoadingBar, background;
	
	void OnClick(){
		
		stats.scorul = 0;
		modal_update.activated = false;
		
		LoadingBar.SetActive(true);
		
		LoadingBar.GetComponent<moving_modals>().activated = true;
		LoadingBar.GetComponent<moving_modals>().goback = false;
		
		LoadingBar.GetComponent<moving_modals>().background = background;
		LoadingBar.GetComponent<moving_modals>().background.GetComponent<UISprite>().depth = (lowest_depth - 1);
		LoadingBar.GetComponent<moving_modals>().greaterAlpha = true;
		LoadingBar.GetComponent<moving_modals>().ACTIONS = 2;
		LoadingBar.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
		
		// FindGameObjectsWithTag skips inactive objects, so only active worlds are collected here.
		world = GameObject.FindGameObjectsWithTag("world");
		for (i=0; i<world.Length; i++){
			world[i].name = "w1";
			
			ObjectPool.instance.PoolObject(world[i]);
		}	
		
	}
		
}
