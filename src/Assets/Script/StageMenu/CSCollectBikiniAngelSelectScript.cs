/*
 * Steps the selected angel backward or forward on each click, wrapping between ANGEL_01 and
 * ANGEL_05, and cross-fades the portrait sprite. The index is static, so every instance of this
 * script (each previous or next button) reads and writes the same value, and Start puts it back to
 * ANGEL_01. The new angel is applied only when the 0.5 s fade-out ends: FadeOutFinish tells the
 * control script to switch, swaps the portrait and fades it back in.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSCollectBikiniAngelSelectScript : MonoBehaviour 
{
    public enum BUTTON_TYPE
    {
        BEFORE,

        NEXT
    }

    public BUTTON_TYPE m_ButtonType;

    public CSCollectBikiniControlScript m_CollectBikiniControlScript;

    //天使選擇頭貼
    public UISprite m_AngelSprite;

    /// <summary>
    /// Static and shared, so a click on either button moves the same index.
    /// </summary>
    private static int m_AngelTypeIndex = (int)CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01;

    //畫面開啟時從第一位天使開始
    private void Start()
    {
        m_AngelTypeIndex = (int)CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01;
    }

    private void OnClick()
    {
        //點選上一個
        if (m_ButtonType == BUTTON_TYPE.BEFORE)
        {
            // Wrap-around: previous from ANGEL_01 jumps to ANGEL_05, and next from ANGEL_05 goes
            // to ANGEL_01. The plain decrement and increment rely on the angel values being
            // consecutive integers.
            if (m_AngelTypeIndex == (int)CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01)
            {
                m_AngelTypeIndex = (int)CSGlobalDefineScript.ANGEL_TYPE.ANGEL_05;
            }
            else
            {
                m_AngelTypeIndex--;
            }
        }
        else if (m_ButtonType == BUTTON_TYPE.NEXT)     //點選下一個
        {
            if (m_AngelTypeIndex == (int)CSGlobalDefineScript.ANGEL_TYPE.ANGEL_05)
            {
                m_AngelTypeIndex = (int)CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01;
            }
            else
            {
                m_AngelTypeIndex++;
            }
        }

        //執行淡入淡出特效
        HOTween.Kill(m_AngelSprite);
        
        //淡出特效
        CSFunctionScript.ColorTo(m_AngelSprite, new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.5f, EaseType.EaseOutQuart, FadeOutFinish, 0.0f);
    }

    //淡出特效結束，切換小圖與相簿
    private void FadeOutFinish()
    {
        // Reads the index when the fade ends, so a click made during the fade-out kills the old
        // tween and the latest index is the one applied.
        m_CollectBikiniControlScript.SwitchAngel((CSGlobalDefineScript.ANGEL_TYPE)m_AngelTypeIndex);

        m_AngelSprite.spriteName = CSDataBaseScript.GetInstance().GetAngelData((CSGlobalDefineScript.ANGEL_TYPE)m_AngelTypeIndex).m_AngelIconName;

        // Sets the scale after the sprite name changes so the widget takes the pixel size of the
        // new atlas sprite.
        m_AngelSprite.transform.localScale =
            new Vector3(m_AngelSprite.GetAtlasSprite().inner.width, m_AngelSprite.GetAtlasSprite().inner.height, 0);

        //執行淡入淡出特效
        HOTween.Kill(m_AngelSprite);

        // Fades back to opaque white over 0.5 s.
        CSFunctionScript.ColorTo(m_AngelSprite, Color.white, 0.5f, EaseType.EaseOutQuart);
    }
}
