/*
 * Opens the configured sub panel on click. The click is ignored while a fade runs or while the
 * static m_IsGoToGamePlay flag, set by the play button and cleared in Start, is raised.
 */
using UnityEngine;

public class CSCallSubPanelScript : MonoBehaviour 
{
    public CSGlobalDefineScript.PANEL_TYPE m_SubPanelType;
	
	public static bool m_IsGoToGamePlay = false;
    void Start()
    {
        m_IsGoToGamePlay = false;
    }

    void OnClick()
    {
		if ( CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADE_NONE ) return;
		if ( m_IsGoToGamePlay ) return;
        CSPanelControllerScript.ShowSubPanel(m_SubPanelType);
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
    }
}
