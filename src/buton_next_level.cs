/*
 * Moves on from the Win panel. Pressing saves progress and loads the next level, or the first
 * level of the next world, or goes to the menu after the last world; releasing clears the pause
 * flag.
 */
using UnityEngine;

public class buton_next_level : MonoBehaviour {
	string nivelul, lumea;
	int nivelplus, lumeplus;
	
	public GameObject Win;

	GameObject bule;
	GameObject[] bile_animate;
	public GameObject menu_button;
	
	void Start ()
	{
		bule = GameObject.Find("7.bule");
	}
	
	void OnPress(bool isDown)
	{
		if (isDown)
		{
			gameObject.GetComponent<Save_prefs_EndLVL>().Save_Prefs();
			TheIndestructible.combo_counter=0;
			GameObject.FindGameObjectWithTag("hero").transform.parent=null;
			Selected();
		}else{
			DeSelected();}	
	}
	
	/// <summary>
	/// Finds the highest of the digits 3, 2 and 1 in the world name and returns one more: "w2"
	/// gives 3, "w3" gives 4, and no digit gives 0.
	/// </summary>
	int AflareLume(string lumea){
		for(int j=3; j>=1; j--)
		if(lumea.Contains(j.ToString())){
			return j+1;
		}
			return 0;
	}

	public void Selected()
	{		
		ThrowingBubblePermission.permisiune=false;
		bule.transform.parent=null;
		stats.scorul=0;
		stats.ChangeStuff();
		lumea = TheIndestructible.world;
		PoolAnimations();
		// index_cu_nivel is one past the level just played, so 101 means level 100 was finished.
		if(TheIndestructible.index_cu_nivel<=100 && TheIndestructible.index_cu_nivel!=0)
		{
			TheIndestructible.currentLevel=TheIndestructible.index_cu_nivel.ToString();
			Application.LoadLevel("3.level");
		}
		else if (TheIndestructible.index_cu_nivel==101){
			lumeplus=AflareLume(lumea);
			if(lumeplus<=3){
			TheIndestructible.world="w"+lumeplus.ToString();
			TheIndestructible.index_cu_nivel=1;
			TheIndestructible.currentLevel=TheIndestructible.index_cu_nivel.ToString();
			Application.LoadLevel("3.level");}
			else {menu_button.GetComponent<buton_meniu>().MenuButtonClicked();
		}
		} NGUITools.SetActive(Win, false);
		TheIndestructible.meniu_pauza=false;
		ThrowingBubblePermission.permisiune=false;
	}

	public void DeSelected()
	{	
		TheIndestructible.meniu_pauza=false; 
		ThrowingBubblePermission.permisiune=false;
	}	
	
	/// <summary>
	/// Returns the first child of every "stabine" object to the pool.
	/// </summary>
	void PoolAnimations()
	{
		bile_animate=GameObject.FindGameObjectsWithTag("stabine");
		foreach(GameObject bila in bile_animate)
			if(bila.transform.GetChild(0))ObjectPool.instance.PoolObject(bila.transform.GetChild(0).gameObject);
	}
}
