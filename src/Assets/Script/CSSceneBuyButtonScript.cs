/*
 * Handles purchase clicks for either one level, when m_IsLevelButton is set, or a whole theme. An
 * already unlocked level, an already bought theme, or too few coins returns without saving or
 * sound. Otherwise coins are deducted and reported to missions, and the unlock is stored. Scene
 * and coin data are then saved, missions updated, and the stage menu told to refresh through
 * ChangeLevel.
 */
using UnityEngine;

public class CSSceneBuyButtonScript : MonoBehaviour {
	public CSLevelButtonScript m_Scene;
	public CSThemeLockScript m_Theme;
	
	public bool m_IsLevelButton = true;
	
	public GameObject m_StageMenu;
	
	private void OnClick(){
		if(m_IsLevelButton){
			int index = m_Scene.m_Level - 1;
			if(CSSaveDataScript.m_ThemeSceneSaveData[(int)m_Scene.m_SceneType].m_LevelUnLock[index]){
				return;
			}else{
				CSDataBaseScript.CSSceneData data = CSDataBaseScript.GetInstance().GetSceneData(m_Scene.m_SceneType);
				// Levels with any other buy type skip the coin check and unlock without cost here.
				if(data.m_LevelDataArray[index].m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCOIN_TYPE){
					if(CSSaveDataScript.m_TotalCoins < data.m_LevelDataArray[index].m_Price){
						return;
					}else{
						CSSaveDataScript.m_TotalCoins -= data.m_LevelDataArray[index].m_Price;
						
						CSMissionScript.Instance.CountSpendCoinsRecord(data.m_LevelDataArray[index].m_Price);
					}
				}
				
				CSSaveDataScript.m_ThemeSceneSaveData[(int)m_Scene.m_SceneType].m_LevelUnLock[index] = true;
				
				// Buying during the tutorial's level-2 buy step advances the tutorial to selecting
				// that level.
				if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.BUY_TUTORIALSCENELV2){
					CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIALSCENELV2;
					CSTutorialStepScript.ChangeStep(true);
				}
			}
		}else{
			if(CSSaveDataScript.m_ThemeSceneSaveData[(int)m_Theme.m_SceneType].m_IsBuy){
				return;
			}else{
				CSDataBaseScript.CSSceneData data = CSDataBaseScript.GetInstance().GetSceneData(m_Theme.m_SceneType);
				// A theme costs its first level's price, and buying it also unlocks that first
				// level.
				if(CSSaveDataScript.m_TotalCoins < data.m_LevelDataArray[0].m_Price){
					return;
				}else{
					CSSaveDataScript.m_TotalCoins -= data.m_LevelDataArray[0].m_Price;
					
					CSMissionScript.Instance.CountSpendCoinsRecord(data.m_LevelDataArray[0].m_Price);
				}
				
				CSSaveDataScript.m_ThemeSceneSaveData[(int)m_Theme.m_SceneType].m_IsBuy = true;
				CSSaveDataScript.m_ThemeSceneSaveData[(int)m_Theme.m_SceneType].m_LevelUnLock[0] = true;
			}
		}
		
		CSSaveDataScript.SaveScene();
		CSSaveDataScript.SaveCoins();

		CSMissionScript.Instance.UpdateMission( false);
		
		if(m_IsLevelButton){
			// Only level purchases refresh the main menu's mission notification.
			GameObject MainMenu =  GameObject.FindGameObjectWithTag("MainMenu");
			if(MainMenu!=null) MainMenu.SendMessage("UpdateMissionNotification", SendMessageOptions.DontRequireReceiver);
			
			m_StageMenu.SendMessage("ChangeLevel",m_Scene.m_SceneType,SendMessageOptions.DontRequireReceiver);
		}else{
			m_StageMenu.SendMessage("ChangeLevel",m_Theme.m_SceneType,SendMessageOptions.DontRequireReceiver);
		}
		CSAudioManager.PlaySound((int)CSAudioManager.SOUNDFX_TYPE.SELECT);
	}
}
