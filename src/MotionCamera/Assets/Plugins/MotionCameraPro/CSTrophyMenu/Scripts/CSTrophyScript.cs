/*
 * On Start, creates one trophy object per entry in m_TrophyTitle and stacks them as children of
 * this object.
 */
using UnityEngine;

public class CSTrophyScript : MonoBehaviour
{
    public GameObject m_TrophyObject;
    public string[] m_TrophyTitle;
    public string[] m_TrophyDesc;

    protected GameObject[] m_TrophyList;

    // Use this for initialization
    void Start()
    {
        int length = m_TrophyTitle.Length;
        m_TrophyList = new GameObject[length];

        for (int i = 0; i < length; i++)
        {
            m_TrophyList[i] = Instantiate(m_TrophyObject, Vector3.zero, Quaternion.identity) as GameObject;
            m_TrophyList[i].transform.parent = transform;
            // Rows go downward 140 units apart, e.g. the third at y -280.
            m_TrophyList[i].transform.localPosition = new Vector3(0, -140 * i, 0);
            m_TrophyList[i].transform.localScale = Vector3.one;
        }
    }
}
