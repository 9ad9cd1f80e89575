/*
 * Builds the scrollable list of coin products for one IAP_TYPE. It keeps the first child as a
 * ready-made entry and destroys the rest. It then creates one entry per product from the m_Item
 * prefab, spaced by m_Offset. Prices and texts come from CSIAP, using the 1758 descriptions when
 * the static flag is set. Initial can be called again to rebuild, as the switch button does after
 * toggling the flag.
 */
using UnityEngine;

public class CSIAPStoreScript : MonoBehaviour
{
    private static bool s_is1758 = false;
    public static bool Is1758()
    {
        return s_is1758;
    }

    public static void Is1758(bool is1758)
    {
        s_is1758 = is1758;
    }


    public enum IAP_TYPE
    {
        CHILDHOOD_COIN,
        GAME_COIN
    }

    public IAP_TYPE m_IAPType;
	
	// Use this for initialization
	void Start ()
    {
        Initial();
	}
	
	public void Initial ()
    {
	    //destoy item and current child only the first child change color
        for (int i = transform.GetChildCount() - 1; i >= 1; --i)
        {
            Destroy(transform.GetChild(i).gameObject);
        }

        Vector3 pos = Vector3.zero;

        //create IAP product
        IAP_PRODUCT startType = IAP_PRODUCT.BUY_CHILDHOOD_COIN_1, endType = IAP_PRODUCT.BUY_CHILDHOOD_COIN_5;
        if (m_IAPType == IAP_TYPE.CHILDHOOD_COIN)
        {
            startType = IAP_PRODUCT.BUY_CHILDHOOD_COIN_1;
            endType = IAP_PRODUCT.BUY_CHILDHOOD_COIN_5;
        }
        else//IAP_PRODUCT.BUY_GAME_COIN_1
        {
            startType = IAP_PRODUCT.BUY_GAME_COIN_1;
            endType = IAP_PRODUCT.BUY_GAME_COIN_5;
        }


        // Counts enum values from start to end inclusive, so every value between them becomes an
        // entry. If end is 4 above start, loopCnt is 5.
        int loopCnt = endType - startType + 1;
        for (int i = 0; i < loopCnt; ++i)
        {

            IAP_PRODUCT type = (IAP_PRODUCT)(i + startType);
            string price = CSIAP.GetProductPrice(type);
            string count = Is1758() ? CSIAP.Get1758ProductDescript(type) : CSIAP.GetProductDescript(type);
            if (i == 0)
            {
                Transform firstChild = transform.GetChild(0);
                CSIAPStoreItemScript firstScript = firstChild.GetComponent<CSIAPStoreItemScript>();
                firstScript.InitialItem(type, count, price);
                pos = firstChild.localPosition;
            }
            else
            {
                //instantiate with current
                GameObject newItem = Instantiate(m_Item, Vector3.zero, Quaternion.identity) as GameObject;
                CSIAPStoreItemScript newScript = newItem.GetComponent<CSIAPStoreItemScript>();
                newScript.InitialItem(type, count, price);

                ////set position
                newItem.transform.parent = this.transform;        
                // With the first entry at (0,200,0) and m_Offset (0,-150,0), entry 2 lands at
                // (0,-100,0).
                newItem.transform.localPosition = pos + m_Offset * i;
                newItem.transform.localScale = Vector3.one;
            }
           
            
        }

        //set bounding box, item boundry + stard + end distance
        BoxCollider box = GetComponent<BoxCollider>();
        if (box)
        {
             // Twice the list span plus a fixed margin. With m_Offset (0,-150,0) and 5 entries the
             // box is 700 by 2100.
             Vector3 size = new Vector3(Mathf.Abs(m_Offset.x) * loopCnt  * 2+ 700, Mathf.Abs(m_Offset.y) * loopCnt * 2 + 600, 0);
             box.size = size;
        }


        UIPanel threhold = m_draggabledPanel.panel;
        // Panel y -400 with a clip centre at y 400 puts the visible window back at a fixed place,
        // resetting any earlier scroll.
        threhold.transform.localPosition = new Vector3(threhold.transform.localPosition.x, -400, threhold.transform.localPosition.z);
        threhold.clipRange = new Vector4(0, 400, threhold.clipRange.z, threhold.clipRange.w);

        m_draggabledPanel.RestrictWithinBounds(false);
    }

    public GameObject m_Item;
    public Vector3 m_Offset;
    public UIDraggablePanel m_draggabledPanel;
}
