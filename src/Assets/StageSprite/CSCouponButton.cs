/*
 * When clicked, logs the click, opens the saved coupon URL through the web page handler and plays
 * the button click sound.
 */
using UnityEngine;

public class CSCouponButton : MonoBehaviour
{
    public GameObject m_StageMenu;
    public GameObject m_MenuRoot;

    protected GameObject m_StageMenuInstance;
    

    void OnDestroy()
    {
        Destroy(m_StageMenuInstance);
    }
	void OnClick()
    {
		Debug.Log("coupon click");
        CSEtcerateEventHandler.Instance.showWebPage(CSSaveDataScript.m_CouponUrl);
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
    }
}
