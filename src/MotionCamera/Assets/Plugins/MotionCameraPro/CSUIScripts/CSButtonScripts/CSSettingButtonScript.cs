/*
 * Handles the settings menu's buttons. Clicks are ignored while a screen fade or menu transition
 * runs; otherwise the button type picks an analytics event and an action, and every accepted click
 * plays the click sound.
 */
using UnityEngine;

public class CSSettingButtonScript : MonoBehaviour
{
    public enum BUTTON_TYPE
    {
        COLLECT,
        CREDIT,
        BULLENTIN,
        FACEBOOK
    }

    public BUTTON_TYPE m_ButtonType;

    void OnClick()
    {
		if (CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADE_NONE)
			return;

		if (CSPanelControllerScript.IsMenuFading)
			return;

        if (m_ButtonType == BUTTON_TYPE.BULLENTIN)
        {
            CSFlurryEventHandler.Instance.Announce_Clicked();

            // The announcement view opens only for a non-empty URL, but the event is logged either
            // way.
            if(CSSaveDataScript.m_AnnounceUrl != null && CSSaveDataScript.m_AnnounceUrl.Length > 0)
            {
                EtceteraAndroid.showWebView(CSSaveDataScript.m_AnnounceUrl);
            }
        }
        else if (m_ButtonType == BUTTON_TYPE.CREDIT)
        {
            CSFlurryEventHandler.Instance.Credit_Clicked();

            CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.CREDIT_PANEL);
        }
        else if (m_ButtonType == BUTTON_TYPE.FACEBOOK)
        {
            // Link type 1 is set before the Facebook panel opens; the result screen's upload path
            // sets 2.
            CSFacebookEventHandler.Instance.m_Fblink_type = 1;
            CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.FACEBOOK_PANEL);
        }

        // COLLECT has no branch, so it only plays the sound.
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
    }
}
