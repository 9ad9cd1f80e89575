/*
 * Connects the game's coin shop to one of two store back ends and credits completed purchases.
 * Awake reads the inspector field and copies it into a static, so the static methods can branch on
 * it. It then adds the matching store component and builds the id-to-product map, and Start asks
 * that store for product data. Purchases go out through PurchaseProduct, or through the Android
 * activity for Purchase1758Product. The string overload of GetProduct is the completion path: it
 * adds coins in CSSaveDataScript, saves them and logs an event.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSIAP : MonoBehaviour {
    /// <summary>
    /// Indexed by (int)IAP_PRODUCT: Awake maps entry i to product i, so this order must match the
    /// enum and the price and exchange tables below.
    /// </summary>
    public static string[] s_productIds = new string[]
    {
        "com.childhood.slidingangel.coin_1",
        "com.childhood.slidingangel.coin_5",
        "com.childhood.slidingangel.coin_10",
        "com.childhood.slidingangel.coin_25",
        "com.childhood.slidingangel.coin_50",
        "com.childhood.slidingangel.gcoin_1", 
        "com.childhood.slidingangel.gcoin_5",
        "com.childhood.slidingangel.gcoin_10",
        "com.childhood.slidingangel.gcoin_25",
        "com.childhood.slidingangel.gcoin_50",

    };

    public static string s_RASKey1758 = "YOUR_1758_RSA_PUBLIC_KEY";
    public static string[] s_productIds1758 =
    {
        "com.ch.iap.slidingangel.item1",
        "com.ch.iap.slidingangel.item2",
        "com.ch.iap.slidingangel.item3",
        "com.ch.iap.slidingangel.item4",
        "com.ch.iap.slidingangel.item5",
        "com.ch.iap.slidingangel.item6",
        "com.ch.iap.slidingangel.item7",
        "com.ch.iap.slidingangel.item8",
        "com.ch.iap.slidingangel.item9",
        "com.ch.iap.slidingangel.item10",
    };

    /// <summary>
    /// Local prices used only when the store returns no price text, in the same index order as
    /// s_productIds.
    /// </summary>
    private static int[]			s_price		= new int[] { 30, 150, 300, 750, 1490, 30, 150, 300, 750, 1490 };
    /// <summary>
    /// Coins granted per product, in the same index order; GetProduct credits these amounts and
    /// GetProductDescript shows them.
    /// </summary>
    private static int[]			s_exchange = new int[] { 30, 165, 345, 900, 1875, 5000, 27500, 57500, 150000, 320000 };
    private static int[]			s_exchange1758 = new int[] { 30, 175, 360, 940, 2020, 5000, 28750, 60000, 156250, 325000 };

    public static Dictionary<string, IAP_PRODUCT> s_identifierToType = new Dictionary<string, IAP_PRODUCT>();
    public int m_IAPType = CSGlobalDefineScript.IAP_GOOGLE;	//IAP_GOOGLE or IAP_HAMI
    private static int s_IAPType;
    private void Awake()
    {
        // Uses indexer assignment rather than Add, so a second Awake on another instance
        // overwrites the static entries instead of throwing.
        for (int i = 0; i < 10; i++)
            s_identifierToType[s_productIds[i]] = (IAP_PRODUCT)i;

        s_IAPType = m_IAPType;
        if (s_IAPType == CSGlobalDefineScript.IAP_HAMI)
            gameObject.AddComponent<CSIAP_Hami>();
        else
            gameObject.AddComponent<CSIAP_GoogleIAB>();
    }

    private void Start()
    {
        // Start runs after every Awake, so the store component added above exists before product
        // data is requested.
        if (s_IAPType == CSGlobalDefineScript.IAP_HAMI)
            CSIAP_Hami.RequestProductData(s_productIds);
        else
            CSIAP_GoogleIAB.RequestProductData(s_productIds);
    }
    /// <summary>
    /// Reports the coin amount without touching saved data: at most one of cc and gc gets the
    /// s_exchange value, and a product not listed here leaves both at zero.
    /// </summary>
    private static void GetProduct( IAP_PRODUCT product, out int cc, out int gc )
    {
        cc = 0;
        gc = 0;

        switch (product)
        {
            case IAP_PRODUCT.CHILDHOOD_COIN_1:
            case IAP_PRODUCT.CHILDHOOD_COIN_5:
            case IAP_PRODUCT.CHILDHOOD_COIN_10:
            case IAP_PRODUCT.CHILDHOOD_COIN_25:
            case IAP_PRODUCT.CHILDHOOD_COIN_50:
                cc = s_exchange[(int)product];
				break;

            case IAP_PRODUCT.GAME_COIN_1:
            case IAP_PRODUCT.GAME_COIN_5:
            case IAP_PRODUCT.GAME_COIN_10:
            case IAP_PRODUCT.GAME_COIN_25:
            case IAP_PRODUCT.GAME_COIN_50:
                gc = s_exchange[(int)product];
				break;
        }
    }

    private static void GetProduct( IAP_PRODUCT product )
    {
        switch ( product )
        {
            case IAP_PRODUCT.CHILDHOOD_COIN_1:
            case IAP_PRODUCT.CHILDHOOD_COIN_5:
            case IAP_PRODUCT.CHILDHOOD_COIN_10:
            case IAP_PRODUCT.CHILDHOOD_COIN_25:
            case IAP_PRODUCT.CHILDHOOD_COIN_50:
                // The new total is saved here, before the caller works out the level and logs the
                // event.
                CSSaveDataScript.m_TotalChildhoodCoins += s_exchange[(int)product];
                CSSaveDataScript.SaveCoins();
				break;

            case IAP_PRODUCT.GAME_COIN_1:
            case IAP_PRODUCT.GAME_COIN_5:
            case IAP_PRODUCT.GAME_COIN_10:
            case IAP_PRODUCT.GAME_COIN_25:
            case IAP_PRODUCT.GAME_COIN_50:
                CSSaveDataScript.m_TotalCoins += s_exchange[(int)product];
                CSSaveDataScript.SaveCoins();
				break;
        }
    }

    public static void Purchase1758Product(IAP_PRODUCT product, string userId, string acctSrc, string facextra)
    {
        using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity");
            // This product sends fixed arguments instead of its s_productIds1758 entry. For the
            // other products, the native call takes facextra before acctSrc, the reverse of this
            // method's parameter order.
            if (product == IAP_PRODUCT.CHILDHOOD_COIN_1)
            {
                Debug.Log("90004 / 100000001 / 1758 / server01");
                obj.Call("Purchase1758Product", "90004", "100000001", "server01", "1758");
            }
            else
            {
                Debug.Log(s_productIds1758[(int)product] + " / " + userId + " / " + acctSrc + " / " + facextra);
                obj.Call("Purchase1758Product", s_productIds1758[(int)product], userId, facextra, acctSrc);
            }
        }
    }

    public static void PurchaseProduct( IAP_PRODUCT product, int quantity = 1 )
    {
        if (s_IAPType == CSGlobalDefineScript.IAP_HAMI)
            CSIAP_Hami.PurchaseProduct(s_productIds[(int)product], quantity);
        else
            CSIAP_GoogleIAB.PurchaseProduct(s_productIds[(int)product], quantity);
    }

    public static void RestoreCompletedTransactions()
    {
        if (s_IAPType == CSGlobalDefineScript.IAP_HAMI)
            CSIAP_Hami.RestoreCompletedTransactions();
        else
            CSIAP_GoogleIAB.RestoreCompletedTransactions();
    }

    public static string GetProductPrice( IAP_PRODUCT product )
    {
        string temp = null;
        temp = s_IAPType == CSGlobalDefineScript.IAP_HAMI ? CSIAP_Hami.GetProductPrice( s_productIds[ ( int ) product ] ) : CSIAP_GoogleIAB.GetProductPrice( s_productIds[ ( int ) product ] );
		// Falls back to the local table when the store has no price; for example, product index 1
		// gives "NT$150".
		if( string.IsNullOrEmpty(temp) || temp == string.Empty )
			return "NT$" + s_price[ ( int ) product ];
		
        return temp;
    }
    public static string GetProductDescript( IAP_PRODUCT product )
    {
        // Returns the coin amount as text; for example, index 1 gives "165" here, while
        // Get1758ProductDescript gives "175" for the same product.
        return s_exchange[ ( int ) product ].ToString();
    }
    public static string Get1758ProductDescript( IAP_PRODUCT product )
    {
        return s_exchange1758[(int)product].ToString();
    }
    public static void GetProduct(string productIdentifier, int quantity, string transactionIdentifier, string receipt)
    {
        // The dictionary indexer throws KeyNotFoundException for an id not in s_productIds, so an
        // unknown identifier stops before any coins are credited or logged.
        GetProduct( s_identifierToType[ productIdentifier ] );
        
        int level = 0;
        // Finds the last unlocked level across theme modes 3 to 5, with four levels each. Later
        // hits overwrite earlier ones, so if mode 4, level 2 is the last one unlocked, level is
        // (4-3)*4+2 = 6. If nothing is unlocked, level stays 0.
        for (int mode = 3; mode < 6; mode++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (CSSaveDataScript.m_ThemeSceneSaveData[ mode ].m_LevelUnLock[j])
                {
                    level = (mode - 3) * 4 + j;
                }
            }
        }
        
        // The total logged is the one just updated, so it already includes this purchase. A gcoin
        // id does not contain "slidingangel.coin", so this first test never catches game-coin
        // products.
        if (productIdentifier.Contains("childhood_coin") || productIdentifier.Contains("com.childhood.slidingangel.coin"))
        {
            CSFlurryEventHandler.Instance.Castle_Buy(level, CSSaveDataScript.m_TotalChildhoodCoins, productIdentifier);
        }
        else if (productIdentifier.Contains("childhood_gcoin") || productIdentifier.Contains("com.childhood.slidingangel.gcoin"))
        {
            CSFlurryEventHandler.Instance.Castle_Buy(level, CSSaveDataScript.m_TotalCoins, productIdentifier);
        }
    }
}
