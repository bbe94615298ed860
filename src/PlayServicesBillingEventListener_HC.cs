/*
 * Connects the Google Play billing plugin: Start turns plugin logging off, initialises it with a
 * license key and queries the products listed in InAppPurchases.ListOfAllIDs. OnEnable and
 * OnDisable attach and detach the same nine handlers. Each successful purchase is consumed at
 * once, and the product is unlocked only when that consume succeeds; the other handlers only write
 * to the log.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayServicesBillingEventListener_HC : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		Prime31.GoogleIAB.enableLogging( false );

		Prime31.GoogleIAB.init( "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY" );

		// Query Inventory
		Prime31.GoogleIAB.queryInventory( InAppPurchases.ListOfAllIDs );
	}

	/// <summary>
	/// Unity runs OnEnable before Start, so the handlers are attached before init and the inventory
	/// query can raise events.
	/// </summary>
	void OnEnable()
	{
		// Listen to all events for illustration purposes
		Prime31.GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		Prime31.GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		Prime31.GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		Prime31.GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		Prime31.GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		Prime31.GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		Prime31.GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		Prime31.GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	/// <summary>
	/// Removes each handler added in OnEnable so a disabled or destroyed object is no longer called
	/// by the static events.
	/// </summary>
	void OnDisable()
	{
		Prime31.GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		Prime31.GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		Prime31.GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		Prime31.GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		Prime31.GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		Prime31.GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		Prime31.GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		Prime31.GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}


	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	
	void queryInventorySucceededEvent( List<Prime31.GooglePurchase> purchases, List<Prime31.GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent" );
	}
	
	
	/// <summary>
	/// Consuming lets the same product be bought again; the reward waits for
	/// consumePurchaseSucceededEvent.
	/// </summary>
	void purchaseSucceededEvent( Prime31.GooglePurchase purchase )
	{
		// Make consume right away , so that they can repurchase again
		Prime31.GoogleIAB.consumeProduct( purchase.productId );

		Debug.Log( "purchaseSucceededEvent: " + purchase );
	}
	
	
	void purchaseFailedEvent( string error, int response )
	{
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " +  response );
	}
	
	
	/// <summary>
	/// Grants the product by its ID; a failed consume only logs, so nothing is unlocked in that
	/// case.
	/// </summary>
	void consumePurchaseSucceededEvent( Prime31.GooglePurchase purchase )
	{
		InAppPurchases.UnlockProducts(purchase.productId);

		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}


	
}
