/*
 * Turns a click on a level button into opening the character-select menu for that level. Update
 * enables the button only at the tutorial steps SELECT_TUTORIAL_SCENELV1, SELECT_TUTORIALSCENELV2
 * or END, and disables it at every other step. OnClick reads the scene from
 * CSSelectScript.m_SelectScene and stores this level back into it. It then either follows the
 * tutorial path, or checks purchase and unlock state before building the menu. m_Level is 1-based
 * throughout, so level 1 reads index 0 of the level and unlock arrays.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSLevelButtonScript : MonoBehaviour {
	public CSGlobalDefineScript.SCENE_TYPE m_SceneType;
	
	public int m_Level;
	
	public GameObject m_CharacterSelectMenu;
	
	/// <summary>
	/// Runs every frame, so the enabled state follows tutorial step changes without any other call.
	/// </summary>
	void Update(){
		if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_SCENELV1 
			|| CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIALSCENELV2
			|| CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END ){
			UIButton button = GetComponent<UIButton>();
			button.isEnabled = true;
		}else{
			UIButton button = GetComponent<UIButton>();
			button.isEnabled = false;
		}
	}
	
	/// <summary>
	/// Sets the referee for the chosen level, clones the character menu prefab under the stage
	/// menu's parent, links it back to the stage menu, and starts its fade-in. The tutorial path
	/// calls this and so skips the purchase and unlock checks.
	/// </summary>
	private void SelectLevel(){
		CSDataBaseScript.CSSceneData data = CSDataBaseScript.GetInstance().GetSceneData(m_SceneType);
		CSSelectScript.SelectReferee = data.m_LevelDataArray[m_Level - 1].m_RefereeType;
		GameObject characterMenu = (GameObject)Instantiate(m_CharacterSelectMenu, Vector3.zero, Quaternion.identity);
		GameObject stageMenu = GameObject.FindGameObjectWithTag("StageMenu");
		
		characterMenu.transform.parent = stageMenu.transform.parent;
		// Local position and scale are set after reparenting so they are relative to the new
		// parent.
		characterMenu.transform.localPosition = new Vector3(0,1500,30);
		characterMenu.transform.localScale = Vector3.one;
		CSCharacterSelectMenuControlScript characterMenuScript = characterMenu.GetComponent<CSCharacterSelectMenuControlScript>();
		
		characterMenuScript.PreMenu = stageMenu;
		
		characterMenu.SendMessage("FadeIn");
		CSPanelControllerScript.HideSubPanel();
		CSAudioManager.PlaySound((int)CSAudioManager.SOUNDFX_TYPE.SELECT);
	}
	
	private void OnClick(){
		// m_SceneType is overwritten from the global selection on every click, replacing any value
		// assigned from outside.
		m_SceneType = CSSelectScript.m_SelectScene.m_SceneType;
		CSSelectScript.m_SelectScene.m_SceneLevel = m_Level;
		
		if(m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL){
			// Only the level matching the current tutorial step responds; other clicks in the
			// tutorial scene do nothing, not even the fail sound.
			if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_SCENELV1 && m_Level == 1){
				SelectLevel();
				
				CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_BIKINISTORE;
				CSTutorialStepScript.ChangeStep(true);
			}else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIALSCENELV2 && m_Level == 2){
				SelectLevel();
				
				CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_BIKINISTORE2;
				CSTutorialStepScript.ChangeStep(true);
			}
		}else{
			// Any of these blocks the menu: no prefab assigned, a screen or menu fade in progress,
			// the theme not bought, or this level still locked.
			if(m_CharacterSelectMenu == null || CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADE_NONE || CSPanelControllerScript.IsMenuFading || CSSaveDataScript.m_ThemeSceneSaveData[(int)m_SceneType].m_IsBuy == false || CSSaveDataScript.m_ThemeSceneSaveData[(int)m_SceneType].m_LevelUnLock[m_Level - 1] == false)
			{
				// 防止上拉特色报错
				CSAudioManager.PlaySound((int)CSAudioManager.SOUNDFX_TYPE.FAIL);
				return;
			}
			
			CSDataBaseScript.CSSceneData data = CSDataBaseScript.GetInstance().GetSceneData(m_SceneType);
			CSSelectScript.SelectReferee = data.m_LevelDataArray[m_Level - 1].m_RefereeType;
			GameObject characterMenu = (GameObject)Instantiate(m_CharacterSelectMenu, Vector3.zero, Quaternion.identity);
			GameObject stageMenu = GameObject.FindGameObjectWithTag("StageMenu");
			
			characterMenu.transform.parent = stageMenu.transform.parent;
			characterMenu.transform.localPosition = new Vector3(0,1500,30);
			characterMenu.transform.localScale = Vector3.one;
			CSCharacterSelectMenuControlScript characterMenuScript = characterMenu.GetComponent<CSCharacterSelectMenuControlScript>();
			
			characterMenuScript.PreMenu = stageMenu;
			
			characterMenu.SendMessage("FadeIn");
			CSPanelControllerScript.HideSubPanel();
			CSAudioManager.PlaySound((int)CSAudioManager.SOUNDFX_TYPE.SELECT);
		}	
	}
}
