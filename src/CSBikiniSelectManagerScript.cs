/*
 * Spawns one select item for every bikini type below BIKINI_MAX at multiples of m_Offset and sizes
 * the box to match: with an offset of (0,100,0) and three types, the box is 700 by 1240.
 */
using UnityEngine;

public class CSBikiniSelectManagerScript : MonoBehaviour 
{
  public GameObject m_BikiniSelectItem;
  public Vector3    m_Offset;

  // Use this for initialization
  void Start ()
  {
    int count = 0;
    for(int i=0; i < (int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX; i++)
    {
      GameObject go = Instantiate (m_BikiniSelectItem,Vector3.zero,Quaternion.identity) as GameObject;
      go.transform.parent = this.transform;
      go.transform.localPosition = m_Offset * i;
      go.transform.localScale = new Vector3(1,1,1);
      count++;
    }
    //BG bounding collider
    BoxCollider collider = GetComponent<BoxCollider>();
    if(collider)
    {
      collider.size = new Vector3(m_Offset.x*count*2 + 700,m_Offset.y*count*2+640,0);
    }
  }
}
