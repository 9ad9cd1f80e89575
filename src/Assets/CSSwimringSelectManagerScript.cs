/*
 * Creates one select item for each swimring type up to SWIMRING_MAX, places them at m_Offset times
 * their index, and then sizes its box collider from that count.
 */
using UnityEngine;

public class CSSwimringSelectManagerScript : MonoBehaviour
{
	public GameObject m_SwimringSelectItem;
	public Vector3 m_Offset;

	void Start()
	{
		int count = (int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_MAX;
		for(int i=0; i<count; i++)
		{
			GameObject go = Instantiate(m_SwimringSelectItem, Vector3.zero, Quaternion.identity) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = m_Offset*i;
			go.transform.localScale = Vector3.one;
		}
		BoxCollider collider = GetComponent<BoxCollider>();
		if(collider)
		{
			// Padding is added on both axes: with m_Offset (200, 0, 0) and a count of 4 the
			// collider is 2300 by 640.
			collider.size = new Vector3(m_Offset.x*count*2 + 700 , m_Offset.y*count*2 + 640 , 0);
		}
	}
}
