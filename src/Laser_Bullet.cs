/*
 * Destroys each bubble the laser bullet passes through, working through the parent's
 * Specials_methods. A new "bila" contact is recorded in HitByBomb, tagged, counted and animated.
 * DestroyOtherBubbles then stores the positions, calls HitNeighbours around each entry and empties
 * the list before CheckOrDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Laser_Bullet : MonoBehaviour 
{
	private Vector3 centrul_bilei;
	public List <GameObject> BulletHit;
	private Specials_methods special_methods;
	
	private void Start()
	{
		special_methods = gameObject.transform.parent.GetComponent<Specials_methods>();
		special_methods.Initialize();
	}
	
	private void OnTriggerEnter(Collider coll)
	{	
		// The Contains check stops the same bubble from being handled twice.
		if(coll.tag == "bila" && !special_methods.HitByBomb.Contains(coll.gameObject))
		{
			special_methods.HitByBomb.Add(coll.gameObject);
			coll.tag = "todestroy";
			Winning_Script.AttachedToWallChecker++;
			coll.GetComponent<AnimationManager>().DeathAnimations();
			DestroyOtherBubbles(gameObject); 
		}
	}
	
	private void DestroyOtherBubbles(GameObject bullet)
	{
		int i = 0;
		for(int j = special_methods.HitByBomb.Count-1; j >= 0; j--) 
		{
			special_methods.SpecialHitBubbles[i] = special_methods.HitByBomb[j].gameObject.transform.position;
			i = i + 1;
		}
		
		// HitNeighbours runs only after every position is stored.
		for(int j = special_methods.HitByBomb.Count-1; j >= 0; j--) 
		{
			centrul_bilei = special_methods.HitByBomb[j].gameObject.transform.renderer.bounds.center;
			special_methods.HitNeighbours(centrul_bilei, Static_values.radius1);
			special_methods.HitByBomb.RemoveAt(j);
		}
		
		special_methods.CheckOrDestroy(i);
	}
}
