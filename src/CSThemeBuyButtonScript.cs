/*
 * Buy button for a locked theme. CSThemeGroupScript sends Initial with the scene type. OnClick
 * charges the price of the theme's first level, marks the theme bought and its first level
 * unlocked, saves everything, and sends Initial to the theme group so it redraws as bought.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSThemeBuyButtonScript : MonoBehaviour {
	
	public GameObject m_ThemeGroup;

	private CSGlobalDefineScript.SCENE_TYPE		m_SceneType;
	
	private void	Initial(CSGlobalDefineScript.SCENE_TYPE type)
	{
		m_SceneType=type;
	}
	
	private void	OnClick()
	{	
		// Clicking an already bought theme does nothing, so coins are never charged twice.
		if(CSSaveDataScript.m_ThemeSceneSaveData[(int)m_SceneType].m_IsBuy)
		{
			return;
		}
		
		CSDataBaseScript.CSSceneData sceneData=CSDataBaseScript.GetInstance().GetSceneData(m_SceneType);
		
		// The price is the m_Price of level index 0; when the coin check fails, nothing is changed
		// or saved.
		if(!CSPanelControllerScript.CheckCoinEnoughToBuySomething(sceneData.m_LevelDataArray[0].m_Price, false))
		{
			return;
		}
		
		// With a price of 500 and 1200 coins, the balance becomes 700, and 500 is recorded as
		// spent for missions.
		CSSaveDataScript.m_TotalCoins-=sceneData.m_LevelDataArray[0].m_Price;
		CSMissionScript.Instance.CountSpendCoinsRecord(sceneData.m_LevelDataArray[0].m_Price);
		CSSaveDataScript.m_ThemeSceneSaveData[(int)m_SceneType].m_IsBuy=true;
		CSSaveDataScript.m_ThemeSceneSaveData[(int)m_SceneType].m_LevelUnLock[0]=true;
		
		// Scene and coin data are saved only after all in-memory changes are made, so both saves
		// include this purchase.
		CSSaveDataScript.SaveScene();
		CSSaveDataScript.SaveCoins();
		CSMissionScript.Instance.UpdateMission(false);
		
		m_ThemeGroup.SendMessage("Initial",sceneData,SendMessageOptions.DontRequireReceiver);
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
    }
}
