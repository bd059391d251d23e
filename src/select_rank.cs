/*
 * Switches between four rank tabs. Clicking a deselected tab shows child 0 and hides child 1 of
 * the chosen tab, does the reverse on the other three, and starts the hero rotation's
 * Enable_Rotation coroutine.
 */
using UnityEngine;

public class select_rank : MonoBehaviour {
	public GameObject hero_rotation, about, major, lieut, general;
	
	private void OnClick(){
		// Rotation is turned off before the name check, so a click on an unlisted name leaves it
		// off.
		hero_menu_rotation.rotation_permition = false;
		
		switch (gameObject.name){
		case "2.About_deselected": 
			Select_Deselect(about, major, lieut, general);
			
			break;
			
		case "2.Major_deselected":
			Select_Deselect(major, about, lieut, general);
			break;
			
		case "2.Lieut_deselected":
			Select_Deselect(lieut, about, major, general);	
			break;
			
		case "2.General_deselected":
			Select_Deselect(general, about, major, lieut);			
			break;			
		}
	}
	
	/// <summary>
	/// Argument order matters: nr1 is the tab shown as selected.
	/// </summary>
	private void Select_Deselect(GameObject nr1, GameObject nr2, GameObject nr3, GameObject nr4){
		hero_rotation.GetComponent<hero_menu_rotation>().StartCoroutine("Enable_Rotation");
			nr1.transform.GetChild(0).gameObject.SetActive(true);
			nr1.transform.GetChild(1).gameObject.SetActive(false);
		
			nr2.transform.GetChild(0).gameObject.SetActive(false);
			nr2.transform.GetChild(1).gameObject.SetActive(true);
		
			nr3.transform.GetChild(0).gameObject.SetActive(false);
			nr3.transform.GetChild(1).gameObject.SetActive(true);
		
			nr4.transform.GetChild(0).gameObject.SetActive(false);
			nr4.transform.GetChild(1).gameObject.SetActive(true);
			
	}
}
