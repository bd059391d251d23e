/*
 * On the first frame of a touch, casts a ray from the main camera through the touch point. If it
 * hits an object carrying this script whose collider name matches this object's name, the cannon
 * swaps its loaded and waiting bubbles. It does nothing while paused or while a special is active.
 */
using UnityEngine;

public class SwitchBubblesPermission : MonoBehaviour {

	Ray ray;
	RaycastHit hit;
	Touch touch;
	public Camera maincam;
	public GameObject tunul;
	SwitchBubblesPermission cachedPermission;
	int layer=2048;

	void Update () {
		if(Input.touchCount>0 && !TheIndestructible.meniu_pauza && !TheIndestructible.special_activated)
		{
			touch=Input.touches[0];
			if(touch.phase==TouchPhase.Began)
			{
				ray=maincam.ScreenPointToRay(touch.position);
				if(Physics.Raycast(ray,out hit,layer))
				{
					cachedPermission=hit.transform.gameObject.GetComponent<SwitchBubblesPermission>();
					if(cachedPermission && hit.collider.name==gameObject.name)
						cachedPermission.Selected();
				}
			}
		}
	}

	public void Selected () {
		if(!TheIndestructible.meniu_pauza && !TheIndestructible.special_activated)
			tunul.GetComponent<Cannon_Actions>().SwitchBubbles ();
	}
}
