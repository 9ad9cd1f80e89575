/*
 * Holds one bikini item's photo, type, select label and attribute values; SetAttributeIndex stores
 * a value in the slot for its attribute.
 */
using UnityEngine;

public class CSBikiniItemScript : MonoBehaviour
{
  public GameObject[]                       m_AttributeGroup;
  public UISprite                             m_BikiniPhoto;
  public CSGlobalDefineScript.BIKINI_TYPE   m_BikiniType;
  public int[]                              m_AttributeValue;
  public GameObject                         m_SelectText;

  void Awake()
  {
    // Allocated in Awake, which runs during Instantiate, so the manager can store values right
    // after spawning.
    m_AttributeValue = new int[(int)CSGlobalDefineScript.ATTRIBUTE_TYPE.MAX];
  }
 
  public void SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE type, int number)
  {
    if(m_AttributeGroup.Length == 0)
    {
      return;
    }
    m_AttributeValue[(int)type] = number;
  }
}
