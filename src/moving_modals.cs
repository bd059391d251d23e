/*
 * Slides a modal along x when move_with_x is nonzero, otherwise along y, once per frame while
 * activated is set. It moves up to init_value when goback is set, or down to final_value when it
 * is not, then snaps exactly to the target. On arrival ContinueWith runs the follow-up chosen by
 * ACTIONS and clears activated, which ends Move_Modal's loop. GreaterAlpha or TinierAlpha fades
 * the background alongside the slide. Callers must set activated, the direction, the fade flags
 * and, for actions 4 to 7, parentObject before starting Move_Modal.
 */
using UnityEngine;
using System.Collections;

public class moving_modals : MonoBehaviour {
	
	GameObject thisObject;
	
	public GameObject background;
	public GameObject parentObject; 
	
	public int ACTIONS;
	
	public bool activated, goback, greaterAlpha, tinierAlpha, notReady;
	
	public float init_value, final_value, move_with_x, move_with_y, gameobject_position;
	
	/// <summary>
	/// Codes 4 to 7 call components on parentObject, so it must carry add_more_specials or modale.
	/// Resetting activated afterwards makes Move_Modal's next pass break out.
	/// </summary>
	void ContinueWith(int action) {
		
		switch (action){
		case 0 : 
			break;
		case 1 : 
			Action1();
			break;
		case 2 :
			gameObject.GetComponent<loading>().enabled = true;
			break;	
			
		// If a fade-out is still running, hiding is deferred: notReady makes TinierAlpha call
		// ContinueWith again once the background reaches zero.
		case 3 :
			if(tinierAlpha == false)
				Action3(this.gameObject);
			else notReady = true;
			break;
			
		case 4 :
			parentObject.GetComponent<add_more_specials>().Action4();
			break;
			
		case 5 :
			parentObject.GetComponent<add_more_specials>().Action5();
			break;
			
		case 6 :
			parentObject.GetComponent<modale>().Action6 ();
			break;
			
		case 7 :
			parentObject.GetComponent<modale>().Action7();
			break;
		}
		
		activated = false;
	}
	
	public IEnumerator Move_Modal () {
		// Actions 6 and 7 slide the parent object instead of this one.
		if(ACTIONS == 6 || ACTIONS == 7)
			thisObject = parentObject;
		else
			thisObject = gameObject;
		if(tinierAlpha == true)
			StartCoroutine("TinierAlpha");
		if(greaterAlpha == true)
			StartCoroutine("GreaterAlpha"); 
		while(true) {
			
			if(activated == true){
			
				if(move_with_x != 0)
					gameobject_position = thisObject.transform.localPosition.x;
				else gameobject_position = 	thisObject.transform.localPosition.y;
				// The checks assume the coordinate rises toward init_value and falls toward
				// final_value, so the move_with values must be positive for the object to arrive.
				if (goback == true) {
					if (gameobject_position < init_value)
						thisObject.transform.Translate(move_with_x * Time.deltaTime, move_with_y * Time.deltaTime, 0);
					else {
						
						if(move_with_x != 0) 
							thisObject.transform.localPosition = new Vector3(init_value,
						      thisObject.transform.localPosition.y, thisObject.transform.localPosition.z);
						else
							thisObject.transform.localPosition = new Vector3(thisObject.transform.localPosition.x,
						      init_value, thisObject.transform.localPosition.z);
						
						ContinueWith (ACTIONS);
					}
				} else { 
					if (gameobject_position > final_value)
						thisObject.transform.Translate(-move_with_x * Time.deltaTime, -move_with_y * Time.deltaTime, 0);
					else {
						
						if(move_with_x != 0)
							thisObject.transform.localPosition = new Vector3(final_value, 
							   thisObject.transform.localPosition.y, thisObject.transform.localPosition.z);
						else 
							thisObject.transform.localPosition = new Vector3(thisObject.transform.localPosition.x, 
							  final_value, thisObject.transform.localPosition.z);
						
						ContinueWith (ACTIONS);
					}
				}
			}else{
				
				break;
			}
			
			yield return new WaitForEndOfFrame();
			}	
	}
	
	IEnumerator GreaterAlpha() {
		
		while(true) {
			
			// Alpha rises 0.05 per frame, about 16 frames from 0 to 0.8. The collider is enabled
			// only on a normal finish; a fade-out that starts meanwhile ends this one without
			// touching the collider.
			if(background.GetComponent<UISprite>().alpha < 0.8f && tinierAlpha == false)
				background.GetComponent<UISprite>().alpha += 0.05f;
			else{
				if(tinierAlpha == true) {greaterAlpha = false; break;}
				background.GetComponent<BoxCollider>().enabled = true;
				greaterAlpha = false;
				background.GetComponent<UISprite>().alpha = 0.8f;
				break;
			}
			yield return new WaitForEndOfFrame();}
	}

	IEnumerator TinierAlpha() {
		
		while(true) {
			
			// Falling 0.05 per frame takes about 16 frames from 0.8. The float can dip slightly
			// below zero before the loop ends, so alpha is then set to exactly 0.
			if(background.GetComponent<UISprite>().alpha > 0)
				background.GetComponent<UISprite>().alpha -= 0.05f;
			else{
				background.GetComponent<BoxCollider>().enabled = false;
				tinierAlpha = false;
				if(notReady == true) {
					ContinueWith(ACTIONS);
					notReady = false;}
				background.GetComponent<UISprite>().alpha = 0.0f;
				break;
			}
			yield return new WaitForEndOfFrame();}
	}

	public void Action1() {
		goback = false;
	}
	
	public void Action3(GameObject obiect) {
		obiect.SetActive(false);
	}

	
	/// <summary>
	/// Clearing ACTIONS means a re-enabled modal does nothing on arrival until it is configured
	/// again.
	/// </summary>
	void OnDisable(){
		ACTIONS = 0;
	}
}
