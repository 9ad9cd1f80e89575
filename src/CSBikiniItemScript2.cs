/*
 * Holds one bikini item's widgets and attribute values. SetAttributeIndex stores each value as an
 * int and passes the original float to the bar component on the attribute group slot with the same
 * index. For that reason m_AttributeGroup must follow the order of the attribute enum.
 */
using UnityEngine;

public class CSBikiniItemScript2 : MonoBehaviour
{
  public GameObject[]                       m_AttributeGroup;
  public UISprite                           m_BikiniPhoto;
  public CSGlobalDefineScript.BIKINI_TYPE   m_BikiniType;
  public int[]                              m_AttributeValue;
  public GameObject							m_SelectButton;
  public GameObject							m_BuyButton;
  public UILabel							m_ItemName;
  public UILabel							m_Price;
  public UISprite							m_Background;
  
  void Start()
  {
    if(m_AttributeValue == null)
    {
      m_AttributeValue = new int[(int)CSGlobalDefineScript.ATTRIBUTE_TYPE.MAX];
    }
  }
 
  public void SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE type, float val)
  {
    if(m_AttributeGroup.Length == 0)
    {
      return;
    }
    // Allocated here as well because the manager calls this right after Instantiate, before this
    // item's Start has run.
    if(m_AttributeValue == null)
    {
      m_AttributeValue = new int[(int)CSGlobalDefineScript.ATTRIBUTE_TYPE.MAX];
    }
    m_AttributeValue[(int)type] = (int)val;
	CSAttributeIndexScript2 script = m_AttributeGroup[(int)type].GetComponent<CSAttributeIndexScript2>();
	if(script)
	{
    	script.SetIndexNumber(type,val);
	}
  }
}
