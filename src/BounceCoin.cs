/*
 * Makes coin-related objects, or the score object alone, play their Bounciness coroutine.
 */
using UnityEngine;

public class BounceCoin : MonoBehaviour {

	public GameObject[] coinRelatedAssets;
	public GameObject score;
	
	public void CoinNumberChange()
	{
		foreach(GameObject asset in coinRelatedAssets)
		{
			asset.GetComponent<Bounciness>().StartCoroutine("InitiateBounciness");
		}
	}
	
	public void ScoreChange()
	{
		score.GetComponent<Bounciness>().StartCoroutine("InitiateBounciness");
	}
}
