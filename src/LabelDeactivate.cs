using UnityEngine;
using System.Collections;

/// <summary>
/// Fades and grows a score label after 0.3 seconds, then returns it to the pool.
/// </summary>
public class LabelDeactivate : MonoBehaviour {

	public float alpha_value;
	private UILabel label;
	
	void OnEnable()
	{
		//Get UILabel so we know to modify it`s alpha
		label = gameObject.GetComponent<UILabel>();
		StartCoroutine(CallLabelFadeout());
	}
	
	IEnumerator CallLabelFadeout()
	{
		yield return new WaitForSeconds(0.3f);
		
		//Start both effects - Fade out and make bigger
		StartCoroutine(LabelZoom());
		StartCoroutine(LabelFadeout(alpha_value));
	}
	
	IEnumerator LabelFadeout(float alpha_down)
	{while(true){
			
			//If it`s alpha is above 0, substract alpha value, else, return label to it`s initial state
			if(label.alpha > 0)
			{label.alpha -= alpha_down;}
			else
			{label.fontSize = 130;
				ObjectPool.instance_labeled.PoolObject(gameObject);
				gameObject.SetActive(false);
				yield break;
			}
			yield return new WaitForEndOfFrame();}
	}
	
	//Make label bigger
	IEnumerator LabelZoom()
	{while(true){if(label.fontSize < 180)
		{label.fontSize +=1;}
			else {
				yield break;}
			yield return new WaitForEndOfFrame();}
	}
	
}
