/*
 * Offers one hero for coins. The buy button is hidden once the hero's PlayerPrefs lock flag is 0,
 * and a successful purchase clears that flag.
 */
using UnityEngine;

public class HeroItem : MonoBehaviour {

	public int cost;
	public string heroKey;
	public GameObject button;
	public UILabel costLabel;
	// Use this for initialization
	void Start () {
		// A missing key reads as 1, so heroes start locked.
		if(PlayerPrefs.GetInt("hero_locked_" + heroKey, 1) == 0)
		{
			button.SetActive(false);
		}
		else
		{
			button.SetActive(true);
		}
		costLabel.text = cost + string.Empty;
	}

	public void Aquire() {
		if(TheIndestructible.coins >= cost)
		{

			TheIndestructible.coins -= cost;
			PlayerPrefs.SetInt("hero_locked_" + heroKey, 0);
			// Re-running Start hides the button at once after purchase.
			Start();
		}
	}
	

}
