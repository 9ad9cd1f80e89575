/*
 * Panel shown in place of the level list for a theme that is not bought. It displays the theme's
 * blurred photo tinted gray and shows the buy button with the first level's price only once the
 * prerequisite level is finished.
 */
using UnityEngine;

public class CSThemeLockScript : MonoBehaviour {
	
	public UISprite m_ScenePhoto;
	
	public UILabel m_ScenePrice;
	
	public GameObject m_BuyButton;
	
	public CSGlobalDefineScript.SCENE_TYPE m_SceneType;
	
	/// <summary>
	/// Activates the panel before loading data. If no scene data exists for the type, the panel
	/// stays active with its previous contents.
	/// </summary>
	public void Enable(CSGlobalDefineScript.SCENE_TYPE type)
	{
		gameObject.SetActiveRecursively(true);
		
		m_SceneType=type;
		
		CSDataBaseScript.CSSceneData sceneData=CSDataBaseScript.GetInstance().GetSceneData(type);
        if (sceneData == null)
        {
            return;
        }
		CSSaveDataScript.CSThemeSceneSaveData themeData=CSSaveDataScript.m_ThemeSceneSaveData[(int)sceneData.m_LevelDataArray[0].m_PreSceneType];
		// m_PreSceneLevel is 1-based, so level 1 checks index 0 of the prerequisite scene's
		// first-finish flags.
		if(themeData.m_IsFinishFirst[sceneData.m_LevelDataArray[0].m_PreSceneLevel-1])
		{
			m_BuyButton.SetActiveRecursively(true);
			m_ScenePrice.text=sceneData.m_LevelDataArray[0].m_Price.ToString();
		}
		else
		{
			m_BuyButton.SetActiveRecursively(false);
		}
		CSLevelSceneSwitchScript temp=m_ScenePhoto.GetComponent<CSLevelSceneSwitchScript>();
		// The photo name is the scene icon name with "Blur" appended, shown in gray.
		temp.SwitchPhoto(sceneData.m_SceneIconName+"Blur",Color.gray);
	}
	
	public void Disable()
	{
		gameObject.SetActiveRecursively(false);
	}
}
