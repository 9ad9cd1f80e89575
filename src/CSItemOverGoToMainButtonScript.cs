/*
 * Returns from the item-over screen to the main menu with the stage menu open. Clicks during any
 * fade are ignored. Otherwise time is unpaused and the screen fades in over 1 s. FinishForHome
 * then switches module, passes itself to DestoryFadeInAction and fades out over 0.5 s.
 */
using UnityEngine;

public class CSItemOverGoToMainButtonScript : MonoBehaviour 
{
	void OnClick() 
    {
        if (CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADE_NONE)
        {
            return;
        }

        Time.timeScale = 1;
        CSFadeUIScript.Instance.SetActiveRecursively(true);
        CSFadeUIScript.CallFadeIn(FinishForHome, 1.0f );
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
	
	}

    private void FinishForHome()
    {
        CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE);
        CSMainMenuControlScript.SetOpenStageMenu();
        CSFadeUIScript.DestoryFadeInAction(FinishForHome);
        CSFadeUIScript.CallFadeOut(null, 0.5f);
    }

}
