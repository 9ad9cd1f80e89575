/*
 * Wraps Google Play in-app billing behind static methods and keeps its results in static fields.
 * Awake attaches handlers to the billing manager's events and then initializes billing, after
 * which billingSupportedEvent or billingNotSupportedEvent sets the flag that PurchaseProduct
 * checks. An inventory query stores the owned purchases and SKU details, then consumes every owned
 * purchase at once in restore mode. A successful purchase is consumed first. Only a consume that
 * finishes outside restore mode grants the item through CSIAP.GetProduct and shows a success box.
 * GetProductPrice formats prices from the stored SKU list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSIAP_GoogleIAB : MonoBehaviour
{
	/// <summary>
	/// Filled by the last successful inventory query and null until then, so GetProductPrice
	/// returns an empty string before any query succeeds.
	/// </summary>
	private static List<GoogleSkuInfo> s_skus;
	private static bool s_canMakePayments;
    /// <summary>
    /// Owned purchases from the last inventory query, reused by RestoreCompletedTransactions.
    /// </summary>
    private static List<GooglePurchase> s_purchases = null;
    /// <summary>
    /// While true, consume results grant nothing and show no message. It is set by an inventory
    /// query that finds owned items or by a restore, and only PurchaseProduct clears it.
    /// </summary>
    private static bool s_restoring;
	
	private void Awake()
	{
		RegisterDelegate();
	}
	
	private void RegisterDelegate()
	{
		GoogleIABManager.billingSupportedEvent               += () =>
		{
			Debug.Log( "billingSupportedEvent" );
			s_canMakePayments = true;
		};
		GoogleIABManager.billingNotSupportedEvent            += ( error ) =>
		{
			Debug.Log( "billingNotSupportedEvent: " + error );
			s_canMakePayments = false;
		};
		GoogleIABManager.queryInventorySucceededEvent        += ( purchases, skus ) =>
		{
			Debug.Log( "queryInventorySucceededEvent" );
			Prime31.Utils.logObject( purchases );
			Prime31.Utils.logObject( skus );
			
			s_purchases = purchases;
			s_skus = skus;

            //--- for restore
            if (purchases != null && purchases.Count > 0)
            {
                // Restore mode makes the consume handlers below skip granting and messages for
                // these already-owned purchases.
                s_restoring = true;
                string[] productIdentifiers = new string[purchases.Count];
                for (int i = 0; i < purchases.Count; ++i)
                {
                	productIdentifiers[i] = purchases[i].productId;
                }
                GoogleIAB.consumeProducts(productIdentifiers);
            }
		};
		GoogleIABManager.queryInventoryFailedEvent           += ( error ) =>
		{
			Debug.Log( "queryInventoryFailedEvent: " + error );
		};
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += ( purchaseData, signature ) =>
		{
			Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
		};
		GoogleIABManager.purchaseSucceededEvent              += ( purchase ) =>
		{
			Debug.Log( "purchaseSucceededEvent: " + purchase );
			// The item is not granted here; granting waits for consumePurchaseSucceededEvent after
			// this consume.
			GoogleIAB.consumeProduct( purchase.productId );
		};
		GoogleIABManager.purchaseFailedEvent                 += ( error ) =>
		{
			Debug.Log( "purchaseFailedEvent: " + error );
            MessageBox.Show(CSStringTableManagerScript.GetString((int)CSStringIndex.eMsgTransacFail), error, "Okay");
		};
		GoogleIABManager.consumePurchaseSucceededEvent       += ( purchase ) =>
		{
			Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
            if (!s_restoring)
            {
                // Quantity is always 1 here, and the Google order id and purchase token go on to
                // CSIAP with the product id.
                CSIAP.GetProduct(purchase.productId, 1, purchase.orderId, purchase.purchaseToken);
                MessageBox.Show(CSStringTableManagerScript.GetString((int)CSStringIndex.eMsgTransaction), string.Empty, "Okay");
            }
		};
		GoogleIABManager.consumePurchaseFailedEvent          += ( error ) =>
		{
			Debug.Log( "consumePurchaseFailedEvent: " + error );
            if (!s_restoring)
            {
                MessageBox.Show("Consume Purchase Failed", error, "Okay");
            }
		};
		
        string base64key = "YOUR_GOOGLE_PLAY_BASE64_PUBLIC_KEY";
        // Called after every handler above is attached, so any event raised from here on reaches
        // them.
        GoogleIAB.init( base64key );
        GoogleIAB.areSubscriptionsSupported();
    }

    public static bool CanMakePayments()
    {
        return s_canMakePayments;
    }
    public static void RequestProductData( string[] productIdentifiers )
    {
        GoogleIAB.queryInventory( productIdentifiers );
    }
    public static void PurchaseProduct( string productIdentifier, int quantity = 1 )
    {
        // Does nothing until billingSupportedEvent has set the flag.
        if( CanMakePayments() )
        {
            // Clearing restore mode lets the later consume of this purchase grant the item and
            // show the success box.
            s_restoring = false;
            GoogleIAB.purchaseProduct( productIdentifier );
        }
    }
    public static void RestoreCompletedTransactions()
    {
        // Uses only the purchases cached by an earlier inventory query; with none cached, nothing
        // is consumed and no message appears.
        if(s_purchases != null && s_purchases.Count > 0)
        {
            s_restoring = true;
            string[] productIdentifiers = new string[s_purchases.Count];
            for (int i = 0; i < s_purchases.Count; ++i)
            {
            	productIdentifiers[i] = s_purchases[i].productId;
            }
            GoogleIAB.consumeProducts(productIdentifiers);
            MessageBox.Show("Restore finished", string.Empty, "Okay");
        }
    }
    public static string GetProductPrice( string productIdentifier )
    {
        if( s_skus != null )
        {
            foreach( GoogleSkuInfo info in s_skus )
            {
                if( info.productId == productIdentifier )
                {
                    var price = info.price;
                    // The price is split at its first digit. For example, NT$30.00 splits into NT$
                    // and 30.00, is rounded up to 30 and returned as NT$30, while $0.99 splits
                    // into $ and 0.99 and comes back as $0.99.
                    for (int i = 0; i < price.Length; ++i)
                    {
                        if (char.IsDigit(price[i]))
                        {
                            var monetary = price.Substring(0, i);
                            var numeric = price.Substring(i);
                            // Only the NT$ prefix is rounded up to a whole number; every other
                            // prefix keeps the parsed value.
                            if (monetary == "NT$")
                            {
                                double ceiling = System.Math.Ceiling(float.Parse(numeric));
                                numeric = ceiling.ToString();
                            }
                            else
                            {
                                float ret = float.Parse(numeric);
                                numeric = ret.ToString();
                            }
                            
                            return monetary + numeric;
                        }
                    }

                    // A matching SKU whose price holds no digit ends the search, so the method
                    // returns an empty string.
                    break;
                }
            }
        }
        return string.Empty;
    }
}
