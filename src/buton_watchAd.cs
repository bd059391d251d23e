/*
 * Clicking asks the shared ad manager to show an ad, if one exists.
 */
using UnityEngine;

public class buton_watchAd : MonoBehaviour 
{
	public LP_AdsManager AdManager;
	public bool incentive;

	
	void OnClick()
	{
		if(LP_AdsManager.instance != null)
		{
			LP_AdsManager.instance.ShowAd(true);
		}
	}
}
