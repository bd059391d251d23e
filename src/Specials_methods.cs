/*
 * Shared bookkeeping for clearing bubbles. HitNeighbours gathers colliders around hit points into
 * NeighbourList. CheckOrDestroy then flood-fills from each neighbour through IsAttachedToWall.
 * Groups that never reach "peretesus" are scored and moved into DeathBringer. BringDeath plays
 * death animations for everything queued and clears the list. TranslateCoroutine moves a fired
 * bubble along the cannon direction until its rigidbody turns kinematic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Specials_methods : MonoBehaviour {

	/// <summary>
	/// Positions already hit. CheckVisitedNeighbours treats colliders at these exact positions as
	/// visited.
	/// </summary>
	public Vector3[] HitBubbles = new Vector3[50];
	public Vector3[] SpecialHitBubbles = new Vector3[50];
	public List<GameObject> toDestroy;
	public List<GameObject> HitByBomb;
	public List<GameObject> IceBubbles;
	public List<GameObject> NeighbourList;
	public List<GameObject> Rainbowz;
	public List<GameObject> DeathBringer;
	public bool Stop, startOverlap;
	public static bool startIceFunction;
	
	Collider[] coll;
	public Vector3 hit_point;
	Vector3 centrul;
	Vector3 di;
	Vector3 lowest_position;
	float distantaHitPoint_gO;
	int counter, l, lo, scorePerBall, framecount, index, parc;
	/// <summary>
	/// Must run before any other method here, since it creates the lists.
	/// </summary>
	public void Initialize(){
		DeathBringer = new List<GameObject>();
		Rainbowz = new List<GameObject>();
		toDestroy = new List<GameObject>();
		HitByBomb = new List<GameObject>();
		NeighbourList = new List<GameObject>();
		IceBubbles = new List<GameObject>();
	}
	
	public void BringDeath()
	{
		StartCoroutine(LabelsAndCombos.ChangeLabels());
		
		// When combo_counter is above 1, it tracks the lowest queued bubble, starting from the
		// last element, to place the combo label.
		index = DeathBringer.Count - 1;
		while(index >= 0)
		{
			//Destroy all animations
			//Create Death animations
			if(TheIndestructible.combo_counter > 1){
				if(index == DeathBringer.Count - 1) lowest_position = DeathBringer[index].transform.position;
				if(DeathBringer[index].transform.position.y < lowest_position.y){lowest_position = DeathBringer[index].transform.position;}
			}
			DeathBringer[index].GetComponent<AnimationManager>().DeathAnimations();
			index--;
		}
		EmptyLists(DeathBringer);
		
		// The label sits 0.5 right of and 1 below the lowest bubble: (2, 3) gives (2.5, 2, 0).
		if(TheIndestructible.combo_counter > 1){StartCoroutine(LabelsAndCombos.ChangeComboLabel(new Vector3(lowest_position.x + 0.5f,lowest_position.y - 1,0)));}
		stats.ChangeStuff();}
	
	public void CheckOrDestroy(int nr)
	{
		index = NeighbourList.Count - 1;
		while(index >= 0)
		{
			if(NeighbourList[index].name != "peretesus" && NeighbourList[index].tag.Equals("bila")){

				centrul = NeighbourList[index].gameObject.transform.renderer.bounds.center;

				// 0 means the flood fill reached the ceiling, so the collected group stays and
				// toDestroy is just cleared.
				if(IsAttachedToWall(centrul, Static_values.radius1, nr, 1) == 0)
				{
					EmptyLists(toDestroy);
				}

				else
				{
					parc = toDestroy.Count - 1;
					while(parc >= 0)
					{
						// Walking backward, bubble index n earns 75 + 5n. Three floating bubbles
						// give 85, 80 and 75, for 240 in all.
						scorePerBall = 75 + (parc*5);
						stats.scorul += scorePerBall;
						
						toDestroy[parc].gameObject.tag = "todestroy";
						// Score is added before this check, but positions, labels and the wall
						// counter are added only for bubbles not already queued.
						if(!DeathBringer.Contains(toDestroy[parc])){
							LabelsAndCombos.BallPosition.Add(toDestroy[parc].transform.position);
							LabelsAndCombos.ScorePerBall.Add(scorePerBall);
							Winning_Script.AttachedToWallChecker++;
							DeathBringer.Add(toDestroy[parc]);}
						toDestroy.RemoveAt(parc);
						parc--;
					}
				}
			}
			index--;
		}
		stats.ChangeStuff();
		BringDeath();
	}
	
	//Checks to see if this GameObject is connected to the top or wall
	public int IsAttachedToWall(Vector3 ctr, float rad, int numar, int verificat)
	{
		// verificat starts at 1 (floating). Reaching "peretesus" or any attached neighbour sets it
		// to 0. Once it is 0, later neighbours are neither added nor searched.
		coll = Physics.OverlapSphere(ctr, rad);
		
		foreach(Collider neighbours in coll)
		{if(!CheckVisitedNeighbours(neighbours.gameObject.transform.position, numar))
		{
			if(neighbours.gameObject.tag.Equals("bila"))
			{
				if(verificat == 1 && !toDestroy.Contains(neighbours.gameObject))
				{toDestroy.Add(neighbours.gameObject);
					
					di = neighbours.gameObject.transform.renderer.bounds.center;
					
					//To see if every neighbour touches the ceiling and also
					//to add every neighbour to List if it`s not already added
					
					if(IsAttachedToWall(di, Static_values.radius1, numar, verificat) == 1)
					{verificat = 1;}
					
					else verificat = 0;
				}
			}
				else if(neighbours.gameObject.name.Equals("peretesus"))
			{
				verificat = 0;
			}
		}}
		return verificat;
	}
	
	//Make a list and add every neighbour found that isn`t marked for destruction
	public void HitNeighbours(Vector3 center, float radius)
	{
		// Only the tags and duplicates are filtered here; CheckOrDestroy later keeps just "bila"
		// objects other than "peretesus".
		coll = Physics.OverlapSphere(center, radius);
		
		foreach (Collider neighbour in coll)
		{
			if(neighbour.gameObject.tag != "todestroy" && neighbour.gameObject.tag != "destroy" && !NeighbourList.Contains(neighbour.gameObject))
			{NeighbourList.Add(neighbour.gameObject);
            }
		}
	}
	
	public void EmptyLists(List<GameObject> lista)
	{
		lista.Clear();
	}
	
	bool CheckVisitedNeighbours(Vector3 neighbour, int numar)
	{
		l = 0;
		lo = 0;	
		// Scans indexes 0 through numar inclusive of both arrays, using exact Vector3 equality.
		while(l <= numar)
		{
			if(neighbour.Equals(HitBubbles[l])){lo++;}
			if(neighbour.Equals(SpecialHitBubbles[l])){lo++;}
			l++;
		}
		if(lo > 0)return true;
		else return false;
	}
	
	public IEnumerator RemoveBila_Script()
	{
			// After a second, stops the ThrownBubble lerp and removes that component.
			yield return new WaitForSeconds(1f);
			gameObject.GetComponent<ThrownBubble>().StopCoroutine("LerpToNewPosition");
			Destroy(gameObject.GetComponent<ThrownBubble>());
	}
 
 	//Translate Coroutine - to be put in a line so everything is the same
	
	public IEnumerator TranslateCoroutine(float value)
	{counter = 0;
		while (true){if(!gameObject.rigidbody.isKinematic){counter++;
		framecount++;
			// Every tenth physics step the speed drops by 1 until it reaches 5: starting at 8,
			// steps 10, 20 and 30 give 7, 6 and 5.
			if(counter%10 == 0 && value > 5)
			{value--;}
			
			// framecount is never reset here, so StartOverlap starts only once for this
			// component's life.
			if(framecount == 10 && gameObject.GetComponent<ThrownBubble>())
			{
			gameObject.GetComponent<ThrownBubble>().StartCoroutine("StartOverlap");
			}
			
			
			gameObject.transform.Translate(Cannon_Actions.direction.normalized * value * Time.deltaTime);} else {yield break;}
			yield return new WaitForFixedUpdate();}
	}
}
