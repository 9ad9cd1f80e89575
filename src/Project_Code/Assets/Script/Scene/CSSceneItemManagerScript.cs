/*
 * Builds a row of cards for the unlocked scenes and tracks which card shows the selected marker.
 * Start walks m_ScenePhotoDataArray and clones m_SecneItem for each unlocked scene. It fills each
 * card's name, description, icon, type and level from CSDataBaseScript and CSSaveDataScript in the
 * saved language, shows m_SelectText on the card matching CSSelectScript.m_SelectScene, then
 * parents the card here and lays it out along m_Offset. CloseSceneSelect, ShowSceneSelect and
 * Reset find cards among this object's children by m_SceneType. Reset re-reads the shared
 * selection and also hides the descriptions.
 */
using UnityEngine; 
using Holoville.HOTween;

public class CSSceneItemManagerScript : MonoBehaviour 
{
	[System.Serializable()]
	public class CSSceneData
	{
		public CSGlobalDefineScript.SCENE_TYPE m_SceneType;			
	}
	
	public GameObject m_SecneItem;	
	public CSSceneData[] m_ScenePhotoDataArray;
	public Vector3 m_Offset;
		
	void Start()
	{
		int size = m_ScenePhotoDataArray.Length;
		
		for(int i = 0; i < size; ++i)
		{
			// Locked scenes are skipped, but i still advances, so a card's slot comes from its
			// array index. With only entries 0 and 2 unlocked, the cards sit at 0 and at 2 ×
			// m_Offset.
			if(!CSSaveDataScript.IsSceneUnlock(m_ScenePhotoDataArray[i].m_SceneType))
				continue;
			
			GameObject item = Instantiate(m_SecneItem, Vector3.zero, Quaternion.identity) as GameObject;	
			
			CSSceneItemScript script = item.GetComponent<CSSceneItemScript>();
			if(script)
			{
				CSDataBaseScript.CSSceneData sceneData = CSDataBaseScript.GetInstance().GetSceneData(m_ScenePhotoDataArray[i].m_SceneType);
				if(sceneData == null) continue;
				
				// Any language other than these two leaves the prefab's label text as it was.
				if(CSSaveDataScript.m_Language == CSGlobalDefineScript.LANGUAGE_TYPE.ENGLISH)
				{
					script.m_SceneName.text = sceneData.m_SceneNameENG;
					script.m_SceneDesc.text = sceneData.m_SceneDescENG;
				}
				else if(CSSaveDataScript.m_Language == CSGlobalDefineScript.LANGUAGE_TYPE.CHINESE)
				{
					script.m_SceneName.text = sceneData.m_SceneNameCHT;
					script.m_SceneDesc.text = sceneData.m_SceneDescCHT;
				}
				
				script.m_ScenePhoto.spriteName = sceneData.m_SceneIconName;
										
				// SceneType is assigned through the property so the card's buttons and best-time
				// label update. SetLevel then enables buttons up to the saved level.
				script.SceneType = m_ScenePhotoDataArray[i].m_SceneType;				
				script.SetLevel(CSSaveDataScript.GetSceneLevel(m_ScenePhotoDataArray[i].m_SceneType));
				
				//check select
				if(CSSelectScript.m_SelectScene.m_SceneType == script.m_SceneType)
					script.m_SelectText.SetActiveRecursively(true);
				else
					script.m_SelectText.SetActiveRecursively(false);
			}									
			
			item.transform.parent = transform;
			item.transform.localPosition = m_Offset * i;
			
			item.transform.localScale = Vector3.one;
		}
	
		BoxCollider col = GetComponent<BoxCollider>();
		if(col)
		{
			// Width counts every array entry, locked ones included. For example, 4 entries with
			// m_Offset.x = 300 give a collider 2400 wide and 450 high.
			col.size = new Vector3(m_Offset.x * size * 2, 450, 0);
		}
	}
	
	public void CloseSceneSelect(CSGlobalDefineScript.SCENE_TYPE type)
	{
		// Unlike ShowSceneSelect, this loop does not stop at the first match, so every card of
		// that type loses its marker.
		foreach(Transform obj in transform)
		{
			if(obj == null) continue;
			
			CSSceneItemScript script = obj.GetComponent<CSSceneItemScript>();
			if(script && script.m_SelectText)
			{							
				if(script.m_SceneType == type)
				{
					script.m_SelectText.SetActiveRecursively(false);				
				}							
			}
		}
	}
	
	public void ShowSceneSelect(CSGlobalDefineScript.SCENE_TYPE type)
	{
		foreach(Transform obj in transform)
		{
			if(obj == null) continue;
			
			CSSceneItemScript script = obj.GetComponent<CSSceneItemScript>();
			if(script && script.m_SelectText)
			{							
				if(script.m_SceneType == type)
				{
					script.m_SelectText.SetActiveRecursively(true);
					
					UISprite sprite = script.m_SelectText.GetComponent<UISprite>();
					// The marker's scale is set to its atlas sprite's inner width and height
					// before CSFunctionScript.ScaleUpToNormal is run on it with a bounce ease.
					script.m_SelectText.transform.localScale = new Vector3(sprite.GetAtlasSprite().inner.width, sprite.GetAtlasSprite().inner.height, 1);
					CSFunctionScript.ScaleUpToNormal(script.m_SelectText.transform, 1, 10, EaseType.EaseOutBounce, null);
					
					break;
				}							
			}
		}
	}
	
	/// <summary>
	/// Restores the markers from the shared CSSelectScript.m_SelectScene, discarding earlier Show
	/// or Close calls, and hides each card's description label.
	/// </summary>
	void Reset()
	{
		foreach(Transform obj in transform)
		{
			CSSceneItemScript script = obj.GetComponent<CSSceneItemScript>();			
			if(script == null) continue;
				
			if(CSSelectScript.m_SelectScene.m_SceneType == script.m_SceneType)
				script.m_SelectText.SetActiveRecursively(true);
			else
				script.m_SelectText.SetActiveRecursively(false);
			
			script.m_SceneDesc.gameObject.SetActiveRecursively(false);						
		}
	}
}
