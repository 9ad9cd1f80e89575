/*
 * Builds one collection cell per swimring in the database, laid out in a grid four columns wide.
 * The first cell reuses this object's existing first child, and that child's local position
 * becomes the grid origin. Each later cell is instantiated from m_Item, filled in through Enable,
 * parented here, and placed at the origin plus m_Offset scaled by its column and row.
 */
using UnityEngine;

public class CSCollectSwimringRootScript : MonoBehaviour 
{
    public GameObject m_Item;

    public Vector3 m_Offset;

    void Start()
    {
        Initial();
    }

    private void Initial()
    {
        //計算泳圈數量
        int SwimringCount = CSDataBaseScript.GetInstance().m_SwimringDataArray.Length;

        Vector3 _CollectSwimringRootBasePos = Vector3.zero;
        for (int i = 0; i < SwimringCount; ++i)
        {
            CSDataBaseScript.CSSwimringData _Data = CSDataBaseScript.GetInstance().m_SwimringDataArray[i];
            // Entry 0 keeps the first child's own position and scale.
            if (i == 0)
            {
                Transform _tmpTransform = transform.GetChild(i);
                _CollectSwimringRootBasePos = _tmpTransform.localPosition;
                CSCollectSwimringScript _CollectSwimring = _tmpTransform.GetComponent<CSCollectSwimringScript>();
                _CollectSwimring.Enable(_Data);
            }
            else
            {
                GameObject _CollectSwimringObj = Instantiate(m_Item, Vector3.zero, Quaternion.identity) as GameObject;
                CSCollectSwimringScript _CollectSwimring = _CollectSwimringObj.GetComponent<CSCollectSwimringScript>();
                _CollectSwimring.Enable(_Data);
                _CollectSwimringObj.transform.parent = transform;
                // For example, i = 5 gives col 1 and row 1, placing the cell at origin +
                // (m_Offset.x, m_Offset.y).
                int col = i % 4;
                int row = i / 4;
                _CollectSwimringObj.transform.localPosition = _CollectSwimringRootBasePos +  new Vector3(m_Offset.x * col, m_Offset.y * row, 0);
                // Instantiated cells are scaled to 1.2, while the reused first child keeps its own
                // scale.
                _CollectSwimringObj.transform.localScale = Vector3.one * 1.2f;
            }
        }
    }

    /// <summary>
    /// Destroys every child except the first. Unity delays Destroy until the end of the frame, so
    /// the child indices stay valid inside the loop.
    /// </summary>
    private void Disable()
    {
        int ObjCount = transform.GetChildCount();
        for (int i = 0; i < ObjCount; ++i)
        {
            if (i == 0) continue;
            Transform obj = transform.GetChild(i);
            Destroy(obj.gameObject);
        }
    }
}
