/*
 * Handles the rainbow bubble when it lands. A wall contact mirrors the cannon's shared direction.
 * Any other contact stops it. If it struck a "bila", it recolours that bubble and every bubble on
 * horizontal rays through it, plus a row above when radius_check is set. It then destroys itself
 * and asks the cannon for the next bubble. Specials_methods.Rainbowz keeps each bubble from being
 * recoloured twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Rainbow_Special : MonoBehaviour 
{
	public float radius;
	public bool radius_check;
	private Vector3 upwards;
	private GameObject neighbour;
	public GameObject tunul;
	private Collider[] vecini;
	private RaycastHit[] neighbours;
	private Specials_methods special_methods;
	private int color, random;
	
	private void OnCollisionEnter(Collision coll)
	{	
		if (coll.gameObject.name.StartsWith("perete_"))
		{
			// Only x is negated, so (2,5,0) becomes (-2,5,0).
			Cannon_Actions.direction = new Vector3(-Cannon_Actions.direction.x,Cannon_Actions.direction.y,Cannon_Actions.direction.z);
		}
		else
		{
			// Being kinematic stops the physics movement, and the rename gives it the regular
			// bubble's name.
			gameObject.rigidbody.isKinematic = true;
			gameObject.name = "bila(Clone)";
			
			if(coll.gameObject.tag == "bila")
			{
				special_methods = gameObject.GetComponent<Specials_methods>();
				special_methods.Initialize();
				color = coll.collider.GetComponent<AnimationManager>().culoarea;
				// A colour above 9 is swapped for a random entry of texturesL. With Count 4,
				// Range(0,4) returns 0 to 3.
				if(color > 9 && TheIndestructible.texturesL.Count != 0)
				{
					random = UnityEngine.Random.Range(0, TheIndestructible.texturesL.Count);
					color = TheIndestructible.texturesL[random];
				}
				CallingRainbowActions(coll.collider, color);
			}
			gameObject.tag = "todestroy";
			gameObject.GetComponent<AnimationManager>().DeathAnimations();
			Cannon_Actions.bubbleStopped = true;
			tunul.GetComponent<Cannon_Actions>().CreateNextBubble();
		}
	}
	
	private void CallingRainbowActions(Collider coll, int color)
	{
		if (radius_check)
		{
			// The extra row starts one localScale.y above the centre. For example, y=2 with scale
			// 0.5 gives 2.5.
			upwards = new Vector3(coll.transform.position.x, 
								  coll.transform.position.y + coll.transform.localScale.y, 
								  coll.transform.position.z); 
			Rainbow_Specials(coll, color, Vector3.right, upwards);
			Rainbow_Specials(coll, color, Vector3.left, upwards);
		}
		Rainbow_Specials(coll, color, Vector3.right, coll.transform.position);
		Rainbow_Specials(coll, color, Vector3.left, coll.transform.position);
		// The struck bubble itself is handled last, after the rays.
		Rainbow_Special_Actions(coll.gameObject ,coll.gameObject, color);
	}
	
	private void Rainbow_Specials(Collider coll_bila_lovita, int culoare, Vector3 direction, Vector3 origin)
	{
		neighbours = Physics.RaycastAll(origin, direction, 100f);
		for (int i=0; i<neighbours.Length; i++)
		{
			   RaycastHit hit = neighbours[i];
			   neighbour = hit.collider.gameObject;
			   // Colliders that are not bubbles pass here and are filtered out in
			   // Rainbow_Special_Actions.
			   if(neighbour)
			   	  Rainbow_Special_Actions(coll_bila_lovita.gameObject, neighbour, culoare);
		}
	}
	
	private void Rainbow_Special_Actions(GameObject coll_bila_lovita, GameObject vecin, int culoare)
	{
		// Colliders that are no bubble (walls), colour 10 bubbles, the rainbow itself, and any
		// bubble already recoloured this shot are skipped.
		if(vecin.GetComponent<AnimationManager>() && vecin.GetComponent<AnimationManager>().culoarea != Static_values.ColorCoin && vecin != gameObject && !special_methods.Rainbowz.Contains(vecin.gameObject))
		{
			// Recorded before the transform, so later rays skip this bubble.
			special_methods.Rainbowz.Add(vecin.gameObject);
			// A colour drawn for a special struck bubble brings that colour's material and
			// animation; otherwise the struck bubble's are copied.
			if(culoare != coll_bila_lovita.GetComponent<AnimationManager>().culoarea)
				vecin.GetComponent<RainbowSpecial_DeathAnimations>().TransformFrom(culoare,TheIndestructible.materia[TheIndestructible.texturesL.IndexOf(culoare)],"anim"+culoare+"_00");
			else
				vecin.GetComponent<RainbowSpecial_DeathAnimations>().TransformFrom(culoare,coll_bila_lovita.renderer.material.color,coll_bila_lovita.transform.GetChild(0).name);
		}
	}

	/// <summary>
	/// Waits 0.3 s, then starts the idle animations on the given bubble.
	/// </summary>
	private IEnumerator StartingIdleAnimations(GameObject vecin)
	{
		yield return new WaitForSeconds(0.3f);
		vecin.GetComponent<AnimationManager>().CreateIdleAnimations();
	}
}
