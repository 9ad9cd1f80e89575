/*
 * Clicking closes the current sub panel through CSPanelControllerScript.
 */
using UnityEngine;

public class CSTutorialButtonScript : MonoBehaviour 
{
	public GameObject m_Root;
	
	private void OnClick()
	{
		CSPanelControllerScript.HideSubPanel();
	}
}
