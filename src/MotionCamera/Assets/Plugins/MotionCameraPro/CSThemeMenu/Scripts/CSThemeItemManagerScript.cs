/*
 * Builds the theme list and keeps it current. On Start it creates one item per entry of
 * m_ScenePhotoDataArray and fills it from the scene database and save data: localized name, icon,
 * purchase lock and selected highlight. It then places the item under this object and widens the
 * BoxCollider to cover the row. OnEnable repeats the same fill for existing children, reading each
 * item's stored scene type, so language, purchase or selection changes show whenever the menu is
 * enabled again. Unity calls OnEnable before Start on the first enable, when there are no children
 * yet, so its loop only does work on later enables.
 */
using UnityEngine;

public class CSThemeItemManagerScript : MonoBehaviour
{
    [System.Serializable]
    public class CSSceneData
    {
        public CSGlobalDefineScript.SCENE_TYPE m_SceneType;
    }

    public GameObject m_ThemeItem;

    /// <summary>
    /// One entry per list slot; the slot index sets the position and the entry's scene type picks
    /// the database row.
    /// </summary>
    public CSSceneData[] m_ScenePhotoDataArray;

	/// <summary>
	/// Step between neighbouring items in local space, also used to size the collider.
	/// </summary>
	public Vector3 m_Offset;

    // Use this for initialization
    void Start()
    {
        // The count includes entries that are later skipped, so the collider is sized for every
        // slot.
        int itemCount = m_ScenePhotoDataArray.Length;

        for (int i = 0; i < itemCount; i++)
        {
            // If the prefab has no CSThemeItemScript, the copy is still parented and positioned
            // below, just left unfilled.
            GameObject tempObject = Instantiate(m_ThemeItem, Vector3.zero, Quaternion.identity) as GameObject;
            CSThemeItemScript itemScript = tempObject.GetComponent<CSThemeItemScript>();
            if (itemScript)
            {
                CSDataBaseScript.CSSceneData sceneData =
                CSDataBaseScript.GetInstance().GetSceneData(m_ScenePhotoDataArray[i].m_SceneType);

                // With no database row for this scene type, the copy is destroyed and never
                // parented. Because positions use i, its slot stays an empty gap.
                if (sceneData == null)
                {
                    Destroy(tempObject);
                    continue;
                }

                // Only English and Chinese set the label; any other language keeps the prefab's
                // text.
                if (CSSaveDataScript.m_Language == CSGlobalDefineScript.LANGUAGE_TYPE.ENGLISH)
                {
                    itemScript.m_SceneName.text = sceneData.m_SceneNameENG;
                }
                else if (CSSaveDataScript.m_Language == CSGlobalDefineScript.LANGUAGE_TYPE.CHINESE)
                {
                    itemScript.m_SceneName.text = sceneData.m_SceneNameCHT;
                }

                itemScript.m_ScenePhoto.spriteName = sceneData.m_SceneIconName;
                CSThemeSelectScript selectScript = itemScript.m_ScenePhoto.GetComponent<CSThemeSelectScript>();
                // The photo's click handler and the item both get the scene type; the item's copy
                // is what OnEnable reads later.
                selectScript.m_SceneType = m_ScenePhotoDataArray[i].m_SceneType;
                itemScript.SceneType = m_ScenePhotoDataArray[i].m_SceneType;
                itemScript.m_DraggablePanel = transform.parent.gameObject.GetComponent<UIDraggablePanel>();

                // The save array is indexed by the scene type's enum value, so it needs a slot for
                // every value used here. Unbought scenes show the lock and disable the photo
                // button.
                if (CSSaveDataScript.m_ThemeSceneSaveData[(int)(m_ScenePhotoDataArray[i].m_SceneType)].m_IsBuy)
                {
                    itemScript.m_Locked.SetActiveRecursively(false);

                    UIButton buttonScript = itemScript.m_ScenePhoto.GetComponent<UIButton>();
                    buttonScript.isEnabled = true;
                }
                else
                {
                    itemScript.m_Locked.SetActiveRecursively(true);

                    UIButton buttonScript = itemScript.m_ScenePhoto.GetComponent<UIButton>();
                    buttonScript.isEnabled = false;
                }

                // The currently selected scene gets a yellow background (1,1,0,1) and its
                // soft-button script enabled; every other item goes white with it disabled.
                if (CSSelectScript.m_SelectScene.m_SceneType == m_ScenePhotoDataArray[i].m_SceneType)
                {
                    CSButtonSoftScript softButton = itemScript.m_Background.transform.parent.GetComponent<CSButtonSoftScript>();
                    softButton.enabled = true;
                    itemScript.m_Background.color = new Color(1, 1, 0, 1);
                }
                else
                {
                    CSButtonSoftScript softButton = itemScript.m_Background.transform.parent.GetComponent<CSButtonSoftScript>();
                    softButton.enabled = false;
                    itemScript.m_Background.color = Color.white;
                }
            }

            tempObject.transform.parent = transform;
			// z is fixed at -100; e.g. with m_Offset (250,0,0), item 2 sits at (500,0,-100).
			tempObject.transform.localPosition = new Vector3(0,0,-100) + (m_Offset * i);
            tempObject.transform.localScale = Vector3.one;
        }

        BoxCollider collider = GetComponent<BoxCollider>();
        if (collider)
        {
			// Width and height grow by twice the total offset; e.g. 4 items with m_Offset.x 250
			// give 700 + 2000 = 2700 wide, and m_Offset.y 0 leaves 640 high. Depth is 0.
			collider.size = new Vector3(700 + ((m_Offset.x * itemCount) * 2), 640 + ((m_Offset.y * itemCount) * 2), 0);
        }
    }

