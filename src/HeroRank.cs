/*
 * Checks star ranks against the PlayerPrefs "starsAquired" count and shows progress text for one
 * rank.
 */
using UnityEngine;

public class HeroRank : MonoBehaviour {


	public string description;
	public UILabel descriptionLabel;
	public HeroRankClassification myRank;

	#region Public methods

	public static bool RankAchieved(int starRank)
	{
		return PlayerPrefs.GetInt("starsAquired",0) >= starRank;
	}

	public void EnableDescription()
	{
		// For example, 7 stars against a rank value of 10 gives "<description> 7 of 10
		// required(locked)".
		descriptionLabel.text = description + " " + PlayerPrefs.GetInt("starsAquired",0) + " of " + (int)myRank + " required(" 
			+ ((RankAchieved((int)myRank))?"unlocked":"locked") + ")";
	}

	#endregion

}
