/*
 * Sells three coin packs through GoogleIAB. Handlers are attached in OnEnable, which Unity runs
 * before Start, so the inventory query issued in Start is already listened for. A successful
 * purchase adds the reward for each SKU that matches the product id and then consumes the product.
 * Purchases already owned when the inventory query succeeds are consumed without any reward. The
 * remaining handlers are empty.
 */
using System;
using UnityEngine;
using Facebook;
using System.Collections.Generic;
using GoogleMobileAds.Api;

public class IAP : MonoBehaviour 
{
	public string iapKey;

	public string firstSku;
	public string secondSku;
	public string thirdSku;

	/// <summary>
	/// Coin amounts per pack, settable in the inspector.
	/// </summary>
	public int firstProductReward = 1500;
	public int secondProductReward = 3200;
	public int thirdProductReward = 9999;

	// Use this for initialization
	void Start () {
		// Billing is initialised with the key before the inventory query is made.
		GoogleIAB.init(iapKey);
		
		// query IAB to get current inventory
		string[] skus = {firstSku, secondSku, thirdSku};
		GoogleIAB.queryInventory( skus );
	}

	/// <summary>
	/// Subscriptions are paired with removals in OnDisable, so a disabled object does not keep
	/// receiving billing events.
	/// </summary>
	void OnEnable()
	{
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	public void PurchaseFirst()
	{
		GoogleIAB.purchaseProduct(firstSku);
	}

	public void PurchaseSecond()
	{
		GoogleIAB.purchaseProduct(secondSku);
	}

	public void PurchaseThird()
	{
		GoogleIAB.purchaseProduct(thirdSku);
	}

	/// <summary>
	/// Each SKU is compared separately, so two fields holding the same SKU would both pay out. A
	/// product that matches none still gets consumed but pays nothing.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{


		if(purchase.productId.Equals(firstSku))
			TheIndestructible.coins+=firstProductReward;
		if(purchase.productId.Equals(secondSku))
			TheIndestructible.coins+=secondProductReward;
		if(purchase.productId.Equals(thirdSku))
			TheIndestructible.coins+=thirdProductReward;
		// Consuming makes the product purchasable again, which lets coin packs be bought
		// repeatedly.
		GoogleIAB.consumeProduct(purchase.productId);
	}


	void billingSupportedEvent()
	{
	}
	
	
	void billingNotSupportedEvent( string error )
	{
	}

	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		foreach(GoogleSkuInfo info in skus)
		{
		}
		// Owned but unconsumed products found at startup are consumed here with no coins added.
		foreach(GooglePurchase purchase in purchases)
		{
			GoogleIAB.consumeProduct(purchase.productId);
		}

	}


	void queryInventoryFailedEvent( string error )
	{
	}

	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
	}

	void purchaseFailedEvent( string error, int response )
	{
	}

	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
	}

	void consumePurchaseFailedEvent( string error )
	{
	}
}
