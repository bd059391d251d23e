/*
 * Aims and fires the laser special. While laser_activated is set, Laser_Science polls the first
 * touch each frame and rotates the chosen child toward the touch through
 * Cannon_Actions.CalculateAngle. On release, OnClick_Laser_Actions sets the shared direction. If
 * the release point is more than 1 unit above this object, it launches one or two bullets through
 * Lansare; otherwise it resumes polling. Each bullet moves until it passes the upper wall.
 * HitTargetActions then hides and resets it, and WallHit clears wall_hit and tells the special
 * button to deactivate.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Laser_Special : MonoBehaviour
{
	public int child_nr;
	/// <summary>
	/// Shared by both bullets. Once one reaches the wall, the other's loop also stops on its next
	/// frame.
	/// </summary>
	private bool wall_hit;
	public bool laser_activated;
	public GameObject initPosBullet, initPosBullet1Plus, initPosBullet2Plus, cannon, 
					  upper_wall, special_button, spawnLocation;
	private Specials_methods special_methods; 
	
	private Touch touch;
	private Vector3 MousePosition, direction, Angle, coord, centrul_bilei;

    public IEnumerator Laser_Science() // corutina
	{
		yield return new WaitForSeconds(0.2f);
		while (true)
		{
			if (laser_activated)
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

	private void TouchHandler() // Aici sunt verificate mesajele primite de device-ul de imput, ex: mouse, telefon etc
	{
		if (Input.touches.Length > 0 && !TheIndestructible.meniu_pauza)
		{
			touch = Input.touches[0];
			if(ThrowingBubblePermission.permisiune)
			{
				if (touch.phase == TouchPhase.Began || 
					touch.phase == TouchPhase.Moved  || 
					touch.phase == TouchPhase.Stationary  || 
					touch.phase == TouchPhase.Ended )
				{
					MousePosition = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 0.0f));
						
					// This point sits directly in line with the laser at the touch height.
					// CalculateAngle takes it together with the touch point.
					coord = new Vector3(gameObject.transform.GetChild(child_nr).transform.position.x, MousePosition.y, 
										gameObject.transform.GetChild(child_nr).transform.position.z);
					Angle = cannon.GetComponent<Cannon_Actions>().CalculateAngle(MousePosition, coord);
					// Only the z rotation is set.
					gameObject.transform.GetChild(child_nr).transform.eulerAngles = new Vector3(0,0,Angle.z);
				}
				if (touch.phase == TouchPhase.Ended)
				{
					OnClick_Laser_Actions(touch.position, gameObject.transform.GetChild(child_nr).gameObject);
				}
			}
		}
	}

	private void MouseHandler()
	{
		if (!TheIndestructible.meniu_pauza && ThrowingBubblePermission.permisiune)
		{
			if (Input.GetMouseButton(0))
			{
				MousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, 0.0f));
				
				coord = new Vector3(gameObject.transform.GetChild(child_nr).transform.position.x, 
									MousePosition.y, 
									gameObject.transform.GetChild(child_nr).transform.position.z);
				Angle = cannon.GetComponent<Cannon_Actions>().CalculateAngle(MousePosition, coord);
				gameObject.transform.GetChild(child_nr).transform.eulerAngles = new Vector3(0, 0, Angle.z);
			}

			if (Input.GetMouseButtonUp(0))
			{
				OnClick_Laser_Actions(Input.mousePosition, gameObject.transform.GetChild(child_nr).gameObject);
			}
		}
	}

	private void OnClick_Laser_Actions(Vector3 screen_position, GameObject laser)
	{
		laser_activated = false;
		// Stopped by name, matching the by-name restart below.
		StopCoroutine("Laser_Science"); 
		gameObject.transform.GetChild(child_nr).transform.eulerAngles = new Vector3(0,0,Angle.z);
		// When the angle is at the +/-55 limit, the release keeps its height and its x moves onto
		// the 55 degree line through the laser, which keeps the aim on the edge of the clamp.
		if(Angle.z != 55 && Angle.z != -55) 
		{
			MousePosition = Camera.main.ScreenToWorldPoint(new Vector3(screen_position.x, screen_position.y, 0.0f));
		}
		else
		{
			MousePosition = Camera.main.ScreenToWorldPoint(new Vector3(screen_position.x, screen_position.y, 0.0f));
			// Example: laser at (0,0), Angle.z 55, release at y=3. Then x = 0 - 3*tan(55°), about
			// -4.28.
			MousePosition.x = laser.transform.position.x - (MousePosition.y - laser.transform.position.y) * Mathf.Tan(Angle.z * Mathf.Deg2Rad);
		}
		
		// A release less than 1 unit above this object fires nothing. The special stays armed and
		// polling restarts.
		if(MousePosition.y - gameObject.transform.position.y > 1f)
		{
		    direction = new Vector3(MousePosition.x - laser.transform.position.x, 
									MousePosition.y - laser.transform.position.y, 
									0.0f);
			
			// child_nr 0 fires child 0 only. Any other value fires children 0 and 1, each with its
			// own reset point.
			if (child_nr == 0)
			{
				laser.transform.GetChild(0).gameObject.SetActive(true);
		        StartCoroutine(Lansare(laser.transform.GetChild(0).gameObject, initPosBullet));
			}
			else
			{
				laser.transform.GetChild(0).gameObject.SetActive(true);
		        StartCoroutine(Lansare(laser.transform.GetChild(0).gameObject, initPosBullet1Plus));
				laser.transform.GetChild(1).gameObject.SetActive(true);
		        StartCoroutine(Lansare(laser.transform.GetChild(1).gameObject, initPosBullet2Plus));
			}
		}
		else
		{
			laser_activated = true;
			StartCoroutine("Laser_Science");
		}
	}
	
	public IEnumerator Lansare(GameObject bullet, GameObject init_pos) // corutina
	{
		bullet.transform.eulerAngles = init_pos.transform.eulerAngles;
		// The inner child adds the parent's rotation to the start point's rotation.
		bullet.transform.GetChild(0).eulerAngles = bullet.transform.parent.eulerAngles + init_pos.transform.eulerAngles;
		
		while (true)
		{
			if (bullet.transform.position.y < upper_wall.transform.position.y + 0.5f && !wall_hit)
			{
				// Both bullets move at 10 units per second along the single direction set on
				// release. Translate works on the bullet's local axes by default.
				bullet.transform.Translate(direction.normalized * 10 * Time.deltaTime);
			}
			else
			{
				wall_hit = true;
				HitTargetActions(bullet, init_pos); // lovim bila/wallul
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	private void HitTargetActions(GameObject bullet, GameObject init_pos)
	{
		bullet.SetActive(false);
		bullet.transform.parent.gameObject.SetActive(false);
		// Clears the rotation the aiming put on the parent.
		bullet.transform.parent.eulerAngles = Vector3.zero; 
		bullet.transform.position = init_pos.transform.position;
		bullet.transform.eulerAngles = init_pos.transform.eulerAngles;
		bullet.transform.GetChild(0).transform.eulerAngles = init_pos.transform.eulerAngles;
		StartCoroutine(WallHit());
	}

	private IEnumerator WallHit() // corutina
	{
		// While wall_hit stays set, the other bullet's loop, which checks it each frame, sees it
		// and stops.
		yield return new WaitForSeconds(0.1f);
		wall_hit = false;
		special_button.GetComponent<specials>().Deactivating_Specials();
	}
}
