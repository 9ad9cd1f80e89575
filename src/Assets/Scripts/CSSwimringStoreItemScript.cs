/*
 * Fills one store entry from the swimring data table, the save data and the bargain table, and
 * animates its selection markers. The store list and the store buttons call InitialItem by message
 * with a data index. It can run again on the same entry after a buy or rent, so it first stops
 * running tweens and resets sprites. Which buttons, prices and the get circle show depends on the
 * buy type and on the save count, where -1 marks an owned swimring. Select toggles the select icon
 * or the looping Try blink, and SelectFadeOutFinish hides the icon once its shrink tween ends.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSSwimringStoreItemScript : MonoBehaviour
{
    public UISprite m_SwimringPhoto;
    public UILabel m_SwimringName;
    public UILabel m_SwimringDesc;
    public UIButton m_SelectButton;
    public UIButton m_RentButton;
    public UIButton m_BuyButton;
    public UILabel m_RentCount;
    public UILabel m_RentPrice;
    public UILabel m_BuyPrice;
    public UISprite m_BuyCoinIcon;
    public UISprite m_BuyCoinFrame;
    public GameObject m_RentGroup;
    public GameObject m_SelectIcon;
    public GameObject m_GetCircle;
    public UISprite m_OnSaleBorder;
    public GameObject m_OnSaleMark;
    public UISprite m_Try;

    public CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType;
    public int m_DataIndex;

    /// <summary>
    /// NGUI widgets draw through the nearest UIPanel up the hierarchy, so removing one on the entry
    /// itself leaves its widgets to an ancestor panel.
    /// </summary>
    void Start()
    {
        UIPanel uiPanel = GetComponent<UIPanel>();
        if (uiPanel)
            Destroy(uiPanel);
    }

    void InitialItem(int index)
    {
        // InitialItem can run again on a live entry, so tweens left running by Select are killed
        // first; otherwise the looping Try blink or a scale tween would keep overwriting the reset
        // alpha and scale.
        Holoville.HOTween.HOTween.Kill(m_Try);
        if (m_SelectIcon != null)
        {
            Holoville.HOTween.HOTween.Kill(m_SelectIcon);
            m_SelectIcon.transform.localScale = Vector3.one;
        }
        if (m_Try)
            m_Try.gameObject.SetActiveRecursively(false);

        // Reset to the pair that every buy type uses except BUYBYCOIN_TYPE, which swaps them
        // below; without this reset, a re-initialised entry would keep the other pair.
        m_BuyCoinIcon.spriteName = "UICHCoin";
        m_BuyCoinFrame.spriteName = "UICHCoin_Line";

        m_DataIndex = index;
        // An index past the array end throws; a null entry keeps m_SwimringType from before and
        // greys the entry out below.
        CSDataBaseScript.CSSwimringData swimringData = CSDataBaseScript.GetInstance().m_SwimringDataArray[index];
        if (swimringData != null)
            m_SwimringType = swimringData.m_SwimringType;

        m_GetCircle.SetActiveRecursively(false);

        // 目前是否為折扣中 如果不是 關掉折扣牌子
        if (swimringData == null || !CSDataBaseScript.GetInstance().m_BargainSwimrings.ContainsKey((int)m_SwimringType) || CSSaveDataScript.m_SwimringSaveArray[(int)m_SwimringType].m_Count == -1)
        {
            // This is also reached when data is missing. The null test comes first in the
            // condition so that a stale type never indexes the save array. The sale badge is only
            // ever hidden in this method, never turned back on.
            m_OnSaleBorder.gameObject.SetActiveRecursively(false);
            m_OnSaleMark.SetActiveRecursively(false);
        }

        if (swimringData == null)
        {
            // With data missing, the photo is darkened to a quarter brightness and all three
            // buttons are disabled.
            m_SwimringPhoto.color = new Color(0.25f, 0.25f, 0.25f, 1);

            m_SelectButton.isEnabled = false;
            m_RentButton.isEnabled = false;
            m_BuyButton.isEnabled = false;

            m_SwimringName.gameObject.SetActiveRecursively(false);
            m_SwimringDesc.gameObject.SetActiveRecursively(false);

            if (m_SelectIcon != null)
                m_SelectIcon.gameObject.SetActiveRecursively(false);
        }
        else
        {
            m_SwimringPhoto.spriteName = swimringData.m_SwimringIconName;
            m_SwimringName.text = swimringData.m_SwimringNameCHT;
            m_SwimringDesc.text = swimringData.m_SwimringDescCHT;
            // Only the currently selected swimring keeps its select icon, at full scale.
            if (m_SwimringType == CSSelectScript.m_SelectSwimring.m_SwimringType)
            {
                if (m_SelectIcon != null)
                    m_SelectIcon.transform.localScale = Vector3.one;
            }
            else
            {
                if (m_SelectIcon != null)
                    m_SelectIcon.gameObject.SetActiveRecursively(false);
            }

            // 目前物件為贈送物件時
            if (swimringData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.PRESENT_TYPE)
            {
                // Present items never show rent or buy controls; the get circle marks one that has
                // already been received.
                m_RentButton.gameObject.SetActiveRecursively(false);
                m_BuyButton.gameObject.SetActiveRecursively(false);
                m_RentGroup.SetActiveRecursively(false);
                if (CSSaveDataScript.m_SwimringSaveArray[(int)m_SwimringType].m_Count == -1)         //已經購買的是-1
                    m_GetCircle.SetActiveRecursively(true);
                else
                    m_GetCircle.SetActiveRecursively(false);
            }
            else if (swimringData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BOTH_TYPE)     //目前物件為租借or購買時
            {
                if (CSSaveDataScript.m_SwimringSaveArray[(int)m_SwimringType].m_Count == -1)
                {
                    m_RentButton.gameObject.SetActiveRecursively(false);
                    m_BuyButton.gameObject.SetActiveRecursively(false);
                    m_RentGroup.SetActiveRecursively(false);
                    m_GetCircle.SetActiveRecursively(true);
                }
                else
                {
                    // 如果在折扣中 需要顯示折扣價格 否則顯示原價
                    if (CSDataBaseScript.GetInstance().m_BargainSwimrings.ContainsKey((int)m_SwimringType))
                    {
                        CSDataBaseScript.CSBargain bargain = CSDataBaseScript.GetInstance().m_BargainSwimrings[(int)m_SwimringType];
                        m_RentPrice.text = bargain.m_RentPrice.ToString();
                        m_BuyPrice.text = bargain.m_BuyPrice.ToString();
                    }
                    else
                    {
                        m_RentPrice.text = swimringData.m_RentPrice.ToString();
                        m_BuyPrice.text = swimringData.m_BuyPrice.ToString();
                    }

                    m_RentButton.gameObject.SetActiveRecursively(true);
                    // Mirrors the buy button's height: with the buy button at y = -40 the rent
                    // button goes to y = 40, keeping its own x and z.
                    m_RentButton.transform.localPosition = new Vector3(m_RentButton.transform.localPosition.x, -m_BuyButton.transform.localPosition.y, m_RentButton.transform.localPosition.z);
                    m_BuyButton.gameObject.SetActiveRecursively(true);
                    m_RentGroup.SetActiveRecursively(true);
                    // The count is not -1 here, so the label shows the number of rents stored in
                    // save data.
                    m_RentCount.text = CSSaveDataScript.m_SwimringSaveArray[(int)m_SwimringType].m_Count.ToString();
                }
            }
            else if (swimringData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCOIN_TYPE)    // 購買時
            {
                m_RentGroup.SetActiveRecursively(false);
                m_RentButton.gameObject.SetActiveRecursively(false);

                m_BuyCoinIcon.spriteName = "UICOIN"; // 將購買物件換為金幣
                // Each swapped sprite is resized to its own atlas inner rectangle so the coin art
                // keeps its pixel size.
                m_BuyCoinIcon.transform.localScale = new Vector3(m_BuyCoinIcon.GetAtlasSprite().inner.width, m_BuyCoinIcon.GetAtlasSprite().inner.height, 0);
                m_BuyCoinFrame.spriteName = "UICOIN_Line";
                m_BuyCoinFrame.transform.localScale = new Vector3(m_BuyCoinFrame.GetAtlasSprite().inner.width, m_BuyCoinFrame.GetAtlasSprite().inner.height, 0);

                if (CSSaveDataScript.m_SwimringSaveArray[(int)m_SwimringType].m_Count == -1)
                {
                    m_BuyButton.gameObject.SetActiveRecursively(false);
                    m_GetCircle.SetActiveRecursively(true);
                }
                else
                {
                    m_BuyButton.gameObject.SetActiveRecursively(true);

                    // 如果在折扣中 需要顯示折扣價格 否則顯示原價
                    if (CSDataBaseScript.GetInstance().m_BargainSwimrings.ContainsKey((int)m_SwimringType))
                    {
                        CSDataBaseScript.CSBargain bargain = CSDataBaseScript.GetInstance().m_BargainSwimrings[(int)m_SwimringType];
                        m_BuyPrice.text = bargain.m_BuyPrice.ToString();
                    }
                    else
                        m_BuyPrice.text = swimringData.m_BuyPrice.ToString();
                }
            }
            else if (swimringData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCHCOIN_TYPE) // 用兒時金幣購買
            {
                m_RentGroup.SetActiveRecursively(false);
                m_RentButton.gameObject.SetActiveRecursively(false);

                // Owned entries hide the buy button and show the get circle; otherwise the buy
                // price shows the bargain price when one exists, else the data price.
                if (CSSaveDataScript.m_SwimringSaveArray[(int)m_SwimringType].m_Count == -1)
                {
                    m_BuyButton.gameObject.SetActiveRecursively(false);
                    m_GetCircle.SetActiveRecursively(true);
                }
                else
                {
                    m_BuyButton.gameObject.SetActiveRecursively(true);

                    // 如果在折扣中 需要顯示折扣價格 否則顯示原價
                    if (CSDataBaseScript.GetInstance().m_BargainSwimrings.ContainsKey((int)m_SwimringType))
                    {
                        CSDataBaseScript.CSBargain bargain = CSDataBaseScript.GetInstance().m_BargainSwimrings[(int)m_SwimringType];
                        m_BuyPrice.text = bargain.m_BuyPrice.ToString();
                    }
                    else
                        m_BuyPrice.text = swimringData.m_BuyPrice.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Does nothing on an entry without a select icon. Enabling an entry that has a Try sprite and
    /// a save count of 0 blinks that sprite instead of showing the icon; otherwise the icon pops
    /// in.
    /// </summary>
    public void Select(bool enable)
    {
        if (m_SelectIcon == null)
            return;

        if (enable)
        {
            if (m_Try && CSSaveDataScript.m_SwimringSaveArray[(int)m_SwimringType].m_Count == 0)
            {
                m_Try.gameObject.SetActiveRecursively(true);
                m_Try.alpha = 0;
                Holoville.HOTween.HOTween.Kill(m_Try);
                // Alpha goes from 0 to 1 in 0.25 s and back, forever (Loops -1, yoyo), until
                // Select(false) or InitialItem kills it.
                Holoville.HOTween.HOTween.To(m_Try, 0.25f, new TweenParms().Prop("alpha", 1).Ease(EaseType.EaseOutQuad).Loops(-1, LoopType.Yoyo));
            }
            else
            {
                m_SelectIcon.gameObject.SetActiveRecursively(true);
                // Starts at 0.3 scale and bounces to full size over 0.5 s.
                m_SelectIcon.transform.localScale = Vector3.one * 0.3f;
                CSFunctionScript.LocalScaleTo(m_SelectIcon.transform, Vector3.one, 0.5f, EaseType.EaseOutBounce, null);
            }
        }
        else
        {
            if (m_Try)
            {
                Holoville.HOTween.HOTween.Kill(m_Try);
                m_Try.gameObject.SetActiveRecursively(false);
            }
            // The icon stays active while it shrinks to 0.3; SelectFadeOutFinish hides it when the
            // tween completes.
            CSFunctionScript.LocalScaleTo(m_SelectIcon.transform, Vector3.one * 0.3f, 0.5f, EaseType.EaseOutQuad, SelectFadeOutFinish);
        }
    }
    void SelectFadeOutFinish()
    {
        m_SelectIcon.gameObject.SetActiveRecursively(false);
    }
}
