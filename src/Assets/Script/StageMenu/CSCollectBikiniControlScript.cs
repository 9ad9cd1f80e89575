/*
 * Holds the angel and bikini being shown and pushes them to every photo button and to both reward
 * buttons whenever either one changes. SwitchAngel replaces only the angel and keeps the stored
 * bikini; SwitchAngelAndBikini replaces both. FadeIn and FadeOut are private and reached by
 * SendMessage. FadeOut fades both panels over 0.75 s, hides the photos, and destroys this whole
 * object when the first panel's fade ends.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSCollectBikiniControlScript : MonoBehaviour 
{
    //面板
    public UIPanel m_Panel1;

    public UIPanel m_Panel2;

    //照片按鈕陣列
    public CSCollectBikiniPhotoButtonScript[] m_PhotoButtonArray;

    //領取讚賞按鈕
    public CSCollectBikiniButtonScript m_GreatRewardButton;

    //領取佳作按鈕
    public CSCollectBikiniButtonScript m_ExcellentRewardButton;

    protected CSGlobalDefineScript.ANGEL_TYPE m_Angel;

    protected CSGlobalDefineScript.BIKINI_TYPE m_Bikini;

    /// <summary>
    /// Keeps the last bikini stored by SwitchAngelAndBikini. Before that call, the bikini is the
    /// enum's default value.
    /// </summary>
    public void SwitchAngel(CSGlobalDefineScript.ANGEL_TYPE angel)
    {
        m_Angel = angel;

        //依序切換按鈕圖片
        for (int i = 0; i < m_PhotoButtonArray.Length; ++i)
        {
            m_PhotoButtonArray[i].InitialPhoto(m_Angel, m_Bikini, i);
        }

        //切換獎勵按鈕
        m_GreatRewardButton.SetReward(m_Angel, m_Bikini);

        m_ExcellentRewardButton.SetReward(m_Angel, m_Bikini);
    }

    public void SwitchAngelAndBikini(CSGlobalDefineScript.ANGEL_TYPE angel, CSGlobalDefineScript.BIKINI_TYPE bikini)
    {
        m_Angel = angel;

        m_Bikini = bikini;

        //依序切換按鈕圖片
        for (int i = 0; i < m_PhotoButtonArray.Length; ++i)
        {
            m_PhotoButtonArray[i].InitialPhoto(angel, bikini, i);
        }

        //切換獎勵按鈕
        m_GreatRewardButton.SetReward(angel, bikini);

        m_ExcellentRewardButton.SetReward(angel, bikini);
    }

    private void FadeIn()
    {
        //執行淡入淡出特效

        HOTween.Kill(m_Panel1);

        HOTween.Kill(m_Panel2);

        // Alpha is reset to 0 after killing the tweens so the fade always starts from transparent.
        m_Panel1.alpha = 0.0f;

        m_Panel2.alpha = 0.0f;

        CSFunctionScript.BlendingToOne(m_Panel1, "alpha", 0.75f, EaseType.EaseOutSine);

        CSFunctionScript.BlendingToOne(m_Panel2, "alpha", 0.75f, EaseType.EaseOutSine);
    }

    private void FadeOut()
    {
        //執行淡入淡出特效

        HOTween.Kill(m_Panel1);

        HOTween.Kill(m_Panel2);

        // Only the first panel's fade has a callback. Both fades last 0.75 s, so the object is
        // destroyed when both have finished.
        CSFunctionScript.BlendingToZero(m_Panel1, "alpha", 0.75f, EaseType.EaseOutSine, FadeOutFinish);

        CSFunctionScript.BlendingToZero(m_Panel2, "alpha", 0.75f, EaseType.EaseOutSine);

        //淡出所有的載入的照片
        for (int i = 0; i < m_PhotoButtonArray.Length; ++i)
        {
            m_PhotoButtonArray[i].DisablePhoto();
        }
    }

    //淡入淡出特效結束
    private void FadeOutFinish()
    {
        // Destroys this object and its children, including the panels and buttons it references.
        Destroy(gameObject);
    }
}
