/*
 * Shows one hero ability button as locked or unlocked by star rank, and when unlocked prints a
 * PlayerPrefs integer keyed by that hero's spell name for this slot. Update calls OnEnable every
 * frame, so the display follows rank and hero changes without needing an event.
 */
using UnityEngine;

public class AbilityItem : MonoBehaviour {

	/// <summary>
	/// Rows are heroes and columns are ability slots, both zero-based, so hero 3 with slot 2 reads
	/// "laser2".
	/// </summary>
	public static string[,] heroSpells = new string[,]
	{
		{"rainbow1","rainbow2"},
		{"bomb1","bomb2"},
		{"laser1","laser2"},
		{"rocket1","rocket2"},
		{"gas1","gas2"},
		{"trumpet1","trumpet2"}
	};
	
	public HeroRankClassification requiredRank;
	public HeroRankClassification requiredRankForRefill;
	public UILabel label;
	public UISprite lockedSprite;
	public UISprite unlockedSprite;
	public int slot;
	public hero_menu_rotation hRot;


	#region Public properties

	public bool isUnlocked
	{
		get
		{
			return HeroRank.RankAchieved((int)requiredRank);
		}
	}

	public bool refillIsUnlocked
	{
		get
		{
			return HeroRank.RankAchieved((int)requiredRankForRefill);
		}
	}

	#endregion

	void Update()
	{
		OnEnable ();

	}

	void OnEnable () {
		// unlow botton if hero is unlocked
		if(HeroRank.RankAchieved((int)requiredRank))
		{
			label.gameObject.SetActive(true);
			lockedSprite.gameObject.SetActive(false);
			unlockedSprite.gameObject.SetActive(true);

			if(hRot != null)
					{
					    // Mathf.Max keeps the row at least 0: an hRot.i of 0 or 1 both read row 0.
					    // If the key is absent, PlayerPrefs returns 20.
					    label.text = PlayerPrefs.GetInt(heroSpells[Mathf.Max(hRot.i, 1) - 1,slot-1],20) + string.Empty;
					}
					else
					label.text = PlayerPrefs.GetInt(heroSpells[TheIndestructible.selected_hero-1,slot-1],20) + string.Empty;
		}
		else
		{
			label.gameObject.SetActive(false);
			lockedSprite.gameObject.SetActive(true);
			unlockedSprite.gameObject.SetActive(false);
		}
	
	}
}
