/*
 * Runs the logo display. In splash mode the childhood logo fades in over 0.75 seconds. Otherwise
 * the second logo starts hidden and, only for the CHINESE_CHT language, cross-fades with the
 * childhood logo after 1.75 seconds.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSLogoScript : MonoBehaviour 
{
    public UISprite m_ChildhoodLogo;
    public UISprite m_JalvirenLogo;
    public bool m_isSplash = false;

	void Start() 
    {
	    if (m_isSplash)
        {
            m_ChildhoodLogo.alpha = 0;
	        CSFunctionScript.BlendingToOne( m_ChildhoodLogo,"alpha", 0.75f, EaseType.Linear, null, 0 );		
        }
        else
        {
            m_JalvirenLogo.alpha = 0;
            if (LocalizedString.Language == LocalizedString.LANGUAGE.CHINESE_CHT)
            {
	            CSFunctionScript.BlendingToZero(m_ChildhoodLogo, "alpha", 0.75f, EaseType.Linear, null, 1.75f);
                CSFunctionScript.BlendingToOne(m_JalvirenLogo, "alpha", 0.75f, EaseType.Linear, null, 1.75f);
            }
        }
	}

    void Update()
    {
        if (m_isSplash)
        {
            // The next scene loads once HOTween has no tween linked to the logo, which is about
            // 0.75 seconds after the splash fade starts.
            if (!HOTween.IsLinkedTo(m_ChildhoodLogo))
            {
                Application.LoadLevel(1);
                Resources.UnloadUnusedAssets();
            }
	    }
    }
}
