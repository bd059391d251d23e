/*
 * Turns a wheel of heroes, planeta, in 60-degree steps by horizontal swipes, with i as the current
 * slot and slot i resting at (i-1)*60 degrees. A swipe starts the turn, and Update rotates at 80
 * degrees per second until the next slot's angle. It then snaps there, updates i and flags
 * change_sprite. While the wheel is idle, ChangeSprite shows that hero's two special icons and the
 * tick when i is the saved selection. The static rotation_permition gates all touch input, and
 * Enable_Rotation restores it after 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class hero_menu_rotation : MonoBehaviour {
	bool stop, change_sprite;
	float rotatia;
	Vector3 MouseInitialPosition;
	Vector3 MousePosition;
	Touch touch;
	
	public GameObject planeta;
	public GameObject main_hero_tick;
	public UISprite special_x5;
	public UISprite special_x12; 
	public UISprite special_x20;
	public UISprite special1;
	public UISprite special2;
	public int i;
	public static bool rotation_permition;
	
	void Start () {
		rotation_permition = true;
		planeta.transform.eulerAngles =new Vector3(0,0,(i-1)*60);
		if(i == TheIndestructible.selected_hero) {
			main_hero_tick.SetActive (true);
			change_sprite = true;
			ChangeSprite();
		} else if(i == 0 && TheIndestructible.selected_hero == 1){
			main_hero_tick.SetActive (true);}
		stop = true;
	}

	// Update is called once per frame
	void Update () {
		if(rotation_permition && Input.touches.Length > 0) {
				touch = Input.touches[0];
			// stop doubles as "idle": only an idle wheel records a new swipe start, so touches
			// during a turn cannot restart it.
			if(touch.phase == TouchPhase.Began && stop) {
				MouseInitialPosition  =  Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y, 0));
				MousePosition = MouseInitialPosition;
				stop = false;
			}
			
			if(touch.phase == TouchPhase.Moved) {
				MousePosition = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y, 0));
			}
			// A tap or a swipe too short to turn the wheel frees it for the next touch.
			if((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && Mathf.Abs(MouseInitialPosition.x - MousePosition.x) <= 0.2f)
				stop = true;
		}
		
		if(!stop) {
			// A drift of 0.2 world units or less is ignored, so a tap never turns the wheel. A
			// longer swipe keeps turning after the finger lifts until the snap sets stop.
			if(MousePosition.x != MouseInitialPosition.x && Mathf.Abs(MouseInitialPosition.x - MousePosition.x) > 0.2f) {
				rotatia = planeta.transform.eulerAngles.z;
				
				// Leftward swipe: for example i=2 rests at 60 degrees, turns up to 120, snaps, and
				// i becomes 3. Near 360 the reported angle wraps, so above 358 the wheel snaps to
				// 0 with i=0, which stands for hero 1.
				if(MouseInitialPosition.x > MousePosition.x) {
					if(rotatia > 358) {
						i = 0;
						planeta.transform.eulerAngles = new Vector3(0,0,i*60);
						stop = true;
						change_sprite = true;
					}
					else {
						if(rotatia < i*60) {
							planeta.transform.Rotate(0, 0, 80 * Time.deltaTime);
						} else {
							planeta.transform.eulerAngles = new Vector3(0,0,i*60);
							if(i < 6 && i > 0) i++;
							else i = 1;
							stop = true;
							change_sprite = true;
						}
					}
				} else 
					if(MouseInitialPosition.x < MousePosition.x) {
						// Rightward swipe: for example i=3 at 120 degrees turns down to
						// (3-2)*60=60, and i becomes 2. Below 2 degrees the wheel is already at
						// the first slot and just settles on i=1.
						if (rotatia < 2) {
							i = 0;
							planeta.transform.eulerAngles = new Vector3(0,0,i*60);
							stop = true;
							i = 1;
							change_sprite = true;
						} else {
							if (rotatia > (i - 2) * 60) {
								planeta.transform.Rotate(0, 0, -80 * Time.deltaTime);
							} else {
								planeta.transform.eulerAngles = new Vector3(0,0,(i - 2)*60);
								if(i-2 >=  0) i--;
								else i = 1;
								stop = true;
								change_sprite = true;
							}
						}
					}
			}
		} else {
			ChangeSprite();}
	}
	
	void ChangeSprite () {
		if(change_sprite) {
			if(i == 0) {
				special1.spriteName = "hero1_sp1";
				special2.spriteName = "hero1_sp2";
			} else{ 
				special1.spriteName = "hero" + i + "_sp1";
				special2.spriteName = "hero" + i +  "_sp2";
			}
				
			// The tick follows the saved PlayerPrefs choice, not TheIndestructible, and slot 0
			// counts as hero 1.
			if(i == PlayerPrefs.GetInt("selected_hero", 1)){
				main_hero_tick.SetActive(true);
			} else if(i == 0 && PlayerPrefs.GetInt("selected_hero", 1) == 1){
				main_hero_tick.SetActive(true);
			} else {
				main_hero_tick.SetActive(false);}
	
		change_sprite = false;}
	}
	
	public IEnumerator Enable_Rotation () {
		yield return new WaitForSeconds (0.2f);
		rotation_permition = true;
	}		
}
