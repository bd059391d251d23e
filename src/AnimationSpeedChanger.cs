/*
 * Sets a sprite animation's speed to time plus a random offset between -0.2 and 0.1, so a time of
 * 1 gives a speed between 0.8 and 1.1.
 */
using UnityEngine;

public class AnimationSpeedChanger : MonoBehaviour {


    public float time;
	public float variation;
    public void ChangeSpeed(GameObject speedObject)
    {
		variation = Random.Range(-0.2f, 0.1f);
		speedObject.GetComponent<Uni2DSprite>().spriteAnimation.Speed = time + variation; 
    }

}
