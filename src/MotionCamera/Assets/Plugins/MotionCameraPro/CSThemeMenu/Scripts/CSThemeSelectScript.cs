/*
 * Drives one theme photo in the theme menu. Start records the photo's scale and position and finds
 * the nearest ancestor named Anchor, which becomes the parent of the level tiles. A click asks the
 * object tagged StageMenu to switch to this scene group. ZoomInFinish builds four level tiles in a
 * two-by-two grid and tweens them in, and ZoomOutFinish destroys them. ZoomInFinish needs Start to
 * have run so that m_LevelRoot is set.
 */
using UnityEngine;

public class CSThemeSelectScript : MonoBehaviour
{
    public UISprite m_ScenePhoto;

    public GameObject m_LevelItem;

    public GameObject m_LevelRoot;

    public CSGlobalDefineScript.SCENE_TYPE m_SceneType;

    protected bool m_IsSelect;

    protected Vector3 m_Position;

    protected Vector3 m_Scale;

    protected GameObject m_Anchor;
    /// <summary>
    /// Holds the four tiles made by ZoomInFinish, in grid order.
    /// </summary>
    protected GameObject[] m_LevelItemArray = new GameObject[4];

    // Use this for initialization
    void Start()
    {
        m_IsSelect = false;

        m_Scale = m_ScenePhoto.transform.localScale;
        m_Position = m_ScenePhoto.transform.localPosition;

        // Overrides any value set in the inspector.
        m_LevelRoot = CSFunctionScript.GetParentByEquals(transform, "Anchor").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < 4; i++)
        {
            if (m_LevelItemArray[i] == null)
                continue;

        }
    }

    void OnClick()
    {
        if (m_ScenePhoto == null)
            return;

        // There is no click effect and no sound when the stage menu object cannot be found.
        GameObject menuObject = GameObject.FindGameObjectWithTag("StageMenu");
        if (menuObject == null)
            return;

        // SendMessage is called without options, so the menu object needs a ChangeToSceneGroup
        // receiver or Unity logs an error.
        menuObject.SendMessage("ChangeToSceneGroup", m_SceneType);

        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
    }

    void ZoomInFinish()
    {
        if (m_LevelItem == null)
            return;

        // The scene type comes from the parent theme item, not this script's m_SceneType. Each of
        // the four handled types maps to one atlas sprite name for the tile's Scene child.
        CSThemeItemScript themeScript = transform.parent.GetComponent<CSThemeItemScript>();
        if (themeScript == null)
            return;

        string sceneString=string.Empty;
        if (themeScript.SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA)
        {
            sceneString = "UISCENE01";
        }
        else if (themeScript.SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK)
        {
            sceneString = "UISCENE03";
        }
        else if (themeScript.SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE)
        {
            sceneString = "UISCENE04";
        }
        else if (themeScript.SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC)
        {
            sceneString = "UISCENE02";
        }

        for (int i = 0; i < 4; i++)
        {
            m_LevelItemArray[i] = Instantiate(m_LevelItem, Vector3.zero, Quaternion.identity) as GameObject;
            m_LevelItemArray[i].transform.parent = m_LevelRoot.transform;
            m_LevelItemArray[i].transform.localScale = Vector3.zero;

            // Columns sit at x -20 and 420 and rows at y 150 and -150, all at z -10; e.g. i = 3
            // lands bottom right at (420, -150, -10).
            if (i == 0)
            {
                m_LevelItemArray[i].transform.localPosition = new Vector3(-20, 150, -10);
            }
            else if (i==1)
            {
                m_LevelItemArray[i].transform.localPosition = new Vector3(420, 150, -10);
            }
            else if (i == 2)
            {
                m_LevelItemArray[i].transform.localPosition = new Vector3(-20, -150, -10);
            }
            else if (i == 3)
            {
                m_LevelItemArray[i].transform.localPosition = new Vector3(420, -150, -10);
            }

            Transform tempTransform = CSFunctionScript.GetChildByEquals(m_LevelItemArray[i].transform, "Scene");
            UISprite tempSprite = tempTransform.GetComponent<UISprite>();
            tempSprite.spriteName = sceneString;

            tempTransform = CSFunctionScript.GetChildByEquals(m_LevelItemArray[i].transform, "LevelNumber");
            tempSprite = tempTransform.GetComponent<UISprite>();
            // Tiles show indexes 1 to 4, e.g. i = 0 uses UILEVELINDEX1. The scale is then set to
            // the sprite's inner atlas size.
            tempSprite.spriteName = "UILEVELINDEX" + (i + 1);
            tempTransform.localScale = new Vector3(tempSprite.GetAtlasSprite().inner.width, tempSprite.GetAtlasSprite().inner.height, 1);

            tempTransform = CSFunctionScript.GetChildByEquals(m_LevelItemArray[i].transform, "RankLevel");
            UILabel rankLabel = tempTransform.GetComponent<UILabel>();

            tempTransform = CSFunctionScript.GetChildByEquals(m_LevelItemArray[i].transform, "LockIcon");

            // Each tile starts at zero scale and bounces to full size over 0.5 s; the final
            // argument grows by 0.25 per tile, from 0 to 0.75.
            CSFunctionScript.LocalScaleTo(m_LevelItemArray[i].transform, Vector3.one,
            0.5f, Holoville.HOTween.EaseType.EaseOutBounce, null, (i * 0.25f));
        }
    }

    void ZoomOutFinish()
    {
        for (int i = 0; i < 4; i++)
        {
            Destroy(m_LevelItemArray[i]);
        }
    }
}
