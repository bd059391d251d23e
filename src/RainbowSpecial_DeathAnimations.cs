/*
 * Recolours a ball: it plays a death clip, takes the new colour code and material colour, and once
 * the clip ends swaps in a pooled idle animation of the given name. A ball that already has the
 * target colour is left unchanged.
 */
using UnityEngine;
using System.Collections;


public class RainbowSpecial_DeathAnimations : MonoBehaviour {
	
	int color;
	float secondz;
	GameObject pop;
	Uni2DSprite anim_spr;
    public Vector3 Z_position;

	public void TransformFrom(int colorz, Color gO_color, string anim_name)
	{
		if(gameObject.GetComponent<AnimationManager>().culoarea != colorz)
		{
			anim_spr = gameObject.transform.GetChild(0).GetComponent<Uni2DSprite>();

			color = gameObject.GetComponent<AnimationManager>().culoarea;
			// Colour codes below 9 use the normal death clip; higher codes use the special one.
			if(color < 9)
				anim_spr.spriteAnimation.StartClipIndex = Static_values.Death;
			else
				anim_spr.spriteAnimation.StartClipIndex = Static_values.SpecialDeath;
			anim_spr.spriteAnimation.Start(anim_spr);
			// The name gains another "bila(" prefix on each transformation.
			gameObject.name = "bila(" + gameObject.name;
			if(anim_spr != null)
			{
                anim_spr.transform.position = gameObject.transform.position + Z_position; 

				gameObject.GetComponent<AnimationManager>().culoarea = colorz;
				gameObject.GetComponent<AnimationManager>().done_transforming = false;
				gameObject.renderer.material.color = gO_color;
				StartCoroutine(ActivateAnimation(anim_spr, anim_name));                
                ThrowingBubblePermission.permisiune = true;

			}
		}	
	}
	
	IEnumerator ActivateAnimation(Uni2DSprite death, string animation_name)
	{
		// Waits for the clip's length, taken as frame count over frame rate; for example, 12
		// frames at 24 fps waits 0.5 s.
		secondz = (death.spriteAnimation.FrameCount)/(death.spriteAnimation.FrameRate);
		yield return new WaitForSeconds(secondz);
		// The death sprite goes back to the pool before the idle sprite is taken and parented to
		// the ball.
		ObjectPool.instance.PoolObject(death.gameObject);
		pop = ObjectPool.instance.GetObjectForType(animation_name, false); 
		pop.transform.parent = gameObject.transform;
		pop.transform.position = gameObject.transform.position;
		gameObject.GetComponent<AnimationManager>().CreateIdleAnimations();

        ThrowingBubblePermission.permisiune = true;
	}

}
