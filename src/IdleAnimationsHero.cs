using UnityEngine;
using System.Collections;

public class IdleAnimationsHero : MonoBehaviour {

	Uni2DSprite hero_anim;

	void Start () {
		hero_anim=GetComponent<Uni2DSprite>();
		StartCoroutine(IdleAnimating());
	}

	public IEnumerator IdleAnimating () {
		// Every 15 seconds the sprite is checked; the idle clip plays only when clip 0 is current,
		// otherwise the wait restarts.
		yield return new WaitForSeconds(15f);
		if(hero_anim.spriteAnimation.CurrentClipIndex==0)
		{
			GetComponent<BubbleListContainer>().ChangeAnim(hero_anim,1);
		}
		else
			StartCoroutine(IdleAnimating ());
	}
}
