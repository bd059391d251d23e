/*
 * At start, scales the object by screen aspect ratio in 0.1 steps below rescaling_value. For
 * example, a ratio of 1.6 with val1 above it and val2 at or below it gives rescaling_value - 0.1.
 * ChargeDotCom opens an external web page.
 */
using UnityEngine;

public class rescale_meniuri : MonoBehaviour {

	float aspect_ratio;
	public float rescaling_value, val1, val2, val3;
	public Camera maincam;

	// Use this for initialization
	void Start () {
		aspect_ratio = (float)Screen.width/(float)Screen.height;
					
		// The val thresholds must descend (val1 > val2 > val3) for each step to be reachable.
		if(aspect_ratio >= val1)
			transform.localScale = new Vector3(rescaling_value, rescaling_value, rescaling_value);
		else if(aspect_ratio >= val2) 
			transform.localScale = new Vector3(rescaling_value - 0.1f, rescaling_value - 0.1f, rescaling_value - 0.1f);
		else if(aspect_ratio >= val3) 
			transform.localScale = new Vector3(rescaling_value - 0.2f, rescaling_value - 0.2f, rescaling_value - 0.2f);
		else  transform.localScale = new Vector3(rescaling_value - 0.3f, rescaling_value - 0.3f, rescaling_value - 0.3f);
	}
	
	public void ChargeDotCom (){
		Application.OpenURL("http://www.publisher.example");
	}
}
