/*
 * Builds the bubble grid once per scene: 28 rows named linia1 to linia28 under bule, each with 12
 * hidden, inactive copies of bilasus spaced DistanceBetweenBubbles apart along x. They are added
 * row by row, so a bubble's list index is 12*row + column, which the level generator relies on.
 */
using UnityEngine;

public class Initial_BubbleInstantiation : MonoBehaviour {
	int i, j;
	public float DistanceBetweenBubbles;
	Vector3 SpawnLoc;
	GameObject obj;
	GameObject unadinbile;
	public GameObject bule, bilasus;
	
	// Use this for initialization
	void Start () {
		
		BubbleListContainer.Container=new System.Collections.Generic.List<GameObject>();
		Generarea();
	}
	
	void Generarea() {
			for(i=0; i<28; i++){
		
				obj=bule.transform.FindChild("linia"+(i+1).ToString()).gameObject;
				for(j=0; j<12; j++)
				{
					SpawnLoc=new Vector3(obj.transform.position.x+j*DistanceBetweenBubbles,
							 	 		 obj.transform.position.y ,
					 		 	 		 obj.transform.position.z);
			 
					unadinbile = Instantiate(bilasus,SpawnLoc, Quaternion.identity) as GameObject;	
					unadinbile.transform.parent=obj.transform;
					unadinbile.renderer.enabled=false;
					unadinbile.SetActive(false);
					BubbleListContainer.Container.Add(unadinbile);
				}
			}	
	}
	
	
}
