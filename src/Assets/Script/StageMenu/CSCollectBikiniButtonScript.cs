/*
 * Runs one button of the bikini collection screen: a GREAT (silver) reward, an EXCELLENT (gold)
 * reward, or close. SetReward stores the angel and bikini and passes the saved claimed flag for
 * this tier to CanGetReward. CanGetReward puts the button in one of three states (claimed,
 * claimable or incomplete) by checking the five photo ranks against the tier. A reward click
 * grants the reward through Reward, sets and saves the claimed flag, then calls CanGetReward again
 * so the button turns to its claimed state.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class CSCollectBikiniButtonScript : MonoBehaviour 
{
    public enum BUTTON_TYPE
    {
        GREATREWARD,

        EXCELLENTREWARD,

        COLSE
    }

    /// <summary>
    /// Chosen per button; COLSE closes the whole screen instead of granting anything.
    /// </summary>
    public BUTTON_TYPE m_Type;

    public CSCollectBikiniControlScript m_CollectBikiniControlScript;

    public UIButton m_Button;

    public GameObject m_RewardInfo;

    public GameObject m_RewardCanGet;

    public GameObject m_RewardGeted;

    public UISprite m_RewardIcon;

    public UILabel m_RewardCount;

    public UISprite m_ButtonSprite;

    /// <summary>
    /// Set by SetReward and read by OnClick, so SetReward must run before a reward button is
    /// clicked.
    /// </summary>
    protected CSGlobalDefineScript.ANGEL_TYPE m_Angel;

    protected CSGlobalDefineScript.BIKINI_TYPE m_Bikini;

    /// <summary>
    /// isgeted is the saved claimed flag for this tier, and type is the lowest rank every photo
    /// must reach.
    /// </summary>
    private void CanGetReward(bool isgeted, CSGlobalDefineScript.PHOTORANK_TYPE type)
    {
        //要是是已經領取過
        if (isgeted == true)
        {
            //隱藏顯示獎勵與可領取
            m_RewardGeted.SetActiveRecursively(true);

            // Claimed state: only the claimed marker stays visible and the button is disabled, so
            // the reward can't be taken twice.
            m_RewardInfo.SetActiveRecursively(false);

            m_RewardCanGet.SetActiveRecursively(false);

            //設定按鈕不可點選
            m_Button.isEnabled = false;

            //更改圖案
            m_ButtonSprite.spriteName = "UIbuttonno";
        }
        else
        {
            //更改圖案
            if (type == CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT)
            {
                // An unclaimed button gets a tier-specific sprite whether or not it is claimable
                // yet.
                m_ButtonSprite.spriteName = "UIOPbutton01";
            }
            else if (type == CSGlobalDefineScript.PHOTORANK_TYPE.GREAT)
            {
                m_ButtonSprite.spriteName = "UIbuttonok";
            }

            //偵測是否已經照完所有圖片
            bool iscompleted = true;

            // Scans the five photo slots, indices 0 to 4, of this angel and bikini.
            for (int i = 0; i < 5; ++i)
            {
                CSGlobalDefineScript.PHOTORANK_TYPE rank =
                CSPhotoAlbumDataScript.GetImageRank(m_Angel, m_Bikini, i);

                // Relies on the numeric order of PHOTORANK_TYPE. Any slot whose rank value is
                // above the tier's value marks the set as incomplete and ends the scan early.
                if ((int)rank > (int)type)
                {
                    //若是出現超過類型就表示該圖片沒拍照
                    iscompleted = false;

                    break;
                }
            }

            // Every slot passed, so the reward can be claimed.
            if (iscompleted == true)
            {
                //可以點按鈕
                m_Button.isEnabled = true;

                //顯示可領取
                m_RewardGeted.SetActiveRecursively(false);

                m_RewardInfo.SetActiveRecursively(false);

                m_RewardCanGet.SetActiveRecursively(true);

                //讀取泳裝資料
                CSDataBaseScript.CSBikiniData _Data = CSDataBaseScript.GetInstance().GetBikiniData(m_Bikini);

                //顯示請取的獎勵
                if (type == CSGlobalDefineScript.PHOTORANK_TYPE.GREAT)
                {
                    // The GREAT tier shows the silver reward data. Any other tier shows the gold
                    // reward data.
                    SetRewardInfo(_Data.m_CollectSilverRewardData);
                }
                else
                {
                    SetRewardInfo(_Data.m_CollectGlodRewardType);
                }
            }
            else
            {
                //不可以點按鈕
                m_Button.isEnabled = false;

                //隱藏獎勵
                m_RewardGeted.SetActiveRecursively(false);

                // Incomplete state: the button is disabled and the reward-info object is shown
                // instead of the claimable marker.
                m_RewardInfo.SetActiveRecursively(true);

                m_RewardCanGet.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Called by the control script whenever the angel or bikini changes. For the COLSE type it
    /// only stores the pair.
    /// </summary>
    public void SetReward(CSGlobalDefineScript.ANGEL_TYPE angel, CSGlobalDefineScript.BIKINI_TYPE bikini)
    {
        m_Angel = angel;

        m_Bikini = bikini;

        if (m_Type == BUTTON_TYPE.GREATREWARD)
        {
            // The claimed flags live in a 2D save array indexed by the angel and bikini enum
            // values.
            CanGetReward(CSSaveDataScript.m_CollectBikiniRewardArray[(int)angel, (int)bikini].m_SilverRewardGet, CSGlobalDefineScript.PHOTORANK_TYPE.GREAT);
        }
        else if (m_Type == BUTTON_TYPE.EXCELLENTREWARD)
        {
            CanGetReward(CSSaveDataScript.m_CollectBikiniRewardArray[(int)angel, (int)bikini].m_GoldRewardGet, CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT);
        }
    }

    /// <summary>
    /// Picks the icon sprite for the reward type: a fixed name for coins and items, or the icon
    /// from the database for bikinis and swimrings. It then sizes the icon and writes the count. A
    /// reward or item type not listed here leaves the previous sprite name in place.
    /// </summary>
    private void SetRewardInfo(CSDataBaseScript.CSRewardData data)
    {
        //設定獎勵圖片
        switch (data.m_RewardType)
        {
            case CSGlobalDefineScript.REWARD_TYPE.GAME_COIN:
                m_RewardIcon.spriteName = "UICOIN";
                break;

            case CSGlobalDefineScript.REWARD_TYPE.CHILDHOOD_COIN:
                m_RewardIcon.spriteName = "UICHCoin";
                break;

            case CSGlobalDefineScript.REWARD_TYPE.BIKINI:
                {
                    CSDataBaseScript.CSBikiniData _BikiniData = CSDataBaseScript.GetInstance().GetBikiniData(data.m_RewrdBikiniType);

                    m_RewardIcon.spriteName = _BikiniData.m_BikiniIconName;
                    break;
                }               

            case CSGlobalDefineScript.REWARD_TYPE.SWIMRING:
                {
                    CSDataBaseScript.CSSwimringData _SwimringData = CSDataBaseScript.GetInstance().GetSwimringData(data.m_RewardSwimringType);

                    m_RewardIcon.spriteName = _SwimringData.m_SwimringIconName;
                    break;
                }

            case CSGlobalDefineScript.REWARD_TYPE.ITEM:
                 {
                    switch (data.m_RewrdItemType)
                    {
                        case CSGlobalDefineScript.ITEM_TYPE.ITEM_WING:
                            m_RewardIcon.spriteName = "UIItemWing";
                            break;

                        case CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE:
                            m_RewardIcon.spriteName = "UIItemBubble";
                            break;

                        case CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE:
                            m_RewardIcon.spriteName = "UIItemMegnete";
                            break;
                    }
                    break;
                }
        }

        // Runs after the sprite name is set so the scale matches the new atlas sprite's inner
        // size.
        m_RewardIcon.transform.localScale =
            new Vector3(m_RewardIcon.GetAtlasSprite().inner.width, m_RewardIcon.GetAtlasSprite().inner.height, 0);

        //設定數量
        m_RewardCount.text = data.m_RewardCount.ToString();
    }

    /// <summary>
    /// Loads the notification prefab from Resources, parents it under the object tagged UIAnchor at
    /// z −15, and sends it Show with an ArrayList of [sprite name, count]. RequireReceiver makes
    /// Unity log an error if nothing handles Show.
    /// </summary>
    private void ShowRewardNotification(string spritename, int count)
    {
        //獲得預覽panel
        GameObject _RewardNotification =
            Resources.Load("UI/RewardNotification", typeof(GameObject)) as GameObject;

        GameObject _RewardNotificationObj = Instantiate(_RewardNotification, Vector3.zero, Quaternion.identity) as GameObject;

        // Position and scale are set after parenting, so they are relative to the anchor.
        _RewardNotificationObj.transform.parent = GameObject.FindGameObjectWithTag("UIAnchor").transform;

        _RewardNotificationObj.transform.localPosition = new Vector3(0.0f, 0.0f, -15.0f);

        _RewardNotificationObj.transform.localScale = Vector3.one;

        //送出預覽訊息
        ArrayList _Obj = new ArrayList();
        _Obj.Add(spritename);
        _Obj.Add(count);

        _RewardNotificationObj.SendMessage("Show", _Obj, SendMessageOptions.RequireReceiver);
    }

    private void OnClick()
    {
        if (m_Type == BUTTON_TYPE.COLSE)
        {
            // FadeOut is private on the control script, so it is reached by SendMessage rather
            // than a direct call.
            m_CollectBikiniControlScript.gameObject.SendMessage("FadeOut", SendMessageOptions.RequireReceiver);
        }
        else if (m_Type == BUTTON_TYPE.EXCELLENTREWARD)
        {
            //讀取泳裝資料
            CSDataBaseScript.CSBikiniData _BikiniData = CSDataBaseScript.GetInstance().GetBikiniData(m_Bikini);

            //執行獎勵
            Reward(_BikiniData.m_CollectGlodRewardType);

            //更新時光交替領取獎金記錄檔
            CSSaveDataScript.m_CollectBikiniRewardArray[(int)m_Angel,
            (int)m_Bikini].m_GoldRewardGet = true;

            //把時光交替領取獎金記錄檔寫進去
            CSSaveDataScript.SaveCollect();
            //設定為已經獲得不能按
            CanGetReward(CSSaveDataScript.m_CollectBikiniRewardArray[(int)m_Angel,
            (int)m_Bikini].m_GoldRewardGet,
            CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT);
        }
        else if (m_Type == BUTTON_TYPE.GREATREWARD)
        {
            //讀取泳裝資料
            CSDataBaseScript.CSBikiniData _BikiniData = CSDataBaseScript.GetInstance().GetBikiniData(m_Bikini);

            //執行獎勵
            Reward(_BikiniData.m_CollectSilverRewardData);

            //更新時光交替領取獎金記錄檔
            CSSaveDataScript.m_CollectBikiniRewardArray[(int)m_Angel,
            (int)m_Bikini].m_SilverRewardGet = true;

            //把時光交替領取獎金記錄檔寫進去
            CSSaveDataScript.SaveCollect();
            //設定為以經領取
            CanGetReward(CSSaveDataScript.m_CollectBikiniRewardArray[(int)m_Angel,
            (int)m_Bikini].m_SilverRewardGet,
            CSGlobalDefineScript.PHOTORANK_TYPE.GREAT);
        }
    }

    /// <summary>
    /// Adds the reward to the saved totals and shows a notification. Coins go to the coin totals,
    /// followed by SaveCoins. For bikinis, swimrings and items, a stored count of exactly −1 is
    /// left unchanged and not saved, but the notification is still shown. For example, a stored
    /// count of 2 plus a reward of 3 saves 5.
    /// </summary>
    private void Reward(CSDataBaseScript.CSRewardData reward)
    {
        switch (reward.m_RewardType)
        {
            case CSGlobalDefineScript.REWARD_TYPE.GAME_COIN:
                //增加金額
                CSSaveDataScript.m_TotalCoins += reward.m_RewardCount;

                //儲存
                CSSaveDataScript.SaveCoins();

                ShowRewardNotification("UICOIN", reward.m_RewardCount);
                break;

            case CSGlobalDefineScript.REWARD_TYPE.CHILDHOOD_COIN:
                //增加金額
                CSSaveDataScript.m_TotalChildhoodCoins += reward.m_RewardCount;

                //儲存
                CSSaveDataScript.SaveCoins();

                ShowRewardNotification("UICHCoin", reward.m_RewardCount);
                break;

            case CSGlobalDefineScript.REWARD_TYPE.BIKINI:
                {
                    if (CSSaveDataScript.m_BikiniSaveArray[(int)reward.m_RewrdBikiniType].m_Count != -1)
                    {
                        //增加數量
                        CSSaveDataScript.m_BikiniSaveArray[(int)reward.m_RewrdBikiniType].m_Count += reward.m_RewardCount;

                        //儲存
                        CSSaveDataScript.SaveBikini();
                    }

                    CSDataBaseScript.CSBikiniData _BikiniData = CSDataBaseScript.GetInstance().GetBikiniData(reward.m_RewrdBikiniType);

                    // The notification is skipped if the database has no entry for this bikini;
                    // the count change above has already happened.
                    if (_BikiniData != null)
                    {
                        ShowRewardNotification(_BikiniData.m_BikiniIconName, reward.m_RewardCount);
                    }
                    break;
                }

            case CSGlobalDefineScript.REWARD_TYPE.SWIMRING:
                {
                    if (CSSaveDataScript.m_SwimringSaveArray[(int)reward.m_RewardSwimringType].m_Count != -1)
                    {
                        //增加數量
                        CSSaveDataScript.m_SwimringSaveArray[(int)reward.m_RewardSwimringType].m_Count += reward.m_RewardCount;

                        //儲存
                        CSSaveDataScript.SaveSwimring();
                    }

                    CSDataBaseScript.CSSwimringData _SwimringData = CSDataBaseScript.GetInstance().GetSwimringData(reward.m_RewardSwimringType);

                    if (_SwimringData != null)
                    {
                        ShowRewardNotification(_SwimringData.m_SwimringIconName, reward.m_RewardCount);
                    }

                    break;
                }

            case CSGlobalDefineScript.REWARD_TYPE.ITEM:
                {
                    if (CSSaveDataScript.m_ItemSaveArray[(int)reward.m_RewrdItemType].m_Count != -1)
                    {
                        //增加數量
                        CSSaveDataScript.m_ItemSaveArray[(int)reward.m_RewrdItemType].m_Count += reward.m_RewardCount;

                        //儲存
                        CSSaveDataScript.SaveItem();
                    }

                    // Uses the same item icon names as SetRewardInfo, so the notification matches
                    // the icon on the button.
                    switch (reward.m_RewrdItemType)
                    {
                        case CSGlobalDefineScript.ITEM_TYPE.ITEM_WING:
                            ShowRewardNotification("UIItemWing", reward.m_RewardCount);
                            break;

                        case CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE:
                            ShowRewardNotification("UIItemBubble", reward.m_RewardCount);
                            break;

                        case CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE:
                            ShowRewardNotification("UIItemMegnete", reward.m_RewardCount);
                            break;
                    }
                    break;
                }
        }
    }
}
