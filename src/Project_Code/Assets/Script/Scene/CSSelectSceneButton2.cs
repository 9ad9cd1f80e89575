using UnityEngine;

/// <summary>
/// 選關按鈕 (behaviour: issue "Menus")
/// </summary>
public class CSSelectSceneButton2 : MonoBehaviour
{
	public CSGlobalDefineScript.SCENE_TYPE m_SceneType;
}
