/*
 * On click, activates every panelsON object, then deactivates every panelsOFF object, so an object
 * in both ends inactive.
 */
using UnityEngine;

public class TurnON_OFF : MonoBehaviour {

	public GameObject [] panelsON;
	public GameObject [] panelsOFF;

	private void OnClick(){

		TurnON();	
		TurnOFF();
	}

	public void TurnON(){
		foreach(GameObject panel in panelsON){
		NGUITools.SetActive(panel,true);}
	}

	public void TurnOFF(){
		foreach(GameObject panel in panelsOFF){
		NGUITools.SetActive(panel,false);}
	}

}
