/*
 * Lets any code refresh the HUD through the static ChangeStuff, which uses label and BounceCoin
 * references that Start copies into statics, so Start must run first. Level is rewritten on every
 * call. Coins and score change only when their text differs, which triggers a bounce, and the
 * score is padded to five digits (42 becomes "00042").
 */
using UnityEngine;

public class stats : MonoBehaviour {
	
	public BounceCoin bounciness_m;
	public static int scorul = 0;
	
	public UILabel Level,Coins,Score;
	public static UILabel coinz,scorez,levelz;
	public static BounceCoin bounce;
	
	public static bool score_change;
	// Use this for initialization
	void Start () {
	
		bounce = bounciness_m;
		
		coinz = Coins;
		scorez = Score;
		levelz = Level;

		Level.text = TheIndestructible.bubblesPerLevel.ToString();
	}
	
	// fetch coins and scor in update
	public static void ChangeStuff ()
	{
		levelz.text=TheIndestructible.bubblesPerLevel.ToString();
		if(coinz.text!=TheIndestructible.coins.ToString())
		{
			coinz.text=TheIndestructible.coins.ToString();
			bounce.CoinNumberChange();
		}
		if(scorez.text!=scorul.ToString("00000"))
		{
			scorez.text=scorul.ToString("00000");
			if(!scorez.GetComponent<Bounciness>().score_change)
			{
			scorez.GetComponent<Bounciness>().score_change=true;
			bounce.ScoreChange();
			}
		}
	}
   
}
