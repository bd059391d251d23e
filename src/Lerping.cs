/*
 * Plays a short bump on a neighbouring ball: it moves away from obiectul by a fifth of their
 * planar offset, then settles. Enabling the component starts StartLerping, which acts only for
 * objects still listed in AnimationManager.Vecinii. It drives LerpFunc each frame through an
 * outward phase and a return phase of 1/8 s each. When both phases end, it may lower the wall,
 * clears lerpIsActive and disables itself 0.15 s later.
 */
using UnityEngine;
using System.Collections;

public class Lerping : MonoBehaviour {
	
	private bool shouldLerp;
    private bool shouldLerpBack;
	private Vector3 initialPosition;
	private Vector3 anotherPosition;
	private float startTime;
	private float startTime1;
	public GameObject obiectul;
    public GameObject perete_jos;
    public GameObject bule;
    public float dist;
    public float Falling_value;
	private float fracComplete;
	private float fracComplete2;
    public static bool lerpIsActive;
	
	void OnEnable()
	{
        lerpIsActive = true;

        StartCoroutine("StartLerping");
	}

    public IEnumerator StartLerping()
	{
		// The bump is skipped when obiectul is missing, is named peretesus, or this ball is no
		// longer in Vecinii; the loop below then ends on its first pass.
		if(obiectul != null && obiectul.name != "peretesus" && AnimationManager.Vecinii.Contains(gameObject) == true)
		{
			startTime = Time.time;
			startTime1 = Time.time;
			initialPosition = gameObject.transform.position;

			// The offset is the planar vector from obiectul to this ball divided by 5. A ball at
			// (2,1) with obiectul at (0,1) gets a target 0.4 further right.
			anotherPosition = initialPosition + (new Vector3(initialPosition.x,initialPosition.y,0) - new Vector3(obiectul.transform.position.x,obiectul.transform.position.y,0))/5f;
			shouldLerp = true;
			
			RemoveAtPoint();
		}
        while (true)
		{
			if(shouldLerp || shouldLerpBack)
			{
				LerpFunc();
			}
			else
			{
                
                CallWallDown();
                StartCoroutine(RemoveScript());
                lerpIsActive = false;

				yield break;
			}
			
			yield return null;
		}
	}
	
	void LerpFunc()
	{
		if (shouldLerp)
		{
			float currentTime = Time.time;
		    float speed = 8.0f;
			// A speed of 8 makes each phase last 0.125 s. Lerp clamps values above 1, so the final
			// frame lands exactly on the target.
			float currentVal = (currentTime - startTime) * speed;
			if (currentVal > 1.0f) 
			{
			    shouldLerp = false;
                shouldLerpBack = true;
			    startTime1 = Time.time;
                
            }
			transform.position = Vector3.Lerp(initialPosition, anotherPosition, currentVal);
		}
		
		if (shouldLerpBack)
		{
			float currentTime1 = Time.time;
			float speed = 8.0f;
			float currentVal = (currentTime1 - startTime1) * speed;
			if (currentVal > 1.0f) 
			{
				shouldLerpBack = false;
                startTime = Time.time;
            }


            // In puzzle mode the ball returns to its start. Otherwise it snaps to the row above,
            // below or level with obiectul, using dist as the row spacing and half of dist as the
            // tolerance band.
            if (TheIndestructible.joc == Static_values.puzzle)
            {
                transform.position = Vector3.Lerp(anotherPosition, initialPosition, currentVal);
            }
            else if (initialPosition.y > obiectul.transform.position.y + dist * 0.5f)
            {
                transform.position = Vector3.Lerp(anotherPosition, new Vector3(initialPosition.x, obiectul.transform.position.y + dist, initialPosition.z), currentVal);
            }
            else if (initialPosition.y < obiectul.transform.position.y - dist * 0.5f)
            {
                transform.position = Vector3.Lerp(anotherPosition, new Vector3(initialPosition.x, obiectul.transform.position.y - dist, initialPosition.z), currentVal);
            }
            else if (initialPosition.y <= obiectul.transform.position.y + dist * 0.5f)
            {
                if (initialPosition.y >= obiectul.transform.position.y - dist * 0.5f)
                {
                    transform.position = Vector3.Lerp(anotherPosition, new Vector3(initialPosition.x, obiectul.transform.position.y, initialPosition.z), currentVal);
                }
            }
		}

	}


    void CallWallDown()
    {
        // Lowers the wall only in puzzle mode, on every seventh nonzero move, and at most once per
        // thrown bubble, because BubbleThrown is reset here.
        if (TheIndestructible.joc == Static_values.puzzle && Cannon_Actions.nr_moves % 7 == 0 && Cannon_Actions.BubbleThrown == true && Cannon_Actions.nr_moves != 0)
        {
            Cannon_Actions.BubbleThrown = false;
            perete_jos.GetComponent<Losing_Script>().StartCoroutine(perete_jos.GetComponent<Losing_Script>().WallDown(bule, Falling_value));
            Cannon_Actions.bubbleStopped = true;
        }
    }

    IEnumerator RemoveScript()
    {
        yield return new WaitForSeconds(0.15f);
        // Disabling the component lets a later OnEnable start a new bump.
        gameObject.GetComponent<Lerping>().enabled = false;
    }
	
	void RemoveAtPoint()
	{
		for(int i=0 ; i<AnimationManager.Vecinii.Count ;i++)
		{
			if(AnimationManager.Vecinii[i]==gameObject)
			{
				AnimationManager.Vecinii.RemoveAt(i); 
			}
		}
		// total is raised once per call, however many entries matched.
		AnimationManager.total++;
	}

}
