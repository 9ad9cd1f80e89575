/*
 * Closes a panel on click and plays the close sound. The credit and bulletin panels return to the
 * setting panel, while every other type hides the sub panel.
 */
using UnityEngine;

public class CSPanelCloseButtonScript : MonoBehaviour 
{
    public enum PANEL_TYPE
    {
        TASK,
        IAP,
        CREDIT,
        SETTING,
        BULLENTIN,
        COLLECT
    }

    public PANEL_TYPE m_Type;
    void OnClick()
    {
        if (m_Type == PANEL_TYPE.CREDIT || m_Type == PANEL_TYPE.BULLENTIN)
        {
            CSPanelControllerScript.ShowSubPanel( CSGlobalDefineScript.PANEL_TYPE.SETTING_PANEL );
        }
		else
		{
			CSPanelControllerScript.HideSubPanel();
		}
		
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.PANEL_CLOSE);

        // Closing the task panel during the TASK_COLSE tutorial step moves the tutorial on to
        // SELECT_TUTORIAL_THEME2.
        if ( m_Type == PANEL_TYPE.TASK )
        {
            if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.TASK_COLSE )
            {
                CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME2;
                CSTutorialStepScript.ChangeStep( true );
            }
        }
    }
}
