using UnityEngine;

/// <summary>
/// Turns rainbow bubbles (colour code 14) touching the hit bubble into the hit bubble's colour.
/// </summary>
public class RainbowBubble : MonoBehaviour {
	
	GameObject anim;
	
 void OnCollisionEnter(Collision coll)
 {
 	//Call the main function
    Rainbow_Bubble(coll.collider); 
 }
	
	public void Rainbow_Bubble(Collider coll_bila_lovita)
 {
		// The thrown bubble itself goes through the same conversion before its neighbours do.
		Rainbow_bubble_functions(gameObject.collider, coll_bila_lovita);
		Collider[] hit_colliders1 = Physics.OverlapSphere(coll_bila_lovita.transform.renderer.bounds.center, Static_values.radius1);
		foreach(Collider colliderul in hit_colliders1){
		Rainbow_bubble_functions(colliderul, coll_bila_lovita);	 }
	}
	
	
	/// <summary>
	/// Colliders without an AnimationManager (walls) are passed in too and skipped.
	/// </summary>
	void Rainbow_bubble_functions(Collider colliderul, Collider coll_bila_lovita)
 	{
		// Only colour code 14 is converted; any other collider, walls included, is left untouched.
		if(colliderul.gameObject.GetComponent<AnimationManager>() && colliderul.gameObject.GetComponent<AnimationManager>().culoarea == Static_values.ColorRainbow)
		{	//Change material
			colliderul.gameObject.renderer.material = gameObject.renderer.material;
			colliderul.gameObject.renderer.material.color = gameObject.renderer.material.color;
			//Pass color
			colliderul.gameObject.GetComponent<AnimationManager>().culoarea = coll_bila_lovita.GetComponent<AnimationManager>().culoarea;
			//Destroy rainbow animation
			ObjectPool.instance.PoolObject(colliderul.transform.GetChild(0).gameObject);
			//Replace it with a common animation
			if(colliderul.transform.childCount < 1) {anim = ObjectPool.instance.GetObjectForType(coll_bila_lovita.transform.GetChild(0).name, false);
			// The new animation is attached only if pooling the old child left none behind.
			anim.transform.parent = colliderul.transform;
			anim.transform.position = colliderul.transform.position;}
			
			//Change the name
			coll_bila_lovita.GetComponent<ThrownBubble>().AnimatiiLaColiziune(colliderul.gameObject);
			
			//Stop animation
			colliderul.GetComponent<AnimationManager>().StopCoroutine("StartAnimating");

			//Done Transforming / Rainbow = true
			colliderul.gameObject.GetComponent<AnimationManager>().rainbow = true;
			// done_transforming is cleared before CreateIdleAnimations, which sets it back once
			// the idle clip restarts.
			colliderul.GetComponent<AnimationManager>().done_transforming = false;
			colliderul.GetComponent<AnimationManager>().CreateIdleAnimations();
			colliderul.gameObject.GetComponent<AnimationManager>().CreateIdleAnimations();
			
			//Add material to Spawner
			if(!TheIndestructible.materia.Contains(colliderul.gameObject.renderer.material.color))
			{TheIndestructible.materia.Add(colliderul.gameObject.renderer.material.color);
				// Colour and code are added together to keep the spawner lists index-aligned.
				TheIndestructible.texturesL.Add(colliderul.gameObject.GetComponent<AnimationManager>().culoarea);}
			// Removing the component stops a converted bubble from converting others again.
			Destroy(colliderul.gameObject.GetComponent<RainbowBubble>());	
		}
	}
}
