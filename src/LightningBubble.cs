/*
 * Destroys the bubble it hit plus every collider on a horizontal line through this bubble.
 * Raycasts left and right gather them. Each is tagged and queued in Specials_methods.DeathBringer,
 * and their neighbours are collected. Everything is then handed to CheckOrDestroy, and the
 * component removes itself so it acts once.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightningBubble : MonoBehaviour {
	
	int lengths;
	List<GameObject> struckByLightning;
	RaycastHit[] neighbours;
	GameObject neighbour;
	Specials_methods specials_methods;
	
	void Start () {
	}

	public void Lightning_actions(GameObject coll)
	{
		specials_methods = gameObject.GetComponent<Specials_methods>();
		// Resets every list in Specials_methods, DeathBringer included, before it is filled.
		specials_methods.Initialize();
		struckByLightning = new List<GameObject>();

		struckByLightning.Add(coll);
		struckByLightning.Add(gameObject);
		CallingLightningActions();
		Struck();
		Destroy(gameObject.GetComponent<LightningBubble>());
	}
	
	void Struck()
	{lengths = 0;
		GameObject bubble;
		Vector3 centrul;
		// Records each struck position in SpecialHitBubbles so the attachment search treats those
		// spots as already visited.
		for (int i = struckByLightning.Count - 1; i >=0; i--)
		{ 
			struckByLightning[i].gameObject.tag = "todestroy";
			if(!specials_methods.DeathBringer.Contains(struckByLightning[i].gameObject))
			{ 
				// Counted only for objects not already queued.
				// AnimationManager.WallAttachedChecker compares its destroy count against this
				// total.
				Winning_Script.AttachedToWallChecker++;
			specials_methods.DeathBringer.Add(struckByLightning[i].gameObject);}
			bubble = struckByLightning[i].gameObject;
			specials_methods.SpecialHitBubbles[lengths] = bubble.transform.position;
			lengths++;}
		
		// Collects neighbours around each struck object and empties the list while doing so.
		for (int j = struckByLightning.Count - 1;j >= 0;j--)
		{bubble = struckByLightning[j].gameObject;
			centrul = bubble.transform.renderer.bounds.center;
			specials_methods.HitNeighbours(centrul, Static_values.radius1);
			struckByLightning.RemoveAt(j);
		}
		// lengths is the last index that CheckVisitedNeighbours scans in SpecialHitBubbles.
		specials_methods.CheckOrDestroy(lengths);
	}
	
	void CallingLightningActions()
	{Lightning(gameObject, Vector3.right, gameObject.transform.position);
		Lightning(gameObject, Vector3.left, gameObject.transform.position);}
	
	void Lightning(GameObject coll_bila_lovita, Vector3 direction, Vector3 origin)
	{
		// Nothing filters the hits, so walls or any other collider within 100 units are struck
		// too.
		neighbours = Physics.RaycastAll(origin, direction, 100f);
		for (int i = 0; i < neighbours.Length; i++)
		{RaycastHit hit = neighbours[i];
			neighbour = hit.collider.gameObject;
			if(neighbour)
			{if(!struckByLightning.Contains(neighbour))
			{struckByLightning.Add(neighbour);}}
		}}}
