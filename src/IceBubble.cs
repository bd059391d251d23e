/*
 * Recolours ice bubbles that touch a matched group once a shared flag is raised. It collects every
 * ice-coloured bubble next to any bubble in the thrown bubble's SameColor list. Each one then
 * takes the colour of the last bubble in that list and restarts its idle animation. Any colour not
 * yet known is added to TheIndestructible's lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IceBubble : MonoBehaviour {

	GameObject CloneForIceBubble;
	/// <summary>
	/// Holds the list reference taken in Start. If Initialize later assigns a new IceBubbles list,
	/// this field keeps the old one.
	/// </summary>
	List<GameObject> IceBubblez;
	/// <summary>
	/// Must point at the thrown bubble before startIceFunction is raised, because IceFunction reads
	/// its ThrownBubble.SameColor.
	/// </summary>
	public static GameObject coll;
	
	void Start()
	{
		IceBubblez = gameObject.GetComponent<Specials_methods>().IceBubbles;
		StartCoroutine("StartIceFunction");
	}
	
	/// <summary>
	/// Polls every frame until the shared flag is raised, clears the flag, runs once and ends.
	/// </summary>
	public IEnumerator StartIceFunction(){
		while (true){
			if(Specials_methods.startIceFunction){
				
				Specials_methods.startIceFunction = false;
				IceFunction();
				yield break;
			}
			yield return new WaitForEndOfFrame();}
	}
	
	void IceFunction()
	{
	// Searches radius1 around each same-colour bubble. Only objects named "bilasus(Clone)" with
	// the ice colour count. The Contains check keeps out an ice bubble that touches two group
	// members.
	for(int i = coll.GetComponent<ThrownBubble>().SameColor.Count - 1;i >= 0 ;i--)
	{Collider[] hit_colliders1 = Physics.OverlapSphere(coll.GetComponent<ThrownBubble>().SameColor[i].transform.renderer.bounds.center, Static_values.radius1);
		for (int j = 0; j < hit_colliders1.Length; j++)
		{if(hit_colliders1[j].gameObject.name == "bilasus(Clone)")
		{
			if(hit_colliders1[j].gameObject.GetComponent<AnimationManager>().culoarea == Static_values.ColorIce)
			{
				if(!IceBubblez.Contains(hit_colliders1[j].gameObject)) IceBubblez.Add(hit_colliders1[j].gameObject);} }} }
	
		// With no ice bubbles found, polling starts again so a later flag gets another pass.
		// CreateIce still runs, but its loop does nothing.
		if(IceBubblez.Count < 1){StartCoroutine(StartIceFunction());}
		CloneForIceBubble = coll.GetComponent<ThrownBubble>().SameColor[coll.GetComponent<ThrownBubble>().SameColor.Count - 1];
		StartCoroutine(CreateIce());
	}
	
	IEnumerator CreateIce()
	{
		// Waits 0.3 seconds before recolouring.
		yield return new WaitForSeconds(0.3f);
		// Walks backward and removes each entry once done, so the list ends empty.
		int lungimeIce = IceBubblez.Count - 1;
		while(lungimeIce >= 0)
		{
			IceBubblez[lungimeIce].renderer.material.color = CloneForIceBubble.renderer.material.color;
			IceBubblez[lungimeIce].GetComponent<AnimationManager>().culoarea = CloneForIceBubble.GetComponent<AnimationManager>().culoarea;
			// Setting rainbow makes CreateIdleAnimations reset the clip, the name and
			// done_transforming.
			IceBubblez[lungimeIce].GetComponent<AnimationManager>().rainbow = true;
			IceBubblez[lungimeIce].GetComponent<AnimationManager>().CreateIdleAnimations();

			//Add IceBubble material`s color so `sta knows about the color it can materialized to
			if(!TheIndestructible.materia.Contains(IceBubblez[lungimeIce].renderer.material.color))
			{
				// materia and texturesL are added to together, so a colour and its code share an
				// index.
				TheIndestructible.materia.Add(IceBubblez[lungimeIce].renderer.material.color);
				TheIndestructible.texturesL.Add(IceBubblez[lungimeIce].GetComponent<AnimationManager>().culoarea);
			}
			
			IceBubblez.RemoveAt(lungimeIce);
			lungimeIce--;
		}
	}
}
