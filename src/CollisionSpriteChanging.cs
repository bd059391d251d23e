/*
 * A static coroutine spread over a bubble's landing time: it may lower the wall on every seventh
 * move, then restarts the idle animation of the bubble that landed.
 */
using UnityEngine;
using System.Collections;

public class CollisionSpriteChanging : MonoBehaviour {
	
	public static GameObject perete_jos;
	
	//Lower the wall when it is due and restart the idle animation of the bubble
	public static IEnumerator ChangeSprite(GameObject thisObject, float timp, GameObject coll ,GameObject AllBubbles, float Falling_value)
	{
		yield return new WaitForSeconds(timp / 3);
		
		// The wall drops only when callWallDown is set, a bubble was thrown and the move count is
		// a nonzero multiple of 7 (7, 14, 21). Clearing BubbleThrown stops a second drop on the
		// same move.
		if(Cannon_Actions.callWallDown && Cannon_Actions.nr_moves % 7 == 0 
		   && Cannon_Actions.BubbleThrown && Cannon_Actions.nr_moves != 0)

		{Cannon_Actions.BubbleThrown = false;
			perete_jos.GetComponent<Losing_Script>().StartCoroutine(perete_jos.GetComponent<Losing_Script>().WallDown(AllBubbles, Falling_value)); 
			Cannon_Actions.bubbleStopped = true;
		}
		
		// Cleared whether or not the wall dropped.
		Cannon_Actions.callWallDown = false;
		
		// Both waits together last timp - 0.2 seconds: timp 0.9 gives 0.3 and then 0.4.
		yield return new WaitForSeconds((timp / 3)*2 - 0.2f);
		if(thisObject.GetComponent<AnimationManager>().culoarea == 9) {print(thisObject.transform.GetChild(0).name);}
		else {
			if(thisObject.tag != "todestroy")
			{thisObject.GetComponent<AnimationManager>().done_transforming = false;
				thisObject.GetComponent<AnimationManager>().CreateIdleAnimations();}
		}
	}
}
