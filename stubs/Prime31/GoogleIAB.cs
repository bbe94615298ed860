// Stand-in for the outside Android in-app billing plugin: no store here, so every purchase answers
// unpaid. Only a test's own call to GoogleIAB.MarkPaidForTest lets a purchase go through.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GoogleIAB
	{
		static readonly List<string> paid = new List<string>();
		static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

		public static void enableLogging(bool shouldEnable) { }

		public static void init(string publicKey)
		{
			GoogleIABManager.Supported();
		}

		/// <summary>Reports the owned, not yet consumed purchases (none unless a test paid for one).</summary>
		public static void queryInventory(string[] skus)
		{
			var info = new List<GoogleSkuInfo>();
			foreach (var s in skus ?? new string[0]) info.Add(new GoogleSkuInfo { productId = s });
			GoogleIABManager.Inventory(new List<GooglePurchase>(owned), info);
		}

		public static void purchaseProduct(string sku)
		{
			if (!paid.Remove(sku))
			{
				GoogleIABManager.PurchaseFailed("Purchase not paid: " + sku, 1);
				return;
			}
			var p = new GooglePurchase(sku);
			owned.Add(p);
			GoogleIABManager.Purchased(p);
		}

		/// <summary>Consumes an owned purchase once; anything else fails.</summary>
		public static void consumeProduct(string sku)
		{
			var p = owned.Find(x => x.productId == sku);
			if (p == null) { GoogleIABManager.ConsumeFailed("Nothing to consume: " + sku); return; }
			owned.Remove(p);
			GoogleIABManager.Consumed(p);
		}

		/// <summary>FOR TESTS ONLY: records one payment for sku, so the next purchaseProduct(sku) succeeds.
		/// Nothing in the game, the stand-ins or the example may call this.</summary>
		public static void MarkPaidForTest(string sku) { paid.Add(sku); }
	}

	/// <summary>Billing events (raised by GoogleIAB).</summary>
	public class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void Supported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
		internal static void Inventory(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
		internal static void PurchaseFailed(string error, int response) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); }
		internal static void Purchased(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
		internal static void Consumed(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
		internal static void ConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
	}

	public class GooglePurchase
	{
		public GooglePurchase(string productId) { this.productId = productId; }
		public string productId { get; private set; }
		public override string ToString() { return "<GooglePurchase> productId: " + productId; }
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public override string ToString() { return "<GoogleSkuInfo> productId: " + productId; }
	}

	public static class Utils
	{
		/// <summary>Logs an object, or each item of a list.</summary>
		public static void logObject(object obj)
		{
			if (obj is IEnumerable e && !(obj is string))
				foreach (var o in e) Debug.Log(o);
			else Debug.Log(obj);
		}
	}
}
