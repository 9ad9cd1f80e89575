/*
 * On click, sends FadeOut to the assigned menu root, and does nothing when none is assigned.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSCharacterSelectExitScript : MonoBehaviour 
{
    public GameObject m_MenuRoot;
    void OnClick()
    {
        if( m_MenuRoot != null ) 
		{
			m_MenuRoot.SendMessage("FadeOut");
		}
    }
}
