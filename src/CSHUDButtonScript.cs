/*
 * Handles the in-game HUD buttons, choosing behaviour by a substring of the button object's name.
 * Pause and Replay toggle the pause panel and time scale. Home and Retry, accepted only when no
 * fade is running, log the stage end, stop the sliding player and fade out. Then FinishForHome or
 * FinishForRetry switches module and fades back in.
 */
using System;
using UnityEngine;

public class CSHUDButtonScript : MonoBehaviour 
{
	private void OnClick()
	{
		// Checks run in order, so a name containing "Pause" wins over any later match.
		if(gameObject.name.Contains("Pause"))
		{
			GameObject tmpCurrentModule = CSModuleSystemInterface.Instance.CurrentModule();
			CSGamePlayModule tmpGameplayScript = tmpCurrentModule.GetComponent<CSGamePlayModule>();
			// Pause works only in a module with CSGamePlayModule and not after the slide has
			// finished; otherwise the click only plays the click sound.
			if(tmpGameplayScript != null)
			{
				if(tmpGameplayScript.PlayType != CSGamePlayModule.PLAY_TYPE.SLIDING_FINISH)
				{
					CSHUDScript.EnablePause(true);
					// Time scale 0 freezes gameplay; Replay, Home and Retry all restore it to 1.
					Time.timeScale = 0.0f;
				}
			}
		}
		else if(gameObject.name.Contains("Replay"))
		{
			CSHUDScript.EnablePause(false);
			Time.timeScale = 1.0f;
		}
		else if(gameObject.name.Contains("Home"))
		{
			if(CSFadeUIScript.FadeType == CSFadeUIScript.FADE_TYPE.FADE_NONE)
			{
				// Same stage id as the fail screen: scene type minus 3 plus level.
				int number = (int)CSSelectScript.m_SelectScene.m_SceneType - 3;
				int level = CSSelectScript.m_SelectScene.m_SceneLevel;
			
				CSFlurryEventHandler.Instance.Stage_End(number + level, "PauseHome", CSSaveDataScript.m_GameplayMaxCombo, CSSaveDataScript.m_GameplayCoins, CSSaveDataScript.m_GameplayScore);
			
				Time.timeScale = 1.0f;				
				CSSlidingScript tmpSlidingScript = GameObject.FindGameObjectWithTag("GamePlayer").GetComponent<CSSlidingScript>();
				// The player is stopped before fading, so it does not keep moving during the
				// one-second fade.
				tmpSlidingScript.Stop();
				
				CSFadeUIScript.Instance.SetActiveRecursively(true);
				CSFadeUIScript.CallFadeIn(FinishForHome, 1.0f);
				CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.PANEL_CLOSE);
			}
		}
		else if(gameObject.name.Contains("Retry"))
		{
			if(CSFadeUIScript.FadeType == CSFadeUIScript.FADE_TYPE.FADE_NONE)
			{
				int number = (int)CSSelectScript.m_SelectScene.m_SceneType - 3;
				int level = CSSelectScript.m_SelectScene.m_SceneLevel;
				
				CSFlurryEventHandler.Instance.Stage_End(number + level, "PauseRetry", CSSaveDataScript.m_GameplayMaxCombo, CSSaveDataScript.m_GameplayCoins, CSSaveDataScript.m_GameplayScore);
				
				Time.timeScale = 1.0f;				
				CSSlidingScript tmpSlidingScript = GameObject.FindGameObjectWithTag("GamePlayer").GetComponent<CSSlidingScript>();
				tmpSlidingScript.Stop();
				
				CSFadeUIScript.Instance.SetActiveRecursively(true);
				CSFadeUIScript.CallFadeIn(FinishForRetry, 1.0f);
				CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.PANEL_CLOSE);
			}
		}
		
		// Runs for every click, so Home and Retry play both the close and the click sound.
		CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
	}
	
	private void FinishForHome()
	{
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE);
		CSMainMenuControlScript.SetOpenStageMenu(); // add this for gobled closed menu then enter main menu directly show it.
		CSFadeUIScript.DestoryFadeInAction(FinishForHome);//when next call dojob , does not auto dead
		CSFadeUIScript.CallFadeOut(null, 0.5f);
	}
	
	/// <summary>
	/// Same routing as the fail screen's Retry: gameplay only with ITEMBOTHHAVE, else the item-over
	/// module.
	/// </summary>
	private void FinishForRetry()
	{
		if(CSItemOverControlScript.IsItemOver() == CSItemOverControlScript.ITEMOVER_TYPE.ITEMBOTHHAVE)
		{
			CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE);
		}
		else
		{
			CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.ITEMOVER_MODULE);
		}
		CSFadeUIScript.DestoryFadeInAction(FinishForRetry);
		CSFadeUIScript.CallFadeOut(null, 0.5f);
	}
}
