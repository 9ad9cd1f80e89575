/*
 * Fills one theme's level-selection page from the scene database and save data. Enable activates
 * the page, then loops over the scene's level data. Each level shows either an unlocked view with
 * best rank and referee, or a grayed locked view whose buy button appears only once the
 * prerequisite level is finished. Every UI array is indexed by level, so each must be at least as
 * long as the scene's level data array.
 */
using UnityEngine;

public class CSLevelControlScript : MonoBehaviour {
	public UILabel[] m_RankText;
	public UILabel[] m_Rank;	
	public GameObject[] m_BuyButton;
	public UILabel[] m_Price;
	public GameObject[] m_LockIcon;
	public UISprite[] m_ScenePhoto;
	public UISprite[] m_RefereePhoto;
	public GameObject[] m_RankGroup;
	
	public CSRefereeButtonScript[] m_RefereeButton;
	
	public void Enable(CSGlobalDefineScript.SCENE_TYPE type) {
		this.gameObject.SetActiveRecursively(true);
		
		CSDataBaseScript.CSSceneData data = CSDataBaseScript.GetInstance().GetSceneData(type);
		// The page stays active even when no scene data exists; only the per-level setup is
		// skipped.
		if (data == null) {
			return;
		}
		
		CSSaveDataScript.CSThemeSceneSaveData saveData = CSSaveDataScript.m_ThemeSceneSaveData[(int)type];
		
		// 新手教學: 第一關已跑完, 接著買第二關
		if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV2) {
			// Marks tutorial level 1 as finished so that level 2's buy button passes the
			// prerequisite check in the loop below.
			saveData.m_IsFinishFirst[0] = true;
			CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.BUY_TUTORIALSCENELV2;
			CSTutorialStepScript.ChangeStep(true);
		}
		
		for (int i = 0; i < data.m_LevelDataArray.Length;++i) {
			// The parent of each buy button carries the level button, which receives the scene
			// type here.
			CSLevelButtonScript buttonScript = m_BuyButton[i].transform.parent.GetComponent<CSLevelButtonScript>();
			buttonScript.m_SceneType = type;
						
			CSLevelSceneSwitchScript switchScript = m_ScenePhoto[i].GetComponent<CSLevelSceneSwitchScript>();
			if(saveData.m_LevelUnLock[i]){
				// 切換成解鎖的照片
				switchScript.SwitchPhoto(data.m_SceneIconName,Color.white);
				
				m_BuyButton[i].SetActiveRecursively(false);
				m_LockIcon[i].SetActiveRecursively(false);
				m_RankGroup[i].SendMessage("SetRank",saveData.m_BestRank[i],SendMessageOptions.DontRequireReceiver);
				
				m_RankText[i].gameObject.SetActiveRecursively(false);
				m_Rank[i].gameObject.SetActiveRecursively(false);
				
				CSDataBaseScript.CSRefereeData refereeData = CSDataBaseScript.GetInstance().GetRefereeData(data.m_LevelDataArray[i].m_RefereeType);
				m_RefereePhoto[i].transform.parent.gameObject.SetActiveRecursively(true);
				m_RefereePhoto[i].spriteName = refereeData.m_RefereePhotoName;
				m_RefereeButton[i].m_RefereeType = data.m_LevelDataArray[i].m_RefereeType;
			}else{
				// 鎖起的照片
				switchScript.SwitchPhoto(data.m_SceneIconName,Color.gray);
				m_LockIcon[i].SetActiveRecursively(true);
				m_RankGroup[i].SendMessage("SetRank",CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX,SendMessageOptions.DontRequireReceiver);

				m_RankText[i].gameObject.SetActiveRecursively(false);
				m_Rank[i].gameObject.SetActiveRecursively(false);
				
				// m_PreSceneLevel is 1-based: a value of 1 checks m_IsFinishFirst[0].
				if(saveData.m_IsFinishFirst[data.m_LevelDataArray[i].m_PreSceneLevel - 1]){
					m_BuyButton[i].SetActiveRecursively(true);
					m_Price[i].text = data.m_LevelDataArray[i].m_Price.ToString();
				}else{
					m_BuyButton[i].SetActiveRecursively(false);
				}
				
				m_RefereePhoto[i].transform.parent.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public void Disable() {
		this.gameObject.SetActiveRecursively(false);	
	}
}
