/*
 * Every updateInterval seconds, shows the level (index_cu_nivel - 1), score and coins in black on
 * the legacy GUIText. The text is visible only while the main camera sits at exactly the x value
 * tested, and hidden otherwise. Without a GUIText the script disables itself at start.
 */
using UnityEngine;

public class scorul_cfr : MonoBehaviour {

	
	public Camera maincam;
	public static int scorul = 0;
	public float updateInterval = 0.5F;
	private float timeleft;
	
	// Use this for initialization
	void Start () {
		if(!guiText)
		{
			enabled = false;
			return;
		}
		timeleft = updateInterval;  
	}
	
	// Update is called once per frame
	void Update () {
		
		timeleft -= Time.deltaTime;
		if( timeleft <= 0.0 )
		{
			
			if(maincam.transform.position.x == -0.1507175f){
				guiText.enabled = true;
				guiText.text = "  Level: "+ (TheIndestructible.index_cu_nivel - 1) + "   Score:  "+ scorul + "   Coins :   " + TheIndestructible.coins;		
				guiText.material.color = Color.black;
			}
			else
				guiText.enabled = false;
			
			timeleft = updateInterval;
		}
		
	}
}
