/*
 * Holds the widgets of one theme list entry and its scene type, filled in and read back by
 * CSThemeItemManagerScript.
 */
using UnityEngine;

public class CSThemeItemScript : MonoBehaviour
{
    public UILabel m_SceneName;

    public UISprite m_ScenePhoto;

    public UISprite m_Background;

    public GameObject m_Locked;

    public CSGlobalDefineScript.SCENE_TYPE m_SceneType;

    public UIDraggablePanel m_DraggablePanel;

    public CSGlobalDefineScript.SCENE_TYPE SceneType
    {
        get { return m_SceneType; }
        set { m_SceneType = value; }
    }

}
