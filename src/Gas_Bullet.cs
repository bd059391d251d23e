/*
 * Collects the bubbles hit by the gas bullet, destroys them, and then hands control back to the
 * parent Gas_Special. Gas_Special.Lansare starts ChangeAnimation when the bullet reaches its
 * target height. ChangeAnimation then starts Destroy_WithGas. That method casts horizontal rays to
 * add bubbles to gas_hit, which OnTriggerEnter also fills, and then calls Struck. Last, it writes
 * its children and the elapsed time into the parent and starts the parent's HitTargetActions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Gas_Bullet : MonoBehaviour 
{
	private Vector3 new_position;
	private RaycastHit[] neighbours;
	private GameObject neighbour;
	/// <summary>
	/// Filled both by trigger contacts and by the rays. Struck empties it from the end.
	/// </summary>
	public List<GameObject> gas_hit;
	public GameObject first_child, second_child;
	
	private void Start()
	{
		gas_hit = new List<GameObject>();
	}
	
	private void OnTriggerEnter(Collider coll)
	{	
		if(coll.tag == "bila" && coll.isTrigger == false)
		{
			// Added without a Contains check. HitActions later skips objects that are already
			// listed.
			gas_hit.Add(coll.gameObject);
		}
	}
	
	public IEnumerator ChangeAnimation()
	{
		second_child.SetActive(true);
		second_child.GetComponent<Uni2DSprite>().spriteAnimation.Start(second_child.GetComponent<Uni2DSprite>());
		// Both sprites stay visible for 0.3 s before the first is hidden.
		yield return new WaitForSeconds(0.3f);
		first_child.SetActive(false);
		StartCoroutine(Destroy_WithGas());
	}
	
	private IEnumerator Destroy_WithGas()
	{
		yield return new WaitForSeconds(0.1f);
		// Holds the start time for now. Before HitTargetActions starts, it becomes the elapsed
		// time, which the parent subtracts from its wait.
		gameObject.transform.parent.GetComponent<Gas_Special>().timp = Time.time; 
		
		// The larger gas casts two rows. With the bullet at y=2, the rays start at 2.33 and 1.67,
		// and each row goes both ways.
		if(gameObject.transform.parent.GetComponent<Gas_Special>().radius == 1.1f)
		{
			new_position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y + 0.33f,gameObject.transform.position.z);
			HitActions(new_position,Vector3.right);
			HitActions(new_position,Vector3.left);
			new_position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y - 0.33f,gameObject.transform.position.z);
			HitActions(new_position,Vector3.right);
			HitActions(new_position,Vector3.left);
		}
		else
		{
			HitActions(gameObject.transform.position,Vector3.right);
			Debug.DrawRay(gameObject.transform.position,Vector3.right, Color.red, 100f);
			HitActions(gameObject.transform.position,Vector3.left);
			Debug.DrawRay(gameObject.transform.position,Vector3.left,Color.blue, 100f);
		}
		Struck();
		gameObject.transform.parent.GetComponent<Gas_Special>().firstChild = first_child;
		gameObject.transform.parent.GetComponent<Gas_Special>().secondChild = second_child;
		gameObject.transform.parent.GetComponent<Gas_Special>().timp = Time.time - gameObject.transform.parent.GetComponent<Gas_Special>().timp; 
		gameObject.transform.parent.GetComponent<Gas_Special>().StartCoroutine("HitTargetActions", gameObject);
	}
	
	private void HitActions(Vector3 origin, Vector3 direction)
	{
		// RaycastAll returns every collider within 100 units, including ones that are not bubbles.
		neighbours = Physics.RaycastAll(origin, direction, 100f);
		for (int i=0; i<neighbours.Length; i++)
		{
			   RaycastHit hit = neighbours[i];
			   neighbour = hit.collider.gameObject;
			   // The Contains check keeps each object once when the rows overlap.
			   if(neighbour && !gas_hit.Contains(neighbour)) 
				  gas_hit.Add(neighbour);
		}
	}
	
	private void Struck()
	{
		int i = 0;
		// Walks from the end and counts with i. With three entries, indices 2,1,0 are stored at
		// slots 0,1,2, and i ends at 3.
		for (int j = gas_hit.Count-1; j>=0; j--)
		{
			gas_hit[j].gameObject.tag = "todestroy";
			Winning_Script.AttachedToWallChecker++;
			gas_hit[j].gameObject.GetComponent<AnimationManager>().DeathAnimations();				//animatia de distrugere;
			GameObject target = gas_hit[j].gameObject;
			gameObject.GetComponent<Specials_methods>().SpecialHitBubbles[i] = target.transform.position;
			i = i + 1;
		}
		
		// Runs only after every hit is tagged "todestroy". It calls HitNeighbours with radius1
		// around each centre and removes the entry, so the list ends empty.
		for (int j = gas_hit.Count-1; j>=0; j--)
		{
			GameObject target = gas_hit[j].gameObject;
			Vector3 centrul_bilei = target.transform.renderer.bounds.center;
			gameObject.GetComponent<Specials_methods>().HitNeighbours(centrul_bilei, Static_values.radius1);
			gas_hit.RemoveAt(j);
		}
		
		// Receives the number of positions written into SpecialHitBubbles.
		gameObject.GetComponent<Specials_methods>().CheckOrDestroy(i);
	}
}
