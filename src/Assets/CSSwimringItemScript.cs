/*
 * Holds one swimring item's display fields and its attribute values, with one slot for each
 * ATTRIBUTE_TYPE below MAX.
 */
using UnityEngine;


public class CSSwimringItemScript : MonoBehaviour
{
	public GameObject[] m_AttributeGroup;
	public UISprite m_SwimringPhoto;
	public CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType;
	public int[] m_AttributeValue;
	public GameObject m_SelectText;

	void Awake()
	{
		m_AttributeValue = new int[(int)CSGlobalDefineScript.ATTRIBUTE_TYPE.MAX];
	}


	public void SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE type, int number)
	{
		// With no attribute group objects assigned the value is not stored at all; otherwise it is
		// written by type index without touching any visuals.
		if(m_AttributeGroup.Length == 0)
			return;
		m_AttributeValue[(int)type] = number;
	}



}
