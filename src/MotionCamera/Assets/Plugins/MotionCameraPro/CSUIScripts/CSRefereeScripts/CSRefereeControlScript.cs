/*
 * Shows a referee's portrait and speech bubble. InitialReferee loads the referee's photo, Chinese
 * name, description and ring colour from the database. FadeIn fades the portrait in and bounces
 * the bubble open. FadeOut reverses both and destroys the object when the portrait fade ends.
 */
using UnityEngine;

public class CSRefereeControlScript : MonoBehaviour
{
    public UISprite m_RefereeHead;

    public UILabel m_RefereeDesc;
    public UILabel m_RefereeName;

    public UISprite m_RefereeRing;

    public void FadeIn()
    {
        m_RefereeHead.color = new Color(1, 1, 1, 0f);
        CSFunctionScript.ColorTo(m_RefereeHead,
        Color.white, 0.75f, Holoville.HOTween.EaseType.EaseOutQuad);

        // The bubble's parent starts flat (y scale 0) and grows to full height.
        m_RefereeDesc.transform.parent.localScale = new Vector3(1, 0, 0);
        CSFunctionScript.LocalScaleTo(m_RefereeDesc.transform.parent, Vector3.one,
        0.75f, Holoville.HOTween.EaseType.EaseOutBounce);
    }

    public void FadeOut()
    {
        // Tweens from FadeIn still running on these targets are killed first, so two tweens don't
        // drive the same value.
        Holoville.HOTween.HOTween.Kill(m_RefereeHead);
        CSFunctionScript.ColorTo(m_RefereeHead,
        new Color(1, 1, 1, 0), 0.5f, Holoville.HOTween.EaseType.EaseOutQuad, FadeOutFinish);

        Holoville.HOTween.HOTween.Kill(m_RefereeDesc.transform.parent);
        CSFunctionScript.LocalScaleTo(m_RefereeDesc.transform.parent, new Vector3(1, 0, 0),
        0.5f, Holoville.HOTween.EaseType.EaseOutBounce);
    }

    public void InitialReferee(CSGlobalDefineScript.REFEREE_TYPE type)
    {
        CSDataBaseScript.CSRefereeData refereeData = CSDataBaseScript.GetInstance().GetRefereeData(type);
        // Unknown referee types leave the widgets unchanged.
        if (refereeData == null)
            return;

        m_RefereeHead.spriteName = refereeData.m_RefereePhotoName;
        // The portrait is drawn at 1.75 times the atlas sprite size, e.g. 100 by 120 becomes 175
        // by 210.
        m_RefereeHead.transform.localScale = new Vector3(
        m_RefereeHead.GetAtlasSprite().inner.width * 1.75f, m_RefereeHead.GetAtlasSprite().inner.height * 1.75f, 0);

        m_RefereeName.text = refereeData.m_RefereeNameCHT + ":";
        m_RefereeDesc.text = refereeData.m_RefereeDescCHT;

        // Channels are 0–255 values divided by 255. KIMTAOTI and YUZONE share the same blue, and
        // any other type keeps the previous ring colour.
        if (type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_LULUFAN)
        {
            m_RefereeRing.color = new Color(1, 0, 17/255f, 1);
        }
        else if (type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_BAKA)
        {
            m_RefereeRing.color = new Color(87/255f, 219/255f, 16/255f, 1);
        }
        else if (type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_KIMTAOTI)
        {
            m_RefereeRing.color = new Color(0, 155/255f, 1, 1);
        }
        else if (type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_SEANSEAN)
        {
            m_RefereeRing.color = new Color(1, 242/255f, 0, 1);
        }
        else if (type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_YUZONE)
        {
            m_RefereeRing.color = new Color(0, 155/255f, 1, 1);
        }
    }

    /// <summary>
    /// Called only as the finish callback of the portrait fade in FadeOut.
    /// </summary>
    void FadeOutFinish()
    {
        Destroy(gameObject);
    }
}
