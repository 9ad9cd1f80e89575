/*
 * Buy or restore button for one store product. A click first checks that the socket client is
 * connected. If it is not, the click shows the reconnect panel and waits for its result. Once
 * connected, it routes to restore, to the 1758 check dialog or to a direct purchase.
 */
using UnityEngine;
using System;

/// <summary>
/// selling item ui script
/// </summary>
public class CSIAPStoreButtonScript : MonoBehaviour
{
	void OnClick()
	{
	    //check server status
	    if (CSSocketClient.Instance.Connected() == false)
	    {
	        CSReConnectServerScript panelScript = CSPanelControllerScript.ShowReConnentServerPanel();
            // The purchase waits for this callback. On failure the sub panel is closed and the
            // click sound is played instead.
            panelScript.m_onFinished += delegate(bool isConnected) 
            {
                if (isConnected == true)
	            {
	                BuyProduct();
	            }
                else
                {
                    CSPanelControllerScript.HideSubPanel();
                    CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
                }
            };
            return;
	    }
        BuyProduct();
	}

    private void BuyProduct()
    {
        //check recover transaction or buy
        if (gameObject.name.Contains("RestoreButton"))
        {
            CSIAP.RestoreCompletedTransactions();
        }
        else
        {
            if (CSIAPStoreScript.Is1758())
            {
                CSIAPCheck1758Script.Instance.Show(m_ProductType);
            }
            else
            {
                //buy product
                CSIAP.PurchaseProduct(this.m_ProductType, 1);
            }
        }
    }

    public IAP_PRODUCT m_ProductType;
}
