/*
 * Scene-select button. On click it climbs the parents to the nearest CSSceneItemManagerScript and
 * moves the selection mark from the old scene to this one. Then it stores m_SceneType as the
 * selected scene.
 */
using UnityEngine;

/// <summary>
/// 選關按鈕
/// </summary>
public class CSSelectSceneButton : MonoBehaviour
{
	public CSGlobalDefineScript.SCENE_TYPE m_SceneType;

	//選擇這個場景，選擇標記移過來
	void OnClick()
	{
		//往上找場景清單
		Transform parent = transform.parent;
		while (parent != null && parent.GetComponent<CSSceneItemManagerScript>() == null)
		{
			parent = parent.parent;
		}

		if (parent != null)
		{
			CSSceneItemManagerScript manager = parent.GetComponent<CSSceneItemManagerScript>();
			// Closing must use the old selection, so it runs before m_SelectScene is overwritten
			// below.
			manager.CloseSceneSelect(CSSelectScript.m_SelectScene.m_SceneType);
			manager.ShowSceneSelect(m_SceneType);
		}

		CSSelectScript.m_SelectScene.m_SceneType = m_SceneType;
		CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
	}
}
