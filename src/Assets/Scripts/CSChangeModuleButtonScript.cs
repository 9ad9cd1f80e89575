/*
 * On click, stores the target module and starts a fade-in. When the fade-in finishes, the module
 * is changed and a fade-out begins. Clicks made during any fade are ignored.
 */
using UnityEngine;

public class CSChangeModuleButtonScript : MonoBehaviour 
{
    public enum BUTTON_TYPE
    { 
        NONE,
        PLAY_BUTTON,
        STORE_BUTTON
    };
    public CSGlobalDefineScript.GAMEMODULE_TYPE m_ModuleID;
    public BUTTON_TYPE m_ButtonType;
    /// <summary>
    /// Static, so FadeInFinish reads the module of the most recent click whichever button instance
    /// handles the callback.
    /// </summary>
    protected static CSGlobalDefineScript.GAMEMODULE_TYPE s_NextModuleID = CSGlobalDefineScript.GAMEMODULE_TYPE.INITIAL_MODULE;

    void OnClick()
    {
		if ( CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADE_NONE ) return;
		
        s_NextModuleID = m_ModuleID;
		
		if ( CSFadeUIScript.FadeType == CSFadeUIScript.FADE_TYPE.FADE_NONE )
        {
            CSFadeUIScript.Instance.SetActiveRecursively( true );
            CSFadeUIScript.CallFadeIn( FadeInFinish );
        }
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
    }

    void FadeInFinish()
    {
        CSModuleSystemInterface.Instance.ChangeModule((int)s_NextModuleID);

        // The handler is passed to DestoryFadeInAction before the fade-out starts.
        CSFadeUIScript.DestoryFadeInAction( FadeInFinish );
        CSFadeUIScript.CallFadeOut(null);
    }
}
