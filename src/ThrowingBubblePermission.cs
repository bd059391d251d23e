/*
 * Arms firing: a touch that begins on a collider carrying this script and sharing this object's
 * name sets the static permisiune flag. Cannon_Actions needs that flag to aim and fire, and clears
 * it after each shot.
 */
using UnityEngine;

public class ThrowingBubblePermission : MonoBehaviour {

	Ray ray;
	RaycastHit hit;
	Touch touch;
	public static bool permisiune=false;
	public Camera maincam;
	ThrowingBubblePermission cachedPermission;
	int layer=1024;

	void Update () {
		if(Input.touchCount>0 && !TheIndestructible.meniu_pauza)
		{
			touch=Input.touches[0];

			if(touch.phase==TouchPhase.Began)
			{
				ray=maincam.ScreenPointToRay(new Vector3(touch.position.x,touch.position.y,0));
				if(Physics.Raycast(ray,out hit,layer))
				{	
					cachedPermission=hit.transform.gameObject.GetComponent<ThrowingBubblePermission>();
					if(cachedPermission && hit.collider.name==gameObject.name)
						cachedPermission.Selected();
				}
			}
		}
	}

	public void Selected () {
		// Only ever set to true here; the cannon resets it to false when it fires.
		permisiune=true;
	}
}
