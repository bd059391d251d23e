/*
 * At start, sets the orthographic size from the screen's height-to-width ratio so that the view is
 * always 9.25 world units wide. It then shifts the camera vertically so that its top screen edge
 * lines up with this object's y.
 */
using UnityEngine;

public class CameraScale : MonoBehaviour {

	public Camera maincam;
	// Use this for initialization
	void Start () 
    {
		maincam.orthographicSize = 9.25f * (maincam.GetScreenHeight() / maincam.GetScreenWidth()) / 2f;
        Vector3 cornerpos = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth, Camera.main.pixelHeight, 0));
		maincam.transform.position = new Vector3(0, maincam.transform.position.y + (gameObject.transform.position.y - cornerpos.y), -30f);
	}
}
