/*
 * A click sends FadeOut to the assigned menu root, and does nothing when none is set.
 */
using UnityEngine;

public class CSStoreExitButtonScript : MonoBehaviour
{
	public GameObject m_MenuRoot;

	void OnClick()
	{
		if(m_MenuRoot == null)
			return;
		m_MenuRoot.SendMessage("FadeOut");


	}
}
