/*
 * Builds the swimring store list in a coroutine, placing one entry per frame. The first slot
 * reuses the existing first child, and later slots are clones of m_SwimringItem spaced by
 * m_Offset. Once the tutorial has ended, unowned enabled bargain swimrings are listed first, and
 * the main pass skips them and any locked swimring; before that, every data entry is listed in
 * order. Afterwards the BoxCollider is sized to the list. m_Instance lets store buttons call
 * CloseSwimringSelect and ShowSwimringSelect, which find a direct child entry by type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSSwimringStoreScript : MonoBehaviour
{
    [System.Serializable]
    public class CSSwimringTypeData
    {
        public CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType;
    }

    public GameObject m_SwimringItem;
    public Vector3 m_Offset;
    /// <summary>
    /// Set in Awake, so it is null before any store wakes and holds the last store to wake.
    /// </summary>
    public static CSSwimringStoreScript m_Instance;

    void Awake()
    {
        m_Instance = this;
    }

    void Start()
    {
        Initial();
    }

    /// <summary>
    /// Only SWIMRING_09 to SWIMRING_14 can be locked: they are hidden when never rented or bought
    /// (save count 0) and absent from m_enabledSwimring. A count of -1, or a count above 0, keeps
    /// them enabled.
    /// </summary>
    private bool IsSwimringEnabled(CSGlobalDefineScript.SWIMRING_TYPE swimringType)
    {
        switch (swimringType)
        {
            case CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_09:
            case CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_10:
            case CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_11:
            case CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_12:
            case CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_13:
            case CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_14:
                if (CSSaveDataScript.m_SwimringSaveArray[(int)swimringType].m_Count == 0 && !CSDataBaseScript.GetInstance().m_enabledSwimring.Contains((int)swimringType))
                    return false;
                else
                    return true;
            default:
                return true;
        }
    }

    IEnumerator DoInitial()
    {
        // The first child is the template slot; GetChild throws if the store has no children.
        Transform first = transform.GetChild(0);
        Vector3 firstpos = first.localPosition;

        List<int> bargainSwimring = new List<int>();

        // Counts placed entries and also serves as the slot number for positioning.
        int offset = 0;
        //折扣中の泳圏を全リストアップ
        if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
        {
            foreach (KeyValuePair<int, CSDataBaseScript.CSBargain> bargain in CSDataBaseScript.GetInstance().m_BargainSwimrings)
            {
                // Owned bargains are skipped here, so they come through the main pass in normal
                // order.
                if (CSSaveDataScript.m_SwimringSaveArray[bargain.Key].m_Count == -1)
                    continue;

                int index = CSDataBaseScript.GetInstance().GetSwimringDataIndex((CSGlobalDefineScript.SWIMRING_TYPE)bargain.Key);
                if (index == -1)
                    continue;

                if (!IsSwimringEnabled((CSGlobalDefineScript.SWIMRING_TYPE)bargain.Key))
                    continue;

                bargainSwimring.Add(index);

                if (offset == 0)
                    first.gameObject.SendMessage("InitialItem", index);
                else
                {
                    GameObject swimringitem = Instantiate(m_SwimringItem, Vector3.zero, Quaternion.identity) as GameObject;
                    swimringitem.SendMessage("InitialItem", index);
                    swimringitem.transform.parent = transform;
                    // With firstpos (0, 0, 0) and m_Offset (0, -120, 0), slot 2 lands at (0, -240,
                    // 0).
                    swimringitem.transform.localPosition = firstpos + m_Offset * offset;
                    swimringitem.transform.localScale = Vector3.one;
                }
                ++offset;
                yield return null;
            }
        }

        int count = CSDataBaseScript.GetInstance().m_SwimringDataArray.Length;

        for (int i = 0; i < count; ++i)
        {
            CSDataBaseScript.CSSwimringData swimringData = CSDataBaseScript.GetInstance().m_SwimringDataArray[i];

            // During the tutorial no filter applies, so every data entry is listed, locked ones
            // too.
            if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
            {

                if (bargainSwimring.Contains(i))
                    continue;

                if (!IsSwimringEnabled(swimringData.m_SwimringType))
                    continue;
            }


            if (offset == 0)
                first.gameObject.SendMessage("InitialItem", i);
            else
            {
                GameObject swimringitem = Instantiate(m_SwimringItem, Vector3.zero, Quaternion.identity) as GameObject;
                swimringitem.SendMessage("InitialItem", i);
                swimringitem.transform.parent = transform;
                swimringitem.transform.localPosition = firstpos + m_Offset * offset;
                swimringitem.transform.localScale = Vector3.one;
            }
            ++offset;
            yield return null;
        }

        BoxCollider bc = GetComponent<BoxCollider>();
        if (bc)
            bc.size = new Vector3(Mathf.Abs(m_Offset.x) * offset * 2f + 700, Mathf.Abs(m_Offset.y) * offset * 2f + 600, 0f);

        yield return null;
    }
    void Initial()
    {
        StartCoroutine(DoInitial());
    }
    /// <summary>
    /// Only the first direct child with a matching type is deselected; ShowSwimringSelect below
    /// matches the same way.
    /// </summary>
    public void CloseSwimringSelect(CSGlobalDefineScript.SWIMRING_TYPE type)
    {
        foreach (Transform item in transform)
        {
            if (item == null)
                continue;

            CSSwimringStoreItemScript swimringStoreItemScript = item.GetComponent<CSSwimringStoreItemScript>();
            if (swimringStoreItemScript && swimringStoreItemScript.m_SwimringType == type)
            {
                swimringStoreItemScript.Select(false);
                break;
            }
        }
    }

    public void ShowSwimringSelect(CSGlobalDefineScript.SWIMRING_TYPE type)
    {
        foreach (Transform item in transform)
        {
            if (item == null)
                continue;

            CSSwimringStoreItemScript swimringStoreItemScript = item.GetComponent<CSSwimringStoreItemScript>();
            if (swimringStoreItemScript && swimringStoreItemScript.m_SwimringType == type)
            {
                swimringStoreItemScript.Select(true);
                break;
            }
        }
    }
}
