/*
 * Handles clicks on one menu button whose role is chosen by m_ButtonType. OnClick ignores the tap
 * while a screen fade or a menu fade is running. Otherwise it opens the matching sub-panel,
 * advances the tutorial or opens the mail composer, and then plays the click sound. For the two
 * store types, OnPress tints up to three sprites yellow and OnClick turns them back to white.
 */
using UnityEngine;

public class CSAccessoryButtonScript : MonoBehaviour
{
    public enum BUTTON_TYPE
    {
        MISSION,
        BULLETIN,
        CREDIT,
        OPTION,
        IAP,
        COIN_IAP,
        MAIL
    }
    
    public BUTTON_TYPE m_ButtonType;
    public UISprite m_ChangeTarget;
    public UISprite m_ChangeTarget2;
    public UISprite m_ChangeTarget3;
    protected CSGlobalDefineScript.GAMEMODULE_TYPE m_ChangeModule;

    void OnClick ()
    {
        // Both guards return before the sound, so a tap during any transition has no effect at
        // all.
        if( CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADE_NONE )
            return;
        if( CSPanelControllerScript.IsMenuFading )
            return;
        
        if( m_ButtonType == BUTTON_TYPE.BULLETIN )
        {
        }
        else if( m_ButtonType == BUTTON_TYPE.CREDIT )
        {
            CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.CREDIT_PANEL);
        }
        else if( m_ButtonType == BUTTON_TYPE.MISSION )
        {
            // The saved step is advanced to GET_MISSIONREWARD before ChangeStep runs and before
            // the mission panel opens, so both see the new step.
            if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_MISSION_BUTTON)
            {
                CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.GET_MISSIONREWARD;
                CSTutorialStepScript.ChangeStep(true);
            }
            CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.MISSION_PANEL);
        }
        else if( m_ButtonType == BUTTON_TYPE.OPTION )
        {
            CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.SETTING_PANEL);
        }
		else if( m_ButtonType == BUTTON_TYPE.IAP )
		{
            // This resets the yellow tint from OnPress. It happens before the panel check, so the
            // colour is restored even when the store is already open.
            if( m_ChangeTarget )
			    m_ChangeTarget.color = Color.white;
            if( m_ChangeTarget2 )
                m_ChangeTarget2.color = Color.white;
            if( m_ChangeTarget3 )
                m_ChangeTarget3.color = Color.white;

            // The name test skips reopening the store that is already showing. "IAPCoinStore" does
            // not contain "IAPStore", so tapping this button from the coin store still opens the
            // IAP panel.
            if (CSPanelControllerScript.CurrentPanel == null || !CSPanelControllerScript.CurrentPanel.name.Contains("IAPStore") )
		    {
                CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.IAP_PANEL);
            }
		}
		else if( m_ButtonType == BUTTON_TYPE.COIN_IAP )
		{
            if( m_ChangeTarget )
			    m_ChangeTarget.color = Color.white;
            if( m_ChangeTarget2 )
                m_ChangeTarget2.color = Color.white;
            if( m_ChangeTarget3 )
                m_ChangeTarget3.color = Color.white;

            if (CSPanelControllerScript.CurrentPanel == null || !CSPanelControllerScript.CurrentPanel.name.Contains("IAPCoinStore") )
		    {
			    CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.IAPCOIN_PANEL);
            }
		}
        else if( m_ButtonType == BUTTON_TYPE.MAIL )
        {
            CSEtcerateEventHandler.Instance.showMailComposer();
        }
        
        CSAudioManager.PlaySound(CSAudioManager.SOUNDIDX.CLICKSOUND);
    }
    
	void OnPress()
	{
		// Only the two store button types react to press. Their tint is cleared in OnClick.
		if( m_ButtonType == BUTTON_TYPE.IAP || m_ButtonType == BUTTON_TYPE.COIN_IAP )
		{
            if( m_ChangeTarget )
                m_ChangeTarget.color = Color.yellow;
            if( m_ChangeTarget2 )
                m_ChangeTarget2.color = Color.yellow;
            if( m_ChangeTarget3 )
                m_ChangeTarget3.color = Color.yellow;
		}
	}
    
    void FinishFadeOut()
    {
        // The module is switched first. This callback is then removed from the fade-in action so
        // it does not fire again, and a 0.5 s fade-out starts.
        CSModuleSystemInterface.Instance.ChangeModule((int)m_ChangeModule);
        CSFadeUIScript.DestoryFadeInAction(FinishFadeOut);
        CSFadeUIScript.CallFadeOut(null, 0.5f);
    }
}
