using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BubbleListContainer : MonoBehaviour {
	
	//transfer data from level editor to level main 
	public static List<GameObject> Container;
	
	void Start () {
	
		// Kept across scene loads so Container and the coroutine survive the switch from editor to
		// main level.
		DontDestroyOnLoad(this.gameObject);
	}
	
	public void ChangeAnim(Uni2DSprite hero, int anim_value)
	{
		
		hero.spriteAnimation.StartClipIndex = anim_value;
		hero.spriteAnimation.Start(hero);
		StartCoroutine(BackToIdleBase(hero));
	}
	public IEnumerator BackToIdleBase(Uni2DSprite hero)
	{
		// Clip length in seconds is FrameCount / FrameRate.
		yield return new WaitForSeconds (hero.spriteAnimation.FrameCount / hero.spriteAnimation.FrameRate);
		hero.spriteAnimation.StartClipIndex = Static_values.Monster_IdleBase;
		hero.spriteAnimation.Start (hero);
	}
}
