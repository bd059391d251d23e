/*
 * Each frame, once a world is set, shows the best score saved under "lvl" plus the parent object's
 * name, world and game mode.
 */
using UnityEngine;

public class high_score_level : MonoBehaviour {

	string nivelul;
	
	void Update () {
		if(TheIndestructible.world != string.Empty){
			nivelul =  "lvl " + this.gameObject.transform.parent.name + TheIndestructible.world + TheIndestructible.joc;
			
			this.gameObject.GetComponent<UILabel>().text = "Score:"+ PlayerPrefs.GetInt(nivelul, 0);
		}
	}
}
