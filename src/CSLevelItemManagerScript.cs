/*
 * Spawns a row of level items on Awake and later numbers them with a scene type.
 */
using UnityEngine;

public class CSLevelItemManagerScript : MonoBehaviour 
{
  
  public GameObject       m_SceneItem;
  public Vector3          m_Offset;
  public int              m_LevelCount = 4;
  
	void Awake ()
  	{
    	for(int i=0; i<m_LevelCount; i++)
    	{
      		GameObject go = Instantiate (m_SceneItem,Vector3.zero,Quaternion.identity) as GameObject;
      		go.transform.parent = this.transform;
      		// With offset (200,0,0), items sit at x 0, 200, 400, 600, all at z -100.
      		go.transform.localPosition = new Vector3(0,0,-100) + m_Offset * i;
      		go.transform.localScale = new Vector3(1,1,1);
    	}//for
    	BoxCollider collider = GetComponent<BoxCollider>();
    	if(collider)
    	{
      		// Same example gives size (2300, 640, 0).
      		collider.size = new Vector3(m_Offset.x*m_LevelCount*2 + 700,m_Offset.y*m_LevelCount*2+640,0);
    	}
	}
	
	public void InitialItem(CSGlobalDefineScript.SCENE_TYPE type)
  	{
  		int index = 1;
  		// Every child must carry CSSceneLevelScript, and numbering follows transform order.
  		foreach(Transform child in transform)
		{
			CSSceneLevelScript script = child.GetComponent<CSSceneLevelScript>();
			script.Initial(type,index);
			index++;
		}
  	}
}
