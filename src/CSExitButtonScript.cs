/*
 * Handles the exit button's clicks using the shared static state in CSPanelControllerScript. An
 * open sub-panel is closed first. Otherwise the menu object for the current menu type is found by
 * tag and told to fade out.
 */
using UnityEngine;

public class CSExitButtonScript : MonoBehaviour
{
    public GameObject m_MenuRoot;

    void OnClick()
    {
        // Clicks during a menu fade are ignored and play no sound.
        if( CSPanelControllerScript.IsMenuFading )
            return;
        if( CSPanelControllerScript.CurrentPanel != null )
        {
            CSPanelControllerScript.HideSubPanel();
            // Returning here closes only the sub-panel and skips the click sound.
            return;
        }
        else
        {
            if (CSPanelControllerScript.MenuType == CSPanelControllerScript.MENU_TYPE.THEME_MENU)
            {
                GameObject lobjStageMenu = GameObject.FindGameObjectWithTag("StageMenu");
                if (lobjStageMenu != null)
                    lobjStageMenu.SendMessage("FadeOut");
            }
            else if (CSPanelControllerScript.MenuType == CSPanelControllerScript.MENU_TYPE.LEVEL_MENU)
            {
                GameObject lobjLevelMenu = GameObject.FindGameObjectWithTag("LevelMenu");
                if (lobjLevelMenu != null)
                    lobjLevelMenu.SendMessage("FadeOut");
            }
            else if (CSPanelControllerScript.MenuType == CSPanelControllerScript.MENU_TYPE.SELECT_MENU)
            {
                GameObject lobjSelectMenu = GameObject.FindGameObjectWithTag("CharacterSelectMenu");
                if (lobjSelectMenu != null)
                {
                    // The select menu also gets its sub-panel hidden and its buttons moved before
                    // fading.
                    CSPanelControllerScript.HideSubPanel();
                    lobjSelectMenu.SendMessage("MaxButtonMove");
                    lobjSelectMenu.SendMessage("FadeOut");
                }
            }
        }
        // Reached even when no tagged menu object is found or the menu type matches no branch.
        CSAudioManager.PlaySound(CSAudioManager.SOUNDIDX.CLICKSOUND);
    }
}
