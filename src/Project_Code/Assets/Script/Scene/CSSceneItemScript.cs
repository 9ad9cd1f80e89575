/*
 * Holds the widgets of one scene card and drives its row of level buttons. Setting SceneType
 * copies the type into each CSSelectSceneButton and refreshes the best-time label from saved data.
 * SetLevel then enables the first buttons up to the given level, and greys out and disables the
 * rest with m_DisableColor.
 */
using UnityEngine;

public class CSSceneItemScript : MonoBehaviour 
{
	public UILabel m_SceneName;
	public UISprite m_ScenePhoto;
		
	public CSSelectSceneButton[] m_SceneSelectButton;
		
	public CSGlobalDefineScript.SCENE_TYPE m_SceneType;
	
	public Color m_DisableColor;	
	

	
	public UILabel m_SceneDesc;
		
	public UILabel m_SceneBestTime;
	
	public GameObject m_SelectText;	
	
	public CSGlobalDefineScript.SCENE_TYPE SceneType
	{
		get
		{		
			return m_SceneType;
		}
		set
		{
			m_SceneType = value;
			// Every slot of m_SceneSelectButton has to be assigned, because each one is
			// dereferenced here.
			for(int i = 0; i < m_SceneSelectButton.Length; i++)
				m_SceneSelectButton[i].m_SceneType = m_SceneType;
			
			// The label reads "Best Time", then a line break, then the saved best time as
			// formatted by CSFunctionScript.TimeFtoS.
			m_SceneBestTime.text = "Best Time\n" + CSFunctionScript.TimeFtoS(CSSaveDataScript.GetSceneBestTime(m_SceneType));
		}
	}
	
	/// <summary>
	/// level counts enabled buttons from the start of the array. Level 2 with four buttons enables
	/// indices 0 and 1 and disables 2 and 3; level 0 disables all of them. Each button needs
	/// children named Background and ButtonBackground, plus UIButton, UIButtonScale, UIButtonOffset
	/// and CSSelectSceneButton components.
	/// </summary>
	public void SetLevel(int level)
	{
		for(int i = 0; i < m_SceneSelectButton.Length; i++)
		{
			Transform target = CSFunctionScript.GetChildByEquals(m_SceneSelectButton[i].transform, "Background");
			UISprite back = target.GetComponent<UISprite>();
			target = CSFunctionScript.GetChildByEquals(m_SceneSelectButton[i].transform, "ButtonBackground");
			UISprite backButtonBack = target.GetComponent<UISprite>();
			
			if(i < level)
			{
				back.color = Color.white;
				backButtonBack.color = Color.white;
				
				UIButton button = m_SceneSelectButton[i].GetComponent<UIButton>();
				button.enabled = true;
				UIButtonScale scale = m_SceneSelectButton[i].GetComponent<UIButtonScale>();
				scale.enabled = true;
				UIButtonOffset offset = m_SceneSelectButton[i].GetComponent<UIButtonOffset>();
				offset.enabled = true;
				CSSelectSceneButton selectButton = m_SceneSelectButton[i].GetComponent<CSSelectSceneButton>();
				selectButton.enabled = true;
								
			}
			else
			{
				back.color = m_DisableColor;
				backButtonBack.color = m_DisableColor;
				
				UIButton button = m_SceneSelectButton[i].GetComponent<UIButton>();
				button.enabled = false;
				UIButtonScale scale = m_SceneSelectButton[i].GetComponent<UIButtonScale>();
				scale.enabled = false;
				UIButtonOffset offset = m_SceneSelectButton[i].GetComponent<UIButtonOffset>();
				offset.enabled = false;
				CSSelectSceneButton selectButton = m_SceneSelectButton[i].GetComponent<CSSelectSceneButton>();
				selectButton.enabled = false;
			}
		}
	}
}
