/*
 * Base for ad network adapters. Every method does nothing, and ShowSimpleVideoAd returns false, so
 * a non-overriding adapter is always skipped by LP_AdsManager.
 */
using UnityEngine;

public class LP_AdsMessager : MonoBehaviour 
{
	public virtual void InitializeAdSystem()
	{

	}

	public virtual bool ShowSimpleVideoAd(bool reward)
	{
		return false;
	}

	public virtual void ShowIncentiveAd()
	{
		
	}
	
	public virtual void ActivateReclama()
	{

	}
	
	public virtual void DeclineReclama()
	{
		
	}
}
