/*
 * Connects the game to the Hami in-app purchase plugin through static methods and through event
 * handlers registered in Awake, then initializes the plugin with this object's name. A completed
 * product request stores the returned list for GetProductPrice. A completed purchase is not
 * granted directly. Its receipt is sent back for a transaction-state check, and only a Succeeded
 * state grants the item through CSIAP.GetProduct, while any other state shows a failure box. A
 * restore grants each restored item as it arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSIAP_Hami : MonoBehaviour
{
	/// <summary>
	/// Null until the first product request completes, so GetProductPrice returns an empty string
	/// until then.
	/// </summary>
	private static List<HamiProduct> s_allProducts = null;

    private void Awake()
    {
        RegisterDelegate();
    }

	private void RegisterDelegate()
    {
        HamiIAPManager.m_onRequestLoginSucceeded            += () =>
        {
            Debug.Log( "Login succeeded" );
        };
        HamiIAPManager.m_onRequestLoginCanceled             += () =>
        {
            Debug.Log( "Login canceled" );
        };
        HamiIAPManager.m_onRequestProductCompleted          += ( allProducts ) =>
        {
            Debug.Log( "Received products count: " + allProducts.Count );
            s_allProducts = allProducts;
        };
        HamiIAPManager.m_onRequestProductFailed             += ( identifiers ) =>
        {
            Debug.Log( "Received invalid product: " + identifiers );
        };
        HamiIAPManager.m_onPurchaseProductCompleted         += ( info ) =>
        {
            Debug.Log( "Purchased product: " + info );
            // Sends the receipt back for checking; the grant happens in the transaction-state
            // handler below.
            HamiIAP.RequestTransactionState( info.m_productIdentifier, info.m_transactionIdentifier, info.m_receipt );
        };
        HamiIAPManager.m_onPurchaseProductCanceled          += () =>
        {
            Debug.Log( "Purchase cancled" );
            MessageBox.Show(CSStringTableManagerScript.GetString((int)CSStringIndex.eMsgTransacCancel), string.Empty, "Okay");
        };
        HamiIAPManager.m_onRequestTransactionStateCompleted += ( productIdentifier, state ) =>
        {
            Debug.Log( "TransactionState Completed" );
            if (state == (int)HamiReceiptState.Succeeded)
            {
                // This path has no order id or purchase token, so empty strings are passed with
                // quantity 1.
                CSIAP.GetProduct(productIdentifier, 1, string.Empty, string.Empty);
                MessageBox.Show(CSStringTableManagerScript.GetString((int)CSStringIndex.eMsgTransaction), string.Empty, "Okay");
            }
            else
            {
                MessageBox.Show(CSStringTableManagerScript.GetString((int)CSStringIndex.eMsgTransacFail), string.Empty, "Okay");                
            }
        };
        HamiIAPManager.m_onRequestRestoreCompleted          += ( info ) =>
        {
            Debug.Log( "Restore Completed" );
            // Runs for each restored item, granting quantity 1 with no success message; the
            // finished event only logs.
            CSIAP.GetProduct( info.m_productIdentifier, 1, string.Empty, string.Empty );
        };
        HamiIAPManager.m_onRequestRestoreFinished           += () =>
        {
            Debug.Log( "Restore Finished" );
        };
        HamiIAPManager.m_onRequestRestoreCanceled           += () =>
        {
            MessageBox.Show( "Restore canceled", string.Empty, "Okay" );
        };

        HamiIAP.Init( gameObject.name );
    }

    public static bool CanMakePayments()
    {
        // Always true, and PurchaseProduct below does not consult it.
        return true;
    }
    public static void RequestProductData( string[] productIdentifiers )
    {
        HamiIAP.RequeseProducts( "SlidingAngel", productIdentifiers );
    }
    public static void PurchaseProduct( string productIdentifier, int quantity = 1 )
    {
        // Unlike the Google billing path, the quantity is forwarded and no capability check is
        // made first.
        HamiIAP.PurchaseProduct( productIdentifier, quantity );
    }
    public static void RestoreCompletedTransactions()
    {
        HamiIAP.RequestRestore( "SlidingAngel" );
    }
    public static string GetProductPrice( string productIdentifier )
    {
        if( s_allProducts != null )
        {
            foreach( var product in s_allProducts )
            {
                if( product.m_identifier == productIdentifier )
                {
                    var retValue = product.m_price;
                    // Only TWD prices are rounded up, and the locale string is always the prefix.
                    // For example, TWD with 29.5 becomes TWD30, while USD with 0.99 is returned
                    // unchanged as USD0.99.
                    if( product.m_locale == "TWD" )
                    {
                        double ceiling = System.Math.Ceiling(float.Parse(retValue));
                        retValue = ceiling.ToString();
                    }

                    return product.m_locale + retValue;
                }
            }
        }
        return string.Empty;
    }
}
