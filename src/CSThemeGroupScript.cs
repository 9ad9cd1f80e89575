/*
 * Sets up one theme entry in the theme list and opens its level menu when clicked. Initial puts
 * the entry in one of three states from the save data: bought (enabled), purchasable (grayed out,
 * buy button with price), or locked (grayed out, lock group). The tutorial theme is always
 * enabled. OnClick loads the level menu prefab under the UI anchor, sends it FadeIn with this
 * entry's scene type, and advances tutorial steps where they apply.
 */
using UnityEngine;

public class CSThemeGroupScript : MonoBehaviour {
	
	public UIButton m_ThemeButton;
	
	public GameObject m_LockGroup;
	
	public UILabel m_ThemeName;
	
	public GameObject m_BuyButton;
	
	public UILabel m_Price;
	
	public UISprite m_ThemeIcon;
	
	protected CSDataBaseScript.CSSceneData	m_SceneData;
	
	private void	Initial(CSDataBaseScript.CSSceneData scenedata)
	{
		m_SceneData=scenedata;
		
		// The tutorial entry skips all save-data checks, always uses sprite UIScenes_01, and
		// returns before the prerequisite lookup.
		if(scenedata.m_SceneType==CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL)
		{
			m_ThemeName.text=m_SceneData.m_SceneNameCHT;
			m_ThemeButton.isEnabled=true;
			m_BuyButton.SetActiveRecursively(false);
			m_LockGroup.SetActiveRecursively(false);
			m_ThemeIcon.color=Color.white;
			m_ThemeIcon.spriteName="UIScenes_01";
			m_ThemeIcon.transform.localScale=new Vector3(m_ThemeIcon.GetAtlasSprite().inner.width*2,m_ThemeIcon.GetAtlasSprite().inner.height*2,0);
			return;
		}
		
		// The prerequisite level number is 1-based: m_PreSceneLevel 3 checks m_IsFinishFirst[2] of
		// the prerequisite scene.
		int preScene=(int)(m_SceneData.m_LevelDataArray[0].m_PreSceneType);
		int preLevel=m_SceneData.m_LevelDataArray[0].m_PreSceneLevel;
		
		m_ThemeName.text=m_SceneData.m_SceneNameCHT;
		if(CSSaveDataScript.m_ThemeSceneSaveData[(int)(scenedata.m_SceneType)].m_IsBuy)
		{
			m_ThemeButton.isEnabled=true;
			m_BuyButton.SetActiveRecursively(false);
			m_LockGroup.SetActiveRecursively(false);
			m_ThemeIcon.color=Color.white;
		}
		else if(CSSaveDataScript.m_ThemeSceneSaveData[preScene].m_IsFinishFirst[preLevel-1])
		{
			m_ThemeIcon.color=Color.gray;
			m_ThemeButton.isEnabled=false;
			m_BuyButton.SetActiveRecursively(true);
			m_BuyButton.SendMessage("Initial",scenedata.m_SceneType);
			m_LockGroup.SetActiveRecursively(false);
			m_Price.text=scenedata.m_LevelDataArray[0].m_Price.ToString();
		}
		else
		{
			m_ThemeIcon.color=Color.gray;
			m_ThemeButton.isEnabled=false;
			m_BuyButton.SetActiveRecursively(false);
			m_LockGroup.SetActiveRecursively(true);
		}
				
		// A scene type matching none of these branches keeps whatever sprite name the icon already
		// had.
		if(m_SceneData.m_SceneType==CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA)
		{
			m_ThemeIcon.spriteName="UIScenes_01";
		}
		else if(m_SceneData.m_SceneType==CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK)
		{
			m_ThemeIcon.spriteName="UIScenes_03";
		}
		else if(m_SceneData.m_SceneType==CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE)
		{
			m_ThemeIcon.spriteName="UIScenes_04";
		}
		else if(m_SceneData.m_SceneType==CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC)
		{
			m_ThemeIcon.spriteName="UIScenes_02";
		}
		// Sizes the icon to twice the inner width and height of its atlas sprite, so this must run
		// after spriteName is set.
		m_ThemeIcon.transform.localScale=new Vector3(m_ThemeIcon.GetAtlasSprite().inner.width*2,m_ThemeIcon.GetAtlasSprite().inner.height*2,0);
	}
	
	private void	OnClick()
	{	
		// An object tagged "LevelMenu" already being open makes the click do nothing, which
		// prevents stacking a second level menu.
		GameObject temp=GameObject.FindGameObjectWithTag("LevelMenu");
		if(temp!=null)
		{
			return;
		}
		
		GameObject anchor=GameObject.FindGameObjectWithTag("UIAnchor");
		
		GameObject bg=Resources.Load("UI/LevelMenu_Last",typeof(GameObject)) as GameObject;
		GameObject newOBJ=Instantiate(bg,Vector3.zero,Quaternion.identity) as GameObject;
		if(newOBJ!=null)
		{
			// Parenting happens after Instantiate at the world origin, so local position (0,0,10)
			// and unit scale are set afterwards.
			newOBJ.transform.parent=anchor.transform;
			newOBJ.transform.localPosition=new Vector3(0,0,10);
			newOBJ.transform.localScale=Vector3.one;
			newOBJ.SendMessage("FadeIn",m_SceneData.m_SceneType);
		}
		
		// Clicking the tutorial theme at SELECT_TUTORIAL_THEME moves on to VIEW_REFEREE, and at
		// SELECT_TUTORIAL_THEME2 moves on to TUTORIAL_LV2; at any other step the tutorial is
		// untouched.
		if(m_SceneData.m_SceneType==CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL && CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME)
		{
			CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.VIEW_REFEREE;
			CSTutorialStepScript.ChangeStep(true);
		}
		else if(m_SceneData.m_SceneType==CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL && CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME2)
		{
			CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV2;
			CSTutorialStepScript.ChangeStep(true);
		}
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
    }
}
