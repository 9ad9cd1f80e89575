/*
 * Shows a reward popup and later removes it. A sender calls Show with either a list holding an
 * icon sprite name and a count, or with just an icon name. The root then grows from half size with
 * a bounce while the panel fades in. Hide, which the OK button script sends by message, shrinks
 * and fades the popup out, and the fade's callback Finish destroys the whole object.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSRewardNotificationScript : MonoBehaviour
{
    public string m_RewardText = string.Empty;

    public UILabel m_RewardDesc;
    public UISprite m_RewardIcon;
    public Transform m_Root;
    public UIPanel m_MyPanel;

    void Show(System.Collections.ArrayList param)
    {
        string tempString = CSStringTableManagerScript.GetString(m_RewardText);
        m_RewardIcon.spriteName = (string)param[0];
        // The icon is sized to its atlas sprite's inner rectangle, and the two coin sprites are
        // then enlarged 1.3 times, so a 40 by 40 inner rect becomes 52 by 52.
        m_RewardIcon.transform.localScale = new Vector3(m_RewardIcon.GetAtlasSprite().inner.width, m_RewardIcon.GetAtlasSprite().inner.height, 0);
        if (m_RewardIcon.spriteName.Equals("UICHCoin") || m_RewardIcon.spriteName.Equals("UICOIN"))
        {
            m_RewardIcon.transform.localScale *= 1.3f;
        }
        m_RewardDesc.text = tempString + " x" + ((int)param[1]).ToString();
        m_Root.localScale = Vector3.one * 0.5f;
        CSFunctionScript.LocalScaleTo(m_Root, Vector3.one, 0.75f, EaseType.EaseOutBounce, null);
        m_MyPanel.alpha = 0;
        CSFunctionScript.BlendingToOne(m_MyPanel, "alpha", 0.75f, EaseType.EaseOutQuart, null);
    }

    void Show(string name)
    {
        m_RewardIcon.spriteName = name;
        m_RewardIcon.transform.localScale = new Vector3(m_RewardIcon.GetAtlasSprite().inner.width, m_RewardIcon.GetAtlasSprite().inner.height, 0);
        // Unlike the list overload, this shows m_RewardText as it is, without the string table
        // lookup.
        m_RewardDesc.text = m_RewardText;
        m_Root.localScale = Vector3.one * 0.5f;
        CSFunctionScript.LocalScaleTo(m_Root, Vector3.one, 0.5f, EaseType.EaseOutBounce, null);
        m_MyPanel.alpha = 0;
        CSFunctionScript.BlendingToOne(m_MyPanel, "alpha", 0.5f, EaseType.EaseOutQuart, null);
    }

    void Hide()
    {
        CSFunctionScript.LocalScaleTo(m_Root, Vector3.one * 0.5f, 0.5f, EaseType.EaseInBack, null);
        CSFunctionScript.BlendingToZero(m_MyPanel, "alpha", 0.5f, EaseType.EaseOutQuart, Finish);
    }

    void Finish()
    {
        Destroy(gameObject);
    }
}
