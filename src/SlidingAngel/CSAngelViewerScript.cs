/*
 * Editor-time helper that immediately destroys every child of this transform, then asks the
 * sibling CSAngelScript, if present, to rebuild the angel with the chosen angel and bikini types.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CSAngelViewerScript: MonoBehaviour
{
	public CSGlobalDefineScript.ANGEL_TYPE m_angelType;
	public CSGlobalDefineScript.BIKINI_TYPE m_bkniniType;
	CSAngelScript m_angel;
	void Start()
	{
		m_angel = GetComponent <CSAngelScript>();
	}
	public void ChangeLook()
	{
		for(int i = transform.childCount - 1; i >= 0; i--)
		{
			DestroyImmediate(transform.GetChild(i).gameObject);
		}
		
		if(m_angel)
		{
			m_angel.SwitchAngelInEditor(m_angelType, m_bkniniType);
		}
	}
}
