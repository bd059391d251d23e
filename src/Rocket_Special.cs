/*
 * Aims and fires the rocket special. While rocket_activated is set, Rocket_Science reads the first
 * touch each frame, shows the target sprite and moves it to the touch. A release at or above
 * lower_wall calls OnClick_Rocket_Actions, which stores the flight direction, rotates the two
 * sprites, starts Lansare by name and stops polling. Lansare waits 0.2 s, then moves the rocket
 * until its y reaches the target. HitTargetActions then explodes it at the target through
 * Bomb_Special, resets the rocket and the target, and notifies the special button.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Rocket_Special : MonoBehaviour
{
	public float radius;
	public int child_nr;
	public bool rocket_activated;
	public GameObject target_sprite, initialPositionRocket, initialPositionRocketPlus, cannon, 
					  target_initPosition, lower_wall, explosion, special_button;
	private Touch touch;
	/// <summary>
	/// directia_rachetei is set once on release and read every frame by Lansare.
	/// </summary>
	private Vector3 MousePosition, directia_rachetei, Angle, coord,centrul_bilei;

	public IEnumerator Rocket_Science() // corutina
	{
		yield return new WaitForSeconds(0.2f);
		while (true)
		{
			if (rocket_activated)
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
			if (ThrowingBubblePermission.permisiune)
			{
				// Any touch shows the target marker.
				target_sprite.transform.GetChild(0).renderer.enabled = true;
				if (touch.phase == TouchPhase.Began || 
					touch.phase == TouchPhase.Moved  || 
					touch.phase == TouchPhase.Stationary  || 
					touch.phase == TouchPhase.Ended )
				{
					MousePosition = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 0.0f));
					// x and y follow the touch while z stays fixed.
					target_sprite.transform.position = new Vector3(MousePosition.x, MousePosition.y, -3.371408f);
				}
				if (touch.phase == TouchPhase.Ended)
				{
					MousePosition = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 0.0f));
					if(MousePosition.y >= lower_wall.transform.position.y) // nu lansa rachieta decat in zona indicata
					{
						OnClick_Rocket_Actions();
					}
				}
			}
		}
	}
	
	private void MouseHandler()
	{
		if (!TheIndestructible.meniu_pauza)
		{
			target_sprite.transform.GetChild(0).renderer.enabled = true;
			if (Input.GetMouseButtonUp(0))
			{
				MousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, 0.0f));
				// Same lower_wall limit as the touch path.
				if(MousePosition.y >= lower_wall.transform.position.y)
				{
					OnClick_Rocket_Actions();
				}
			}
			
			if (Input.GetMouseButton(0))
			{
				MousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
				target_sprite.transform.position = new Vector3(MousePosition.x, MousePosition.y, -3.371408f);
			}
		}
	}

	private void OnClick_Rocket_Actions()
	{
		target_sprite.transform.position = new Vector3(MousePosition.x, MousePosition.y, -3.371408f);
		// The flight vector lies in the xy plane. For example, rocket (0,-4) and target (3,0) give
		// (3,4), which normalizes to (0.6,0.8).
		directia_rachetei = new Vector3(target_sprite.transform.position.x - gameObject.transform.GetChild(child_nr).gameObject.transform.position.x, 
								 target_sprite.transform.position.y - gameObject.transform.GetChild(child_nr).gameObject.transform.position.y, 0.0f);
		
		coord = new Vector3(gameObject.transform.GetChild(child_nr).gameObject.transform.position.x, MousePosition.y, 
							gameObject.transform.GetChild(child_nr).gameObject.transform.position.z);
		
		// Angle only rotates the two sprites; it does not steer the flight.
		Angle = cannon.GetComponent<Cannon_Actions>().CalculateAngle(MousePosition, coord);
		StartCoroutine("Lansare",gameObject.transform.GetChild(child_nr).gameObject);
		gameObject.transform.GetChild(child_nr).gameObject.transform.GetChild(0).transform.eulerAngles = new Vector3(0,0,Angle.z);
		gameObject.transform.GetChild(child_nr).GetChild(1).gameObject.SetActive(true);
		gameObject.transform.GetChild(child_nr).gameObject.transform.GetChild(1).transform.eulerAngles = new Vector3(0,0,Angle.z);
		rocket_activated = false;
		// Clearing rocket_activated would also end the polling loop on its own.
		StopCoroutine("Rocket_Science");
	}
	
	public IEnumerator Lansare(GameObject rocket) // corutina
	{	
		yield return new WaitForSeconds(0.2f);
		while (true)
		{
			// Arrival is judged by y alone. At (0.6,0.8) and speed 10, the rocket climbs 8 units
			// per second.
			if (rocket.transform.position.y < target_sprite.transform.position.y)
			{
				rocket.transform.Translate(directia_rachetei.normalized * 10 * Time.deltaTime);
			}
			else
			{
				HitTargetActions(rocket);
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	private void HitTargetActions(GameObject racheta)
	{
		// The centre is read before the sprite moves back to its start.
		centrul_bilei = target_sprite.transform.renderer.bounds.center;
		target_sprite.transform.GetChild(0).renderer.enabled = false;
		target_sprite.transform.position = target_initPosition.transform.position;
		// explosion is set before Start and BombActions run.
		racheta.GetComponent<Bomb_Special>().explosion = explosion;
		racheta.GetComponent<Bomb_Special>().Start();
		racheta.GetComponent<Bomb_Special>().BombActions(centrul_bilei, radius);
		racheta.SetActive(false);
		racheta.transform.GetChild(1).gameObject.SetActive(false);									   
		// Radius 0.5 returns to initialPositionRocket; any other radius returns to the Plus
		// position.
		if (radius == 0.5f)
			racheta.transform.position = initialPositionRocket.transform.position;
		else																	 
			racheta.transform.position = initialPositionRocketPlus.transform.position;
		// Clears the aim rotation for the next launch.
		racheta.transform.GetChild(0).transform.eulerAngles = Vector3.zero;
		special_button.GetComponent<specials>().Deactivating_Specials();
	}
}
