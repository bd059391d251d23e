using UnityEngine;
using System.Collections;

public class IdleAnimationsHero : MonoBehaviour {

	Uni2DSprite hero_anim;

	void Start () {
		hero_anim=GetComponent<Uni2DSprite>();
		StartCoroutine(IdleAnimating());
	}

	public IEnumerator IdleAnimating () {
		// Every 15 seconds the sprite is checked; the idle clip plays only when the base idle clip is
		// current, otherwise the wait restarts.
		yield return new WaitForSeconds(15f);
		if(hero_anim.spriteAnimation.CurrentClipIndex==Static_values.Monster_IdleBase)
		{
			GetComponent<BubbleListContainer>().ChangeAnim(hero_anim,Static_values.Monster_Idle2);
		}
		else
			StartCoroutine(IdleAnimating ());
	}
}
