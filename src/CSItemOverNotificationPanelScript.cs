/*
 * Pop-up that shows a message, then closes by itself or on request, running an optional callback
 * once it is gone. Show fades the panel in and bounces it from half to full scale over 0.5 s. When
 * that ends, WaitHide starts the same fade and shrink as Hide, with an extra 3.0 argument. Both
 * paths end in Finish.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

/// <summary>
/// show bikini or swimring overwear panel
/// </summary>
public class CSItemOverNotificationPanelScript : MonoBehaviour
{
    /// <summary>
    /// only for animation
    /// </summary>
    public UIPanel m_MyPanel;

    /// <summary>
    /// hint message
    /// </summary>
    public UILabel m_Message;

    /// <summary>
    /// Set by each Show call, replacing any earlier callback, and read by Finish.
    /// </summary>
    private System.Action m_callback;

    public void Show(string message, System.Action callback = null)
    {
        this.gameObject.SetActiveRecursively(true);

        m_Message.text = message;

        m_callback = callback;


        if (m_MyPanel != null)
        {
            // Alpha starts at 0 so the fade-in plays even if the panel was left opaque.
            m_MyPanel.alpha = 0.0f;
            CSFunctionScript.BlendingToOne(m_MyPanel, 
                                                 "alpha",
                                                 0.5f,
                                                 Holoville.HOTween.EaseType.EaseOutSine);  
        }
       
        this.transform.localScale = Vector3.one *0.5f;
        CSFunctionScript.LocalScaleTo(this.transform,
                                            Vector3.one,
                                            0.5f, 
                                            Holoville.HOTween.EaseType.EaseOutBounce,
                                            WaitHide);
    }

    public void Hide()
    {
        if (m_MyPanel != null)
        {
            CSFunctionScript.BlendingToZero(m_MyPanel, 
                                                  "alpha",
                                                  0.5f,
                                                  Holoville.HOTween.EaseType.EaseOutSine);
        }

        CSFunctionScript.LocalScaleTo(this.transform,
                                            Vector3.one * 0.5f,
                                            0.5f,
                                            Holoville.HOTween.EaseType.EaseInBack,
                                            Finish);
    }

    private void WaitHide()
    {
        if (m_MyPanel != null)
        {
            CSFunctionScript.BlendingToZero(m_MyPanel, 
                                                  "alpha",
                                                  0.5f,
                                                  Holoville.HOTween.EaseType.EaseOutSine,
                                                  null,
                                                  3.0f);
        }

        // Differs from Hide only by the trailing 3.0f passed after Finish.
        CSFunctionScript.LocalScaleTo(this.transform,
                                            Vector3.one * 0.5f,
                                            0.5f,
                                            Holoville.HOTween.EaseType.EaseInBack,
                                            Finish,
                                            3.0f);

    }

    private void Finish()
    {
        // The callback runs before the object is deactivated, then the panel is hidden.
        if (m_callback != null)
        {
            m_callback();
        }

        this.gameObject.SetActiveRecursively(false);
    }
}
