// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo).
// Billing is supported but nothing is paid: purchases fail, the inventory holds nothing bought, consuming nothing fails.
// Only a test's own call GoogleIAB.TestSetPaid(true) makes purchases succeed. Answers come on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId, orderId, purchaseToken;
	public override string ToString() { return "productId: " + productId + ", orderId: " + orderId + ", purchaseToken: " + purchaseToken; }
}

public class GoogleSkuInfo
{
	public string productId, price;
	public override string ToString() { return "productId: " + productId + ", price: " + price; }
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, purchaseFailedEvent, consumePurchaseFailedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
}

public static class GoogleIAB
{
	static bool s_paid;
	static int s_orders;
	static readonly List<GooglePurchase> s_owned = new List<GooglePurchase>();	// bought, not yet consumed

	static GoogleIAB()
	{
		EngineHost.OnReset += () =>
		{
			s_paid = false;
			s_orders = 0;
			s_owned.Clear();
			GoogleIABManager.billingSupportedEvent = null;
			GoogleIABManager.billingNotSupportedEvent = GoogleIABManager.queryInventoryFailedEvent = GoogleIABManager.purchaseFailedEvent = GoogleIABManager.consumePurchaseFailedEvent = null;
			GoogleIABManager.queryInventorySucceededEvent = null;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent = null;
			GoogleIABManager.purchaseSucceededEvent = GoogleIABManager.consumePurchaseSucceededEvent = null;
		};
	}

	// For tests only: while true, purchases are paid and succeed. Back to unpaid on EngineHost.Reset.
	public static void TestSetPaid(bool paid) { s_paid = paid; }

	/// <summary>
	/// Always answers billing supported on the next frame and ignores the key, whereas the plug-in
	/// asks the device and may raise billingNotSupportedEvent.
	/// </summary>
	public static void init(string publicKey)
	{
		DeviceCallbacks.Post(() => GoogleIABManager.billingSupportedEvent?.Invoke());
	}

	/// <summary>
	/// A fixed false here, whereas the plug-in asks the device.
	/// </summary>
	public static bool areSubscriptionsSupported() { return false; }

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> owned = s_owned.FindAll(p => Array.IndexOf(skus, p.productId) >= 0);
		// The sku details list is always empty here, whereas the plug-in returns the queried skus'
		// details with prices.
		DeviceCallbacks.Post(() => GoogleIABManager.queryInventorySucceededEvent?.Invoke(owned, new List<GoogleSkuInfo>()));
	}

	public static void purchaseProduct(string sku)
	{
		string error = !s_paid ? "Purchase failed: not paid" : s_owned.Exists(p => p.productId == sku) ? "Item already owned: " + sku : null;
		if (error != null)
		{
			DeviceCallbacks.Post(() => GoogleIABManager.purchaseFailedEvent?.Invoke(error));
			return;
		}
		s_orders++;
		GooglePurchase purchase = new GooglePurchase { productId = sku, orderId = "order-" + s_orders, purchaseToken = "purchase-" + s_orders + "-" + sku };
		s_owned.Add(purchase);
		DeviceCallbacks.Post(() => GoogleIABManager.purchaseSucceededEvent?.Invoke(purchase));
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase = s_owned.Find(p => p.productId == sku);
		if (purchase == null)
		{
			DeviceCallbacks.Post(() => GoogleIABManager.consumePurchaseFailedEvent?.Invoke("Item not owned: " + sku));
			return;
		}
		s_owned.Remove(purchase);
		DeviceCallbacks.Post(() => GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(purchase));
	}

	public static void consumeProducts(string[] skus)
	{
		foreach (string sku in skus)
			consumeProduct(sku);
	}
}
