using UnityEngine;

public class Save_prefs_EndLVL : MonoBehaviour {
	
	bool world_changed;
	int ind, scor, latest_score, bubblesPerLevel;
	string nivelul;
	
	public void Save_Prefs() {
		PlayerPrefs.SetInt ("Coins_no", TheIndestructible.coins);
		PlayerPrefs.SetInt ("Laser_no", TheIndestructible.laser1);
		PlayerPrefs.SetInt ("Rocket_no", TheIndestructible.rocket1);
		PlayerPrefs.SetInt ("Bombs_no", TheIndestructible.bomb1);

		// Best-score key is "lvl " + the previous level index + world + mode, the same shape
		// high_score_level and modal_update read; changing the order breaks both.
		nivelul = "lvl " + (TheIndestructible.index_cu_nivel - 1) + TheIndestructible.world + TheIndestructible.joc;
		// This local hides the field of the same name, so the field keeps its old value.
		int  latest_score = PlayerPrefs.GetInt (nivelul, 0);
		if(stats.scorul > latest_score) {
			PlayerPrefs.SetInt (nivelul, stats.scorul);
		}
		
		TheIndestructible.level_X = TheIndestructible.world.Substring(1) + "-" + TheIndestructible.currentLevel;
		TheIndestructible.last_score = stats.scorul;
		
		// Arcade mode keeps its own unlock progress under the "_arc" keys; any other mode uses the
		// plain keys.
		if(TheIndestructible.joc == Static_values.arcade) {
			TheIndestructible.mode = "Arcade";
            // Unlocking only advances when the level just finished was the last unlocked one, so
            // replaying an older level changes nothing.
            if (LastLevelHasBeenPlayed(TheIndestructible.last_lvl_unlocked_arc)) {
                TheIndestructible.last_lvl_unlocked_arc = Change_LastInfo (TheIndestructible.last_lvl_unlocked_arc, TheIndestructible.last_world_arc);
                PlayerPrefs.SetString ("last_lvl_unlocked_arc", TheIndestructible.last_lvl_unlocked_arc);
                // ind is set by Change_LastInfo: the saved world's number less one, or that world's
                // number after its last level.
                TheIndestructible.last_world_arc = "w" + (ind + 1);
                PlayerPrefs.SetString ("last_world_arc", TheIndestructible.last_world_arc);
            }
		} else {
			TheIndestructible.mode = "Puzzle";
            if (LastLevelHasBeenPlayed(TheIndestructible.last_lvl_unlocked)) {
                TheIndestructible.last_lvl_unlocked = Change_LastInfo (TheIndestructible.last_lvl_unlocked, TheIndestructible.last_world);
                PlayerPrefs.SetString ("last_lvl_unlocked", TheIndestructible.last_lvl_unlocked);
                TheIndestructible.last_world = "w" + (ind + 1);
                PlayerPrefs.SetString ("last_world", TheIndestructible.last_world);		
            }
		}
	}

	void SaveSpecialsNumberInPrefs() {
		PlayerPrefs.SetInt("Coins_no", TheIndestructible.coins);
		PlayerPrefs.SetInt ("Laser_no", TheIndestructible.laser1);
		PlayerPrefs.SetInt ("Rocket_no", TheIndestructible.rocket1);
		PlayerPrefs.SetInt ("Bombs_no", TheIndestructible.bomb1);
	}

	/// <summary>
	/// Stores the best score and also the latest score under "LastScore" + the level name, which is
	/// kept even when lower.
	/// </summary>
	void SaveLastScoreIfHigherInPrefs() {
		nivelul = TheIndestructible.currentLevel;
		latest_score = PlayerPrefs.GetInt(nivelul, 0);
		if(stats.scorul > latest_score) {
			PlayerPrefs.SetInt (nivelul, stats.scorul);
		}

		PlayerPrefs.SetInt ("LastScore"+nivelul, stats.scorul);

		TheIndestructible.level_X = TheIndestructible.world.Substring(1) + "-" + TheIndestructible.currentLevel;
		TheIndestructible.last_score = stats.scorul;
	}

	/// <summary>
	/// Below index 101 the next level becomes the unlocked one and ind the world's number less one;
	/// from 101 on, play wraps to level "1" and ind becomes the highest digit 1 to 3 found in the
	/// world name, or 0 if none.
	/// </summary>
	string Change_LastInfo(string lvl,string w){
		if(TheIndestructible.index_cu_nivel < 101 ){
			lvl = TheIndestructible.index_cu_nivel.ToString();
			ind = int.Parse(w.Substring(1)) - 1;}
		else{
			lvl = "1"; 
			ind = 3;
			while(ind >= 1){
				if(w.Contains (ind.ToString())) break;
				ind--;
			}
		}
		return lvl;
	}

    /// <summary>
    /// Compares text, so the stored value must be the bare number with no padding.
    /// </summary>
    bool LastLevelHasBeenPlayed (string last_unlocked) {
        return (last_unlocked == (TheIndestructible.index_cu_nivel-1).ToString());
    }

}
