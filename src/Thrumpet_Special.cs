/*
 * Runs the trumpet special, which plays an animation while lifting the AllBubbles group. While
 * trumpet_activated is set, Trumpet_Science polls the first touch. A release calls
 * OnClick_Trumpet_Actions, which plays the child animation and sets a target height raised by
 * GoUpValue, or twice that when radius is not 0.5. It then sets meniu_pauza and starts Movement.
 * Once the target is reached, Deactivate clears the pause, hides the children and notifies the
 * special button.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Thrumpet_Special : MonoBehaviour 
{
	public int child_nr;
	public float radius, GoUpValue;
	public bool trumpet_activated;
	private float distance, distant, time;
	private Touch touch;
	private GameObject child;
	public GameObject special_button, AllBubbles;

	public IEnumerator Trumpet_Science() // corutina
	{	
		yield return new WaitForSeconds(0.2f);
		while (true)
		{
			if (trumpet_activated)
			{
				TouchHandler();
			}
			else
			{
				yield break;
			}
			yield return null;
		}
	}
	private void TouchHandler()
	{
		if (Input.touches.Length > 0 && !TheIndestructible.meniu_pauza)
		{
			touch = Input.touches[0];
			if (ThrowingBubblePermission.permisiune && touch.phase == TouchPhase.Ended)
			{
				OnClick_Trumpet_Actions(gameObject.transform.GetChild(child_nr).gameObject);
			}
		}
	}
	
	private void MouseHandler()
	{
		if (!TheIndestructible.meniu_pauza && Input.GetMouseButtonUp(0))
		{
			OnClick_Trumpet_Actions(gameObject.transform.GetChild(child_nr).gameObject);
		}
	}
	private void OnClick_Trumpet_Actions(GameObject selected_child)
	{
		trumpet_activated = false;
		child = selected_child.transform.GetChild(1).gameObject;
		child.SetActive(true);
		child.GetComponent<Uni2DSprite>().spriteAnimation.Play();
		if (radius == 0.5f)
			distance = AllBubbles.transform.position.y + GoUpValue;
		else
			distance = AllBubbles.transform.position.y + GoUpValue*2;
		
		// While this is set, the input checks guarded by meniu_pauza do nothing. Deactivate clears
		// it.
		TheIndestructible.meniu_pauza = true;
		// The lift lasts about as long as the animation. For example, 10 frames at 20 fps gives
		// 0.5 s.
		time = (child.GetComponent<Uni2DSprite>().spriteAnimation.FrameCount) / (child.GetComponent<Uni2DSprite>().spriteAnimation.FrameRate);
		StartCoroutine(Movement(distance,time));
	}
	
	private IEnumerator Movement(float distanta, float timp)
	{
		// Measured once, when the movement starts.
		distant = distanta - AllBubbles.transform.position.y;
		while (true)
		{
			if (AllBubbles.transform.position.y < distanta)
			{
				// The speed is distant/timp. A lift of 1 over 0.5 s moves at 2 units per second.
				AllBubbles.transform.Translate(Vector3.up * (distant/timp) * Time.deltaTime);
			}
			else
			{
				Deactivate();
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		
	}
	private void Deactivate()
	{
		TheIndestructible.meniu_pauza = false;
		gameObject.transform.GetChild(child_nr).gameObject.SetActive(false);
		// The animation is stopped before its object is hidden.
		gameObject.transform.GetChild(child_nr).GetChild(1).GetComponent<Uni2DSprite>().spriteAnimation.Stop(true);
		gameObject.transform.GetChild(child_nr).GetChild(1).gameObject.SetActive(false);
		special_button.GetComponent<specials>().Deactivating_Specials();
	}
}
