/*
 * Reacts when a bubble enters the trigger of a colour-12 or coin bubble. It handles only colliders
 * named "altceva" or starting with "bila(". It marks this bubble and its floating neighbours for
 * destruction. For coins it also plays a sound and adds a coin. AnimationManager calls Triggered
 * after the death animation, which turns the object solid again and removes its helper components.
 */
using UnityEngine;

public class TriggeredBubble : MonoBehaviour {
	public AudioClip alien_coin;
	public AudioSource x;
	private Specials_methods specials_methods; 
	
	/// <summary>
	/// The audio source is looked up by name on every trigger entry.
	/// </summary>
	void OnTriggerEnter(Collider coll){x = GameObject.Find("AudioSourceSFX").GetComponent<AudioSource>();
		if(coll.name == "altceva" || coll.name.StartsWith("bila("))
	{specials_methods = gameObject.GetComponent<Specials_methods>();
			specials_methods.Initialize();
			//If this is a TriggeredBubble start functions
			if(gameObject.GetComponent<AnimationManager>().culoarea == 12) TriggeredBubblesActions(coll);
			
			//If this is a coin, play sound and start functions
			if(gameObject.GetComponent<AnimationManager>().culoarea == Static_values.ColorCoin)
		{
			{x.PlayOneShot(alien_coin, 1f);
			TriggeredBubblesActions(coll);
			TheIndestructible.coins++;
			stats.ChangeStuff();}}
	}}
		
		void TriggeredBubblesActions(Collider coll)
	{
			// Turning the collider off first keeps further entries from triggering again.
			gameObject.collider.enabled = false;
			//We set the center of the object
			Vector3 centrul = gameObject.transform.renderer.bounds.center;
		// The neighbour search is skipped when the other collider sits at exactly this position.
		// CheckOrDestroy(0) treats only index 0 of the hit arrays as visited.
		if(coll.transform.position != gameObject.transform.position)
			{specials_methods.HitNeighbours(centrul, Static_values.radius1);
		specials_methods.CheckOrDestroy(0);}
		// The tag check makes sure the wall counter and death animation happen once.
		if(gameObject.tag != "todestroy")
			{gameObject.tag = "todestroy";
				Winning_Script.AttachedToWallChecker ++;
			gameObject.GetComponent<AnimationManager>().DeathAnimations();}
	}
		
		public void Triggered()
	{
			gameObject.collider.isTrigger = false;
			gameObject.layer = 0;
			// Removes the Specials_methods component and then this one.
			Destroy(specials_methods);
			Destroy(gameObject.GetComponent<TriggeredBubble>());}
	}
