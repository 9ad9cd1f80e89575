/*
 * Fills the theme list from its first child, which serves as a template.
 */
using UnityEngine;

public class CSThemeListScript : MonoBehaviour {
	
	public Vector3	m_Offset;
	
	private void	Start()
	{
		Initial();
	}
	
	private void	Initial()
	{
		// Until the tutorial step reaches END, only child 0 is set up, with the tutorial scene,
		// and no clones are made.
		if(CSSaveDataScript.m_TutorialStep!=CSSaveDataScript.TUTORIALSTEP_TYPE.END)
		{
			CSDataBaseScript.CSSceneData firstScene=CSDataBaseScript.GetInstance().GetSceneData(CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL);
			transform.GetChild(0).gameObject.SendMessage("Initial",firstScene);
		}
		else
		{
			Transform childZero=transform.GetChild(0);
			Vector3 init=childZero.transform.localPosition;
			int count=0;
			// Non-tutorial scenes are laid out in database order. The first reuses child 0, and
			// each later one is a clone placed at init + count * m_Offset. With m_Offset
			// (0,-200,0), the third scene (count 2) lands 400 units below child 0.
			foreach(CSDataBaseScript.CSSceneData sceneData in CSDataBaseScript.GetInstance().m_SceneDataArray)
			{					
				if(sceneData.m_SceneType==CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL)
				{
					continue;
				}
				
				if(count==0)
				{
					childZero.gameObject.SendMessage("Initial",sceneData);
				}
				else
				{
					// The clone copies child 0 after child 0 has been initialised, and its own
					// Initial call then overwrites that state.
					GameObject clone=Instantiate(childZero.gameObject,Vector3.zero,Quaternion.identity) as GameObject;
					if(clone==null)
					{
						// A failed clone stops the whole list, so later scenes get no entry.
						return;
					}
					clone.transform.parent=transform;
					clone.transform.localPosition=count*m_Offset+init;
					clone.transform.localScale=Vector3.one;
					clone.SendMessage("Initial",sceneData);
				}
				count++;
			}
		}
		return;
	}
}
