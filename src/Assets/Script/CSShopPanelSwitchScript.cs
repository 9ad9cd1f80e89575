/*
 * Keeps one of five shop panels active, switching on a name passed to Switch. Start hides the
 * angel, item, scene and IAP panels and shows the bikini panel, making it current. Switch tests
 * the name for Angel, Bikini, Item, Scene and IAP in that order, so the first match wins: a name
 * containing both Bikini and Item opens the bikini panel. A name matching none changes nothing.
 */
using UnityEngine;

public class CSShopPanelSwitchScript : MonoBehaviour {

    public GameObject m_AngelPanel;     //天使商店面板
    public GameObject m_BikiniPanel;    //比基尼商店面板
    public GameObject m_ItemPanel;      //道具商店面板
    public GameObject m_ScenePanel;     //場景商店面板
    public GameObject m_IAPPanel;       //IAP面板

    /// <summary>
    /// Points at the panel Switch must hide next; set only by Start and Switch.
    /// </summary>
    protected GameObject m_CurrentPanel = null; //當前面板

    /// <summary>
    /// 初始化
    /// </summary>
	void Start ()
    {
        NGUITools.SetActive(m_AngelPanel, false);
        NGUITools.SetActive(m_ItemPanel, false);
        NGUITools.SetActive(m_ScenePanel, false);
        NGUITools.SetActive(m_IAPPanel, false);

        NGUITools.SetActive(m_BikiniPanel, true);
        m_CurrentPanel = m_BikiniPanel;
	}

    /// <summary>
    /// 切換面板
    /// </summary>
    void Switch(string name)
    {
        if (name.Contains("Angel") == true)
        {
            // Asking for the panel already shown returns early, so it is not deactivated and
            // reactivated.
            if (m_CurrentPanel == m_AngelPanel)
            {
                return;
            }

            // The previous panel is hidden before the new one is shown and recorded as current.
            NGUITools.SetActive(m_CurrentPanel, false);

            NGUITools.SetActive(m_AngelPanel, true);
            m_CurrentPanel = m_AngelPanel;
        }

        else if (name.Contains("Bikini") == true)
        {
            if (m_CurrentPanel == m_BikiniPanel)
            {
                return;
            }

            NGUITools.SetActive(m_CurrentPanel, false);

            NGUITools.SetActive(m_BikiniPanel, true);
            m_CurrentPanel = m_BikiniPanel;
        }

        else if (name.Contains("Item") == true)
        {
            if (m_CurrentPanel == m_ItemPanel)
            {
                return;
            }

            NGUITools.SetActive(m_CurrentPanel, false);

            NGUITools.SetActive(m_ItemPanel, true);
            m_CurrentPanel = m_ItemPanel;
        }

        else if (name.Contains("Scene") == true)
        {
            if (m_CurrentPanel == m_ScenePanel)
            {
                return;
            }

            NGUITools.SetActive(m_CurrentPanel, false);

            NGUITools.SetActive(m_ScenePanel, true);
            m_CurrentPanel = m_ScenePanel;
        }
        
        else if (name.Contains("IAP") == true)
        {
            if (m_CurrentPanel == m_IAPPanel)
            {
                return;
            }

            NGUITools.SetActive(m_CurrentPanel, false);

            NGUITools.SetActive(m_IAPPanel, true);
            m_CurrentPanel = m_IAPPanel;
        }
    }
}
