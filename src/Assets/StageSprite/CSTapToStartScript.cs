/*
 * Forwards taps to the main menu's slide toggle, ignoring them while a screen fade or menu slide
 * runs or when no menu is assigned.
 */
using UnityEngine;

public class CSTapToStartScript : MonoBehaviour
{
    public CSMainMenuControlScript m_MainMenuControlScript;

    void OnClick()
    {
        if (CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADE_NONE)
            return;

        if (CSPanelControllerScript.IsMenuFading)
            return;

        if (m_MainMenuControlScript == null)
            return;

        m_MainMenuControlScript.MainButtonFadeInOut();
    }
}
