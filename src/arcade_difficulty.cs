/*
 * In arcade mode a click reads this object's first child name ("1" to "3"), stores it as the
 * difficulty and shows the matching marker among s1, s2 and s3.
 */
using UnityEngine;

public class arcade_difficulty : MonoBehaviour {
	
	public GameObject s1,s2,s3;
	
	private void OnClick(){
		// Only arcade mode reacts; in any other mode a click does nothing.
		switch (TheIndestructible.joc){
		case Static_values.arcade:
			switch (gameObject.transform.GetChild(0).name){
			case "1":
				TheIndestructible.difficulty = 1;
				Sprites_Change(s1,s2,s3);
				break;
			case "2":
				TheIndestructible.difficulty = 2;
				Sprites_Change(s2,s1,s3);
				break;
			case "3":
				TheIndestructible.difficulty = 3;
				Sprites_Change(s3,s2,s1);
				break;
			}
			break;
			
		}//switch_joc
	}//OnClick
	

	
	/// <summary>
	/// Shows z1 and hides the other two, so only the first marker passed stays visible.
	/// </summary>
	private void Sprites_Change(GameObject z1,GameObject z2,GameObject z3){
		z1.SetActive(true);
		z2.SetActive(false);
		z3.SetActive(false);
	}
}
