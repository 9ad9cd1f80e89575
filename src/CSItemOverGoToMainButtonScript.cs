using UnityEngine;

public class CSItemOverGoToMainButtonScript : MonoBehaviour 
{
	void OnClick() 
    {
        if (CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADETYPE_NONE)
        {
            return;
        }

        Time.timeScale = 1;
        CSFadeUIScript.Instance.SetActiveRecursively(true);
        CSFadeUIScript.CallFadeIn(FinishForHome, 1.0f );
        CSAudioManager.PlaySound(CSGlobalDefineScript.SoundEffectIndex.Bet);
	
	}

    private void FinishForHome()
    {
        CSModuleSystemInterface.Instance.ChangeModule(CSModuleSystem.MODULE_TYPE.SELECT);
        CSMainMenuControlScript.SetOpenStageMenu();
        CSFadeUIScript.DestoryFadeInAction(FinishForHome);
        CSFadeUIScript.CallFadeOut(null, 0.5f);
    }

}
