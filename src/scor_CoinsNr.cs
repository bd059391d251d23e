/*
 * Every updateInterval seconds, while Game is active, copies the coin count and the static scorul
 * into their labels, so the text is not rebuilt every frame.
 */
using UnityEngine;

public class scor_CoinsNr : MonoBehaviour 
{
	
	public UILabel Coins_no, Scor_no;
	public GameObject Game;
	public static int scorul = 0;
	public float updateInterval = 0.5F;
	private float timeleft;
	
	void Start () {
		timeleft = updateInterval;  
	}
	
	void Update () {
		timeleft -= Time.deltaTime;
		if(timeleft <= 0.0) {	
			if(Game.activeSelf) {
				Coins_no.text = TheIndestructible.coins.ToString();
				Scor_no.text = scorul.ToString();	
			}	
			timeleft = updateInterval;
		}
	}
}
