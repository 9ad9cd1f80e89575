/*
 * Sets up one level tile of a scene and opens the character select menu when the tile is clicked.
 * Initial picks the scene sprite by type, writes the level number and reads
 * CSSaveDataScript.m_ThemeSceneSaveData for that scene and level. An unlocked tile shows white and
 * keeps its button enabled, and its rank widgets hide when the saved best rank is RANK_MAX. A
 * locked tile shows the lock icon and buy button, a dark tint and a disabled UIButton. OnClick
 * writes the tile's scene and level into the shared CSSelectScript.m_SelectScene, then creates the
 * menu beside the object tagged StageMenu and sends it FadeIn.
 */
using UnityEngine;

public class CSSceneLevelScript : MonoBehaviour 
{
	
	public UIPanel[] m_Panels = new UIPanel[4];
	
	public GameObject m_BG;
	public GameObject m_LevelNumber;
	public GameObject m_LevelText;
	public GameObject m_RankText;
	public GameObject m_Rank;
	public GameObject m_LockIcon;
	public GameObject m_Scene;
	public GameObject m_BuyButton;
	
	public GameObject m_CharacterSelectMenu;
	
	protected int m_Level;
	protected CSGlobalDefineScript.SCENE_TYPE m_SceneType;
	
	/// <summary>
	/// Keeps each widget's x and y and sets its z: the scene sprite at -1, the lock icon and labels
	/// at -2, and the background at 0.
	/// </summary>
	void InitialPosition()
	{
		m_Scene.transform.localPosition = new Vector3(m_Scene.transform.localPosition.x, m_Scene.transform.localPosition.y, -1);		
		m_LockIcon.transform.localPosition = new Vector3(m_LockIcon.transform.localPosition.x, m_LockIcon.transform.localPosition.y, -2);
		m_Rank.transform.localPosition = new Vector3(m_Rank.transform.localPosition.x, m_Rank.transform.localPosition.y, -2);
		m_RankText.transform.localPosition = new Vector3(m_RankText.transform.localPosition.x, m_RankText.transform.localPosition.y, -2);
		m_LevelText.transform.localPosition = new Vector3(m_LevelText.transform.localPosition.x, m_LevelText.transform.localPosition.y, -2);
		m_LevelNumber.transform.localPosition = new Vector3(m_LevelNumber.transform.localPosition.x, m_LevelNumber.transform.localPosition.y, -2);
		m_BG.transform.localPosition = new Vector3(m_BG.transform.localPosition.x, m_BG.transform.localPosition.y, 0);
	}
	
	public void Initial(CSGlobalDefineScript.SCENE_TYPE type, int level)
	{
		string texName = string.Empty;
		
		// The sprite numbers do not follow case order: SEA uses UISCENE01, TITANIC UISCENE02,
		// SKYPARK UISCENE03 and SPACE UISCENE04.
		switch(type)
		{
			case CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA :
				texName = "UISCENE01";
				break;	
			
			case CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK :
				texName = "UISCENE03";
				break;	
			
			case CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE :
				texName = "UISCENE04";
				break;	
			
			case CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC :
				texName = "UISCENE02";
				break;
						
		}
		
		UISprite sprite = m_Scene.GetComponent<UISprite>();		
		sprite.spriteName = texName;
		
		UILabel label = m_LevelNumber.GetComponent<UILabel>();
		label.text = level.ToString();
		
		label = m_Rank.GetComponent<UILabel>();
		
		// Stored for OnClick, which copies both into the shared selection.
		m_Level = level;
		m_SceneType = type;
				
		// level is 1-based while the save arrays are 0-based, so level 1 reads index 0. The scene
		// type's int value picks the entry in m_ThemeSceneSaveData.
		if(CSSaveDataScript.m_ThemeSceneSaveData[(int)type].m_LevelUnLock[level - 1])
		{
			m_LockIcon.SetActiveRecursively(false);
			m_BuyButton.SetActiveRecursively(false);
			
			CSGlobalDefineScript.STARRNAK_TYPE bestRank = CSSaveDataScript.m_ThemeSceneSaveData[(int)type].m_BestRank[level - 1];
			if(bestRank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX)
			{
				m_Rank.SetActiveRecursively(false);
				m_RankText.SetActiveRecursively(false);				
			}
			else
			{
				m_Rank.SetActiveRecursively(true);
				m_RankText.SetActiveRecursively(true);	
			}
			
			sprite = m_Scene.GetComponent<UISprite>();
			sprite.color = Color.white;
			
			UIButton button = transform.GetComponent<UIButton>();
			button.isEnabled = true;
		}
		else
		{
			
			m_LockIcon.SetActiveRecursively(true);
			m_BuyButton.SetActiveRecursively(true);
			
			m_Rank.SetActiveRecursively(false);
			m_RankText.SetActiveRecursively(false);	
			
			sprite = m_Scene.GetComponent<UISprite>();
			// Locked tiles are darkened to a quarter of full brightness, with alpha left at 1.
			sprite.color = new Color(0.25f, 0.25f, 0.25f, 1.0f);
			
			UIButton button = transform.GetComponent<UIButton>();
			button.isEnabled = false;
		}
	}
	
	void OnClick()
	{
		// Without a menu prefab the click does nothing, not even play the sound.
		if(m_CharacterSelectMenu == null) return;
		
		// The selection is set before Instantiate, so the new menu's Awake already sees this scene
		// and level.
		CSSelectScript.m_SelectScene.m_SceneType = m_SceneType;
		CSSelectScript.m_SelectScene.m_SceneLevel = m_Level;
				
		CSDataBaseScript.CSSceneData sceneData = CSDataBaseScript.GetInstance().GetSceneData(m_SceneType);
				
		GameObject characterSelectMenu = Instantiate(m_CharacterSelectMenu, Vector3.zero, Quaternion.identity) as GameObject;
		
		// An object tagged StageMenu has to exist; the new menu becomes its sibling and receives
		// it as PreMenu.
		GameObject preMenu = GameObject.FindGameObjectWithTag("StageMenu");
		
		characterSelectMenu.transform.parent = preMenu.transform.parent;
		// The menu starts 1500 units above, at z 30, before FadeIn is sent.
		characterSelectMenu.transform.localPosition = new Vector3(0, 1500, 30);
		characterSelectMenu.transform.localScale = Vector3.one;
		
		CSCharacterSelectMenuControlScript script = characterSelectMenu.GetComponent<CSCharacterSelectMenuControlScript>();
		script.PreMenu = preMenu;
		
		characterSelectMenu.SendMessage("FadeIn");
		
		CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
	}
}
