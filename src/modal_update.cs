/*
 * Another script sets the static activated flag. The next Update clears it and runs JustActivated
 * once. That fills in the level and best-score labels, sets the stars, and starts the
 * moving_modals slide with a background fade-in.
 */
using UnityEngine;

public class modal_update : MonoBehaviour {

	public int lowest_depth;
	public GameObject modal, background;
	public UISprite star1, star2, star3;
	public UILabel Level, High_Score;
	public static bool activated;
	string nivelul;

	void Update () {
	
		if(activated == true){
			activated = false;
			JustActivated();
		}
	}
	void JustActivated() {
		Level.text = "LVL " + TheIndestructible.world.Substring(1)+ "-"+ TheIndestructible.currentLevel;
		nivelul =  "lvl "+ TheIndestructible.currentLevel + TheIndestructible.world + TheIndestructible.joc;
		High_Score.text = PlayerPrefs.GetInt(nivelul, 0).ToString();
		
		YouWonStars(PlayerPrefs.GetInt(nivelul, 0));
		
		modal.GetComponent<moving_modals> ().parentObject = gameObject;
		modal.GetComponent<moving_modals> ().activated = true;
		// The background goes one depth below lowest_depth so it draws behind the modal's widgets.
		background.GetComponent<UISprite> ().depth = lowest_depth - 1;
		modal.GetComponent<moving_modals> ().background = background;
		modal.GetComponent<moving_modals> ().greaterAlpha = true;
		modal.GetComponent<moving_modals> ().StartCoroutine ("Move_Modal");
	}
	
	/// <summary>
	/// Thresholds scale with bubblesPerLevel. For example, at 10 bubbles a score above 1000 fills
	/// star1, above 2000 star2 and above 3000 star3. Stars are only ever filled here, except that a
	/// zero score empties all three.
	/// </summary>
	void YouWonStars(int scor)	{
		if(scor > TheIndestructible.bubblesPerLevel * 100)
			star1.spriteName = "bigStar_full";
		
		if(scor > TheIndestructible.bubblesPerLevel * 200)
			star2.spriteName = "bigStar_full";
		
		if(scor > TheIndestructible.bubblesPerLevel * 300)
			star3.spriteName = "bigStar_full";
		
		if(scor== 0){
			star1.spriteName = "bigStar_empty";
			star2.spriteName = "bigStar_empty";
			star3.spriteName = "bigStar_empty";
		}
	}

}
