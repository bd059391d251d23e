/*
 * Shows one randomly chosen gameplay hint each time the object is enabled.
 */
using UnityEngine;

public class Hints : MonoBehaviour {
	public UILabel text;

	/// <summary>
	/// The last three hints embed the integer values of HeroRankClassification members. This keeps
	/// the star counts shown in the text equal to the thresholds that HeroRank.RankAchieved
	/// compares against.
	/// </summary>
	string[] hints = new string[]
	{
		"You can tap on the cannon to swap the bubbles",
		"You can earn more coins by clicking on the coin icon in the main menu",
		"Bubbles destroyed with special abilities will not count to the final score",
		"You can choose another hero in the main menu",
		"You can Invite your friends to play this game",
		"After each completed level, you'll receive stars. Stars dictate what special abilities you can use",
		"If the bubbles reach the barrier at the bottom of the screen, you'll fail the level",
		"You need at least 2 bubbles together to trigger a detonation",
		"If the bubbles in the level have the same colour, your bubbles will have the same colour",
		"You'll need " + (int)HeroRankClassification.Lieut +" stars to unlock the first ability for every hero",
		"You'll need " + (int)HeroRankClassification.Major +" stars to unlock the second ability for every hero",
		"If you gather " + (int)HeroRankClassification.General +" stars, you'll be able to purchase more charges for your hero abilities"


	};
	// Use this for initialization
	void OnEnable () {
		// The integer Random.Range excludes its maximum, so the index runs from 0 to hints.Length
		// - 1.
		text.text = hints[Random.Range(0,hints.Length)];
	}
	

}
