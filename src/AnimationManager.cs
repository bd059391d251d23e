using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs idle, random and death sprite clips for a bubble and reports finished deaths to the win
/// check.
/// </summary>
public class AnimationManager : MonoBehaviour {

	private Touch touch;
	
	public bool hitMe, rainbow, done_transforming;
	public static List<GameObject> Vecinii;
	public static int total, totalLista;
	
	public int culoarea;

	public GameObject tunul;
	private Uni2DSprite idle_animation;
	private GameObject obiect, peretesus;
	
	int randomTime, randomAnimationNumber;
	Vector3 idle_anim_position;
	float time;
	
	void Start () {
		tunul = GameObject.Find("1.tun");
    }
	
	void OnEnable()
	{tunul = GameObject.Find("1.tun");}
 		
	
	/// <summary>
	/// Resets the idle clip for thrown or recoloured bubbles; codes 9 and 16 keep their current
	/// clip, and 16 gets no random idle.
	/// </summary>
	public void CreateIdleAnimations()
	{
		idle_animation = gameObject.transform.GetChild(0).GetComponent<Uni2DSprite>();
		
		if(gameObject.name.StartsWith("bila(") || rainbow)
		{
			if(culoarea != 9 && culoarea != Static_values.ColorRainbowSpecial)
			{
			ChangeIdleClip(Static_values.BaseIdle); 
			rainbow = false;
			
			//If the name starts with "bila(bila", change it to look like a normal one
			if(gameObject.name.StartsWith("bila(bila")){gameObject.name = "bilasus(Clone)";}
			
			//Change speed of animation to match Frame Rate
			gameObject.GetComponent<AnimationSpeedChanger>().ChangeSpeed(idle_animation.gameObject);

			//Mark this bubble as "done transforming", so it can do the idle animation
			gameObject.GetComponent<AnimationManager>().done_transforming = true;}
		}
		
		//Call the Idle Animation function
		if(culoarea != Static_values.ColorRainbowSpecial)
			RandomAnimation();
	}
	
	//Pick a random number and start animation
	void RandomAnimation()
	{if(gameObject.name != "sta")
	    { randomTime = Random.Range(5,201);
		randomAnimationNumber = Random.Range(1,4);
		// Delay is 5 to 200 times the clip speed, so bubbles animate out of step.
		time = randomTime * idle_animation.spriteAnimation.Speed;
		
		StartCoroutine("StartAnimating" , time);}
	}
	
	
	//Change animation clip to one specified
	void ChangeIdleClip(int anim_index)
	{
		idle_animation.spriteAnimation.StartClipIndex = anim_index;
		idle_animation.spriteAnimation.Start(idle_animation);
	}

	//Start Coroutine for Idle Animation
	IEnumerator StartAnimating(float time)
	{
	   	yield return new WaitForSeconds(time);
		
		//Check to see if it isn`t in a destroy state and then start an animation
		if(idle_animation)
		{
		ChangeIdleClip(randomAnimationNumber);
		StartCoroutine(DestroyIdleAnimation(idle_animation.spriteAnimation.Speed));}
	}
	
	//Start the Destroy Idle Animation Coroutine and go back to the initial state
	IEnumerator DestroyIdleAnimation(float time)
	{	yield return new WaitForSeconds(time);
		
		// The idle loop continues only while done_transforming is set, and stops once the bubble
		// is tagged for destruction.
		if(done_transforming)
		{ChangeIdleClip(Static_values.BaseIdle);
			if(gameObject.tag != "todestroy"){RandomAnimation();}}
	}

	//Change the named Idle Animation to Death Animation and make a coroutine
	public void DeathAnimations()
	{if(gameObject.tag == "todestroy")
	    {	StopCoroutine("StartAnimating");
		
		if(!idle_animation) {idle_animation = gameObject.transform.GetChild(0).GetComponent<Uni2DSprite>();}
			// Codes below 9 use the death clip; every other code uses the special death clip, and
			// codes 10 and 12 also shrink their collider.
			if(culoarea < 9){ChangeIdleClip(Static_values.Death);}
		else 
			if(culoarea == Static_values.ColorCoin || culoarea == 12) {ChangeIdleClip(Static_values.SpecialDeath);
				gameObject.GetComponent<SphereCollider>().radius /= 1.5f;}
		else {ChangeIdleClip(Static_values.SpecialDeath);}
		
		gameObject.GetComponent<SphereCollider>().enabled = false;
		
		if(tunul != null)
			tunul.GetComponent<Cannon_Actions>().PtCulori();
		
		StartCoroutine("Waitforit");
		}
	}
 
	public IEnumerator Waitforit()
		{
			
		// Bomb clears wait one second, others 0.35 seconds, before the bubble is removed.
		if(specials.bombed){yield return new WaitForSeconds(1); specials.bombed = false;} else
			yield return new WaitForSeconds(0.35f);
	
			if(!gameObject.collider.enabled)
				gameObject.collider.enabled = true;
		
			//Change animation`s name to the inital one - Everytime a animation is Instantiated,
			//it`s name changes from "AnimationName" to "AnimationName(Clone)"
	        if (gameObject.transform.GetChild(0).name.Contains("(Clone)")){gameObject.transform.GetChild(0).name = 
			   gameObject.transform.GetChild(0).name.Substring(0,gameObject.transform.GetChild(0).name.Length - "(Clone)".Length);}
			
			// Thrown clones are destroyed; grid bubbles are deactivated and reset so they can be
			// reused.
			if(gameObject.name == "bila(Clone)")
			{
				ObjectPool.instance.PoolObject(idle_animation.gameObject);
				Destroy(gameObject);
			}
			
			else
			{
				if(culoarea == Static_values.ColorCoin || culoarea == 12) gameObject.GetComponent<TriggeredBubble>().Triggered();
				ObjectPool.instance.PoolObject(idle_animation.gameObject);
				gameObject.SetActive(false);
					
				gameObject.GetComponent<SphereCollider>().enabled = true;
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 0,0);
			}
		WallAttachedChecker();
		}
		
	/// <summary>
	/// Counts finished deaths and runs the win check once they match the number queued, or when
	/// nothing was queued.
	/// </summary>
	void WallAttachedChecker()
	{
			Winning_Script.counter++;
		if(Winning_Script.AttachedToWallChecker == Winning_Script.counter 
          || (Winning_Script.AttachedToWallChecker == 0 && Winning_Script.counter > 0))
			AttachedToWall();
	}
	
	//If there were any bubbles AttachedToTheWall destroyed, check to see if you won
	void AttachedToWall()
	{Winning_Script.counter = 0;
		
		peretesus = GameObject.Find("peretesus");
		peretesus.GetComponent<Winning_Script>().CheckIfWin();
	}
}
