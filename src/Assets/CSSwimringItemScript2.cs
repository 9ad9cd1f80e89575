/*
 * Extended swimring item with select and buy buttons, labels and a background. SetAttributeIndex
 * stores the attribute as an int and passes the original float to the index display on the group
 * object for that type.
 */
using UnityEngine;


public class CSSwimringItemScript2 : MonoBehaviour
{
	public GameObject[] m_AttributeGroup;
	public UISprite m_SwimringPhoto;
	public CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType;
	public int[] m_AttributeValue;
	public GameObject m_SelectButton;
	public GameObject m_BuyButton;
	public UILabel m_ItemName;
	public UILabel m_Price;
	public UISprite m_Background;

	void Awake()
	{
		m_AttributeValue = new int[(int)CSGlobalDefineScript.ATTRIBUTE_TYPE.MAX];
	}


	public void SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE type, float val)
	{
		if(m_AttributeGroup.Length == 0)
			return;
		// The cast truncates toward zero: 3.7 is stored as 3, while SetIndexNumber still receives
		// 3.7.
		m_AttributeValue[(int)type] = (int)val;
		// m_AttributeGroup is indexed by attribute type, so it must hold an entry for every type
		// passed in.
		CSAttributeIndexScript2 attributeIndex = m_AttributeGroup[(int)type].GetComponent<CSAttributeIndexScript2>();
		if(attributeIndex){
			attributeIndex.SetIndexNumber(type, val);
		}
	}



}
