/*
 * Close button for the notification panel. It hides the panel unless a fade is in progress, and
 * does nothing when no panel is linked.
 */
using UnityEngine;

/// <summary>
/// notification panel script ui button, close panel
/// </summary>
public class CSItemOverNotificationButtonScript :MonoBehaviour
{
    public CSItemOverNotificationPanelScript m_notificationPanelScript;

    void OnClick()
    {
        if (CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADE_NONE)
        {
            return;
        }


        if (m_notificationPanelScript != null)
        {
            m_notificationPanelScript.Hide();
        }
    }
}
