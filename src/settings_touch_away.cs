/*
 * Closes the tiny menu when a new touch lands outside it. The touch's screen point is cast along
 * direction for up to 10 units. A hit on anything but this object or a direct child hides the
 * menu, restores the button's old sprite and re-enables hero rotation.
 */
using UnityEngine;

public class settings_touch_away : MonoBehaviour {
	private int count;
	private Touch touch;
	private Ray ray;
	private RaycastHit hit;
	
	void Update(){
		if (Input.touches.Length > 0){
			// Only the first touch is checked.
			touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began){
				if (CastOutside(Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, -1)) ) ){
					DeactivateTinyMenu();
				}
			}//touch.phase
		}//Input
	}//Update
	
	
	private bool CastOutside(Vector3 position){
		count = 0;
		ray = new Ray(position, direction);
		Debug.DrawRay(position, direction, Color.blue, 10);
		if (Physics.Raycast(ray, out hit,10)){
			if (hit.collider.gameObject == gameObject){
				count++;
			}
			foreach (Transform child in gameObject.transform){
				if (hit.collider.gameObject == child.gameObject){
					count++;
				}
			}
			
			if (count > 0){
				return false;
			}else{
				return true;
			}
		}
		// With no hit at all, the menu stays open.
		return false;
		
	}//CastOutside
	
	public GameObject butonul;
	public Vector3 direction;
	
	private void DeactivateTinyMenu(){
			butonul.GetComponent<UISprite>().spriteName = butonul.transform.parent.GetComponent<sprite_pressed>().old_name;
			butonul.transform.parent.GetComponent<sprite_pressed>().counter++;
		gameObject.SetActive(false);
		hero_menu_rotation.rotation_permition = true;
	}
}
