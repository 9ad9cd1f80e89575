/*
 * Handles the Home and Retry buttons on the stage-failed screen. A click is accepted only while no
 * screen fade is running. OnClick logs the stage end, picks the target module into m_ChangeModule
 * and starts a one-second fade. FinishFadeOut runs when that fade completes: it switches module,
 * drops itself from the fade callbacks and fades back in.
 */
using UnityEngine;

public class CSFailButtonScript : MonoBehaviour 
{
	public enum FAILBUTTON_TYPE
	{
		HOME,
		RETRY,
	}
	
	public FAILBUTTON_TYPE m_ButtonType = FAILBUTTON_TYPE.HOME;
	
	public CSFailControlScript m_FailControlScript;
	
	/// <summary>
	/// Stored because the fade callback takes no arguments, so the chosen module must outlive
	/// OnClick.
	/// </summary>
	protected CSGlobalDefineScript.GAMEMODULE_TYPE m_ChangeModule;
	
	private void OnClick()
	{
		if(CSFadeUIScript.FadeType == CSFadeUIScript.FADE_TYPE.FADE_NONE)
		{
			Time.timeScale = 1.0f;
			CSFadeUIScript.Instance.SetActiveRecursively(true);
			if(m_ButtonType == FAILBUTTON_TYPE.HOME)
			{
				// Stage id sent to analytics is scene type minus 3 plus level, e.g. type value 5,
				// level 2 gives 4.
				int number = (int)CSSelectScript.m_SelectScene.m_SceneType - 3;
				int level = CSSelectScript.m_SelectScene.m_SceneLevel;
				
				CSFlurryEventHandler.Instance.Stage_End(number + level, "DeadHome", CSSaveDataScript.m_GameplayMaxCombo, CSSaveDataScript.m_GameplayCoins, CSSaveDataScript.m_GameplayScore);
				
				m_ChangeModule = CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE;
			}
			else if(m_ButtonType == FAILBUTTON_TYPE.RETRY)
			{
				int number = (int)CSSelectScript.m_SelectScene.m_SceneType - 3;
				int level = CSSelectScript.m_SelectScene.m_SceneLevel;
			
				CSFlurryEventHandler.Instance.Stage_End(number + level, "DeadRetry", CSSaveDataScript.m_GameplayMaxCombo, CSSaveDataScript.m_GameplayCoins, CSSaveDataScript.m_GameplayScore);
				
				// Retry goes straight to gameplay only when the item check reports ITEMBOTHHAVE;
				// otherwise it routes through the item-over module.
				if(CSItemOverControlScript.IsItemOver() == CSItemOverControlScript.ITEMOVER_TYPE.ITEMBOTHHAVE)
				{
					m_ChangeModule = CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE;
				}
				else
				{
					m_ChangeModule = CSGlobalDefineScript.GAMEMODULE_TYPE.ITEMOVER_MODULE;
				}
			}
			
			// The angel view camera and light must be restored before the module changes.
			m_FailControlScript.HideAngel3DModel();
			
			CSFadeUIScript.CallFadeIn(FinishFadeOut, 1.0f);
			CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
		}
	}
	
	private void FinishFadeOut()
	{
		CSModuleSystemInterface.Instance.ChangeModule((int)m_ChangeModule);
		if(m_ChangeModule == CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE)
		{
			CSMainMenuControlScript.SetOpenStageMenu(); // add this for gobled closed menu then enter main menu directly show it.
		}
		CSFadeUIScript.DestoryFadeInAction(FinishFadeOut);//when next call dojob , does not auto dead
		CSFadeUIScript.CallFadeOut(null, 0.5f);
	}
}