    // Called every time the object is enabled.
    void OnEnable()
    {
        // Same fill as Start, but it neither moves items nor sets the photo's CSThemeSelectScript
        // scene type, which Start already set.
        foreach (Transform theChild in transform)
        {
            CSThemeItemScript itemScript = theChild.GetComponent<CSThemeItemScript>();
            if (itemScript)
            {
                CSDataBaseScript.CSSceneData sceneData =
                CSDataBaseScript.GetInstance().GetSceneData(itemScript.m_SceneType);

                if (sceneData == null)
                    continue;

                if (CSSaveDataScript.m_Language == CSGlobalDefineScript.LANGUAGE_TYPE.ENGLISH)
                {
                    itemScript.m_SceneName.text = sceneData.m_SceneNameENG;
                }
                else if (CSSaveDataScript.m_Language == CSGlobalDefineScript.LANGUAGE_TYPE.CHINESE)
                {
                    itemScript.m_SceneName.text = sceneData.m_SceneNameCHT;
                }

                itemScript.m_ScenePhoto.spriteName = sceneData.m_SceneIconName;
                CSThemeSelectScript selectScript = itemScript.m_ScenePhoto.GetComponent<CSThemeSelectScript>();
                itemScript.m_DraggablePanel = transform.parent.gameObject.GetComponent<UIDraggablePanel>();

                if (CSSaveDataScript.m_ThemeSceneSaveData[(int)(itemScript.m_SceneType)].m_IsBuy)
                {
                    itemScript.m_Locked.SetActiveRecursively(false);

                    UIButton buttonScript = itemScript.m_ScenePhoto.GetComponent<UIButton>();
                    buttonScript.isEnabled = true;
                }
                else
                {
                    itemScript.m_Locked.SetActiveRecursively(true);

                    UIButton buttonScript = itemScript.m_ScenePhoto.GetComponent<UIButton>();
                    buttonScript.isEnabled = false;
                }

                if (CSSelectScript.m_SelectScene.m_SceneType == itemScript.m_SceneType)
                {
                    CSButtonSoftScript softButton = itemScript.m_Background.transform.parent.GetComponent<CSButtonSoftScript>();
                    softButton.enabled = true;
                    itemScript.m_Background.color = new Color(1, 1, 0, 1);
                }
                else
                {
                    CSButtonSoftScript softButton = itemScript.m_Background.transform.parent.GetComponent<CSButtonSoftScript>();
                    softButton.enabled = false;
                    itemScript.m_Background.color = Color.white;
                }
            }
        }


    }
}
