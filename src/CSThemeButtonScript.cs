/*
 * Theme tab button that, on click, asks m_Root to switch to its scene type and plays the click
 * sound.
 */
using UnityEngine;

public class CSThemeButtonScript : MonoBehaviour {
	
	public CSGlobalDefineScript.SCENE_TYPE	m_Type;
	
	public GameObject m_Root;
	
	private void OnClick()
	{
		// DontRequireReceiver means a root with no ChangeLevel method is ignored without an error.
		m_Root.SendMessage("ChangeLevel",m_Type,SendMessageOptions.DontRequireReceiver);
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
	}
}
