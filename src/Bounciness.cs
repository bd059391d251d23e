using UnityEngine;
using System.Collections;

/// <summary>
/// Squashes the object wider and shorter, then back, twice, each half taking 1/8 second.
/// </summary>
public class Bounciness : MonoBehaviour {
	
	int counter;
	bool shouldLerp, shouldLerpBack;
	public bool score_change;
	float startTime, startTime1;
	Vector3 initialScale, finalScale;
	
	public IEnumerator InitiateBounciness()
	{
		// A bounce still running starts over from the scale it began at, not from its squashed one.
		if(shouldLerp || shouldLerpBack) transform.localScale = initialScale;
		//Set all variables
		counter = 0; 
		shouldLerp = true;
		startTime = Time.time;
		initialScale = gameObject.transform.localScale;
		// Example: scale (1, 1, 1) bounces toward (1.2, 0.9, 1).
		finalScale = new Vector3(gameObject.transform.localScale.x + 0.2f ,gameObject.transform.localScale.y - 0.1f, gameObject.transform.localScale.z);
		
		//Loop until lerping is done
		while(true)
		{
			if(shouldLerp || shouldLerpBack) LerpFunc();
			else {Bounciness_manager.start = true; score_change = false; yield break;}
			yield return new WaitForEndOfFrame();
		}
	}

	void LerpFunc()
	{
		if (shouldLerp)
		   {float t = (Time.time - startTime) * 8;
			
			//If lerping is done stop lerping forward and go backwards
			if(t > 1f)
			{shouldLerp = false;shouldLerpBack = true;
				startTime1 = Time.time;};
			transform.localScale = Vector3.Lerp(initialScale, finalScale, t);
			}
		
		if (shouldLerpBack)
		   {float t1 = (Time.time - startTime1) * 8;
			
			//If lerping is done change from backwards to forward
			if(t1 > 1)
			{if(counter == 0)shouldLerp = true;
				counter++;
				shouldLerpBack = false;
				startTime = Time.time;};
			transform.localScale = Vector3.Lerp(finalScale, initialScale, t1);
			}
	}
}
