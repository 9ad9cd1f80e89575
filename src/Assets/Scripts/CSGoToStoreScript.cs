/*
 * Instantiates the store menu prefab as a sibling of m_MenuRoot at local position (0,1500,30),
 * records m_MenuRoot as its previous menu and sends it FadeIn. Does nothing when no prefab is
 * assigned.
 */
using UnityEngine;

public class CSGoToStoreScript : MonoBehaviour 
{
    public GameObject m_StoreMenu;
    public GameObject m_MenuRoot;

    void OnClick()
    {
        if (m_StoreMenu == null) return;

        GameObject _storemenu = GameObject.Instantiate( m_StoreMenu, Vector3.zero, Quaternion.identity ) as GameObject;
        _storemenu.transform.parent = m_MenuRoot.transform.parent;
        _storemenu.transform.localPosition = new Vector3( 0, 1500, 30 );
        _storemenu.transform.localScale = Vector3.one;

        CSStoreMenuControlScript _storectrl = _storemenu.GetComponent< CSStoreMenuControlScript >();
        _storectrl.PreMenu = m_MenuRoot;

        _storemenu.SendMessage("FadeIn");
    }
}
