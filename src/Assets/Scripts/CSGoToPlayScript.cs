/*
 * Starts gameplay on click when no fade is running. It hides the sub panel, raises the flag that
 * blocks sub-panel buttons and begins a fade-in. When the fade-in finishes, it changes to the
 * gameplay module and starts the fade-out.
 */
using UnityEngine;

public class CSGoToPlayScript : MonoBehaviour
{
    void OnClick()
    {
        if( CSFadeUIScript.FadeType == CSFadeUIScript.FADE_TYPE.FADE_NONE )
        {
			CSPanelControllerScript.HideSubPanel();
			CSFadeUIScript.Instance.SetActiveRecursively( true );
            CSFadeUIScript.CallFadeIn( FadeInFinish );
            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.STARTGAME);
			CSCallSubPanelScript.m_IsGoToGamePlay = true;
        }
    }

    void FadeInFinish()
    {
        CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE);

        CSFadeUIScript.DestoryFadeInAction( FadeInFinish );
        CSFadeUIScript.CallFadeOut(null);      
        
		// Once the module has changed, the character-select and stage menus are destroyed if they
		// still exist.
		GameObject _go = GameObject.FindGameObjectWithTag( "CharacterSelectMenu" );
        if ( _go != null ) 
        {
            GameObject.Destroy( _go );	
        }
		
        _go = GameObject.FindGameObjectWithTag( "StageMenu" );
        if ( _go != null ) 
        {
            GameObject.Destroy( _go );	
        }
    }
}
