/*
 * Builds a row of cards for the unlocked scenes and marks the selected one by tinting each card's
 * m_Background rather than showing a marker. Start clones m_SecneItem for each unlocked entry of
 * m_ScenePhotoDataArray. It fills the card's name, icon, type and level from CSDataBaseScript and
 * CSSaveDataScript, and tints the card from CSSelectScript.m_SelectScene. Each card is placed at
 * m_Offset times its array index. CloseSceneSelect, ShowSceneSelect and Reset recolour the child
 * cards whose m_SceneType matches.
 */
using UnityEngine;

public class CSSceneItemManagerScript2 : MonoBehaviour 
{
	[System.Serializable()]
	public class CSSceneData
	{
		public CSGlobalDefineScript.SCENE_TYPE m_SceneType;			
	}
	
	public GameObject m_SecneItem;	
	public CSSceneData[] m_ScenePhotoDataArray;
	public Vector3 m_Offset;
	/// <summary>
	/// Both tints are half transparent: red for the selected card, white for the others.
	/// </summary>
	public Color m_SelectColor = new Color(1, 0, 0, 0.5f);
	public Color m_UnSelectColor = new Color(1, 1, 1, 0.5f);
		
	void Start()
	{
		int size = m_ScenePhotoDataArray.Length;
		
		for(int i = 0; i < size; ++i)
		{
			if(!CSSaveDataScript.IsSceneUnlock(m_ScenePhotoDataArray[i].m_SceneType))
				continue;
			
			GameObject item = Instantiate(m_SecneItem, Vector3.zero, Quaternion.identity) as GameObject;	
			
			CSSceneItemScript2 script = item.GetComponent<CSSceneItemScript2>();
			if(script)
			{
				CSDataBaseScript.CSSceneData sceneData = CSDataBaseScript.GetInstance().GetSceneData(m_ScenePhotoDataArray[i].m_SceneType);
				if(sceneData == null) continue;
				
				if(CSSaveDataScript.m_Language == CSGlobalDefineScript.LANGUAGE_TYPE.ENGLISH)
				{
					script.m_SceneName.text = sceneData.m_SceneNameENG;					
				}
				else if(CSSaveDataScript.m_Language == CSGlobalDefineScript.LANGUAGE_TYPE.CHINESE)
				{
					// Any other language leaves the prefab's name text unchanged.
					script.m_SceneName.text = sceneData.m_SceneNameCHT;					
				}
				
				script.m_ScenePhoto.spriteName = sceneData.m_SceneIconName;
										
				script.SceneType = m_ScenePhotoDataArray[i].m_SceneType;				
				script.SetLevel(CSSaveDataScript.GetSceneLevel(m_ScenePhotoDataArray[i].m_SceneType));
				
				//check select
				if(CSSelectScript.m_SelectScene.m_SceneType == script.m_SceneType)
					script.m_Background.color = m_SelectColor;
				else
					script.m_Background.color = m_UnSelectColor;
						
			}									
			
			item.transform.parent = transform;
			// The position uses the array index, so a locked entry still takes up a slot along
			// m_Offset.
			item.transform.localPosition = m_Offset * i;
			
			item.transform.localScale = Vector3.one;
		}
	
		BoxCollider col = GetComponent<BoxCollider>();
		if(col)
		{
			// Both axes grow with the full array length plus a fixed margin. For example, 3
			// entries with m_Offset (200, 100, 0) give a collider 2×200×3+700 = 1900 wide and
			// 2×100×3+500 = 1100 high.
			col.size = new Vector3(m_Offset.x * size * 2 + 700, m_Offset.y * size * 2 + 500, 0);
		}
	}
	
	public void CloseSceneSelect(CSGlobalDefineScript.SCENE_TYPE type)
	{
		foreach(Transform obj in transform)
		{
			if(obj == null) continue;
			
			CSSceneItemScript2 script = obj.GetComponent<CSSceneItemScript2>();
			if(script && script.m_Background)
			{							
				if(script.m_SceneType == type)
				{
					script.m_Background.color = m_UnSelectColor;
				}							
			}
		}
	}
	
	public void ShowSceneSelect(CSGlobalDefineScript.SCENE_TYPE type)
	{
		foreach(Transform obj in transform)
		{
			if(obj == null) continue;
			
			CSSceneItemScript2 script = obj.GetComponent<CSSceneItemScript2>();
			if(script && script.m_Background)
			{							
				if(script.m_SceneType == type)
				{
					script.m_Background.color = m_SelectColor;
					// Stops at the first card of this type, whereas CloseSceneSelect recolours
					// every match.
					break;
				}							
			}
		}
	}
	
	/// <summary>
	/// Re-applies the tints from the shared CSSelectScript.m_SelectScene, undoing any Show or Close
	/// calls made since.
	/// </summary>
	void Reset()
	{
		foreach(Transform obj in transform)
		{
			CSSceneItemScript2 script = obj.GetComponent<CSSceneItemScript2>();			
			if(script == null) continue;
				
			if(CSSelectScript.m_SelectScene.m_SceneType == script.m_SceneType)
				script.m_Background.color = m_SelectColor;
			else
				script.m_Background.color = m_UnSelectColor;								
		}
	}
}
