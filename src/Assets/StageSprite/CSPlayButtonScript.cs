/*
 * Opens the stage menu from the play button. OnClick passes the request on only when no screen
 * fade, menu slide or pending direct open is in progress. OpenStageMenu, which the main menu also
 * calls directly, spawns the stage menu and advances the tutorial.
 */
using UnityEngine;

public class CSPlayButtonScript : MonoBehaviour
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
        if (CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADE_NONE)
            return;

        if (CSPanelControllerScript.IsMenuFading)
            return;

        if (CSMainMenuControlScript.m_directOpenStageMenu)
            return;

        OpenStageMenu();
    }

    /// <summary>
    /// Creates the menu as a sibling of m_MenuRoot, off screen at x -1500, gives it m_MenuRoot as
    /// the menu to return to and sends it FadeIn; the prefab must carry CSThemeControlScript.
    /// </summary>
    public void OpenStageMenu()
    {
        if (m_StageMenu == null)
            return;

        CSPanelControllerScript.HideSubPanel();
        m_StageMenuInstance = Instantiate(m_StageMenu, Vector3.zero, Quaternion.identity) as GameObject;
        
        m_StageMenuInstance.transform.parent = m_MenuRoot.transform.parent;
        m_StageMenuInstance.transform.localPosition = new Vector3(-1500.0f, 0, 30.0f);
        m_StageMenuInstance.transform.localScale = Vector3.one;

        CSThemeControlScript script = m_StageMenuInstance.GetComponent<CSThemeControlScript>();
        script.PreMenu = m_MenuRoot;

        m_StageMenuInstance.SendMessage("FadeIn");
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);

        // The first press-play step moves to theme selection, and the second moves to the mission
        // button.
        if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST)
        {
            CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME;
            CSTutorialStepScript.ChangeStep(true);
        }
        else if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND)
        {
            CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_MISSION_BUTTON;
            CSTutorialStepScript.ChangeStep(true);
        }
    }
    
}
