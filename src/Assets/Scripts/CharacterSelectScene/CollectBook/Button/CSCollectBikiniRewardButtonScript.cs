/*
 * Grants a collection-book reward for one bikini: a click reads the bikini's gold or silver reward
 * data and applies it. Coins are added to the saved totals, and bikini, swimring and item counts
 * are increased unless they are -1. Each change is saved when it is applied, an analytics event
 * names the redeemed reward, and the collect data is saved last.
 */
using UnityEngine;

public class CSCollectBikiniRewardButtonScript : MonoBehaviour 
{
    // 按鈕種類
    public enum BUTTON_TYPE
    {
        SILVERREWARD,
        GOLDREWARD
    }

    //按鈕種類
    public BUTTON_TYPE m_ButtonType;

	// 目前所使用的泳衣名稱
    public CSGlobalDefineScript.BIKINI_TYPE m_BikiniType;

    //獲得獎勵
    void Reward(CSDataBaseScript.CSRewardData reward)
    {
        //金錢
        if (reward.m_RewardType == CSGlobalDefineScript.REWARD_TYPE.GAME_COIN)
        {
            // Coin totals are saved right after they change.
            CSSaveDataScript.m_TotalCoins += reward.m_RewardCount;
            CSSaveDataScript.SaveCoins();
        }
        // 小朋友的金錢
        else if (reward.m_RewardType == CSGlobalDefineScript.REWARD_TYPE.CHILDHOOD_COIN)
        {
            CSSaveDataScript.m_TotalChildhoodCoins += reward.m_RewardCount;
            CSSaveDataScript.SaveCoins();
        }
        // 泳衣
        else if(reward.m_RewardType == CSGlobalDefineScript.REWARD_TYPE.BIKINI)
        {
            // Entries with a count of -1 are left unchanged; any other count grows by the reward
            // count. For example, 2 plus a reward of 3 gives 5.
            if (CSSaveDataScript.m_BikiniSaveArray[(int)reward.m_RewrdBikiniType].m_Count != -1)
            {
                CSSaveDataScript.m_BikiniSaveArray[(int)reward.m_RewrdBikiniType].m_Count += reward.m_RewardCount;
                CSSaveDataScript.SaveBikini();
            }
                
        }
        // 泳圈
        else if (reward.m_RewardType == CSGlobalDefineScript.REWARD_TYPE.SWIMRING)
        {
            if (CSSaveDataScript.m_SwimringSaveArray[(int)reward.m_RewardSwimringType].m_Count != -1)
            {
                CSSaveDataScript.m_SwimringSaveArray[(int)reward.m_RewardSwimringType].m_Count += reward.m_RewardCount;
                CSSaveDataScript.SaveSwimring();
            }
                
        }
        // 道具
        else if(reward.m_RewardType == CSGlobalDefineScript.REWARD_TYPE.ITEM)
        {
            if (CSSaveDataScript.m_ItemSaveArray[(int)reward.m_RewrdItemType].m_Count != -1)
            {
                CSSaveDataScript.m_ItemSaveArray[(int)reward.m_RewrdItemType].m_Count += reward.m_RewardCount;
                CSSaveDataScript.SaveItem();
            }
        }
    }

    //當被點下去的時候
    void OnClick()
    {
		CSDataBaseScript.CSBikiniData data = CSDataBaseScript.GetInstance().GetBikiniData(m_BikiniType);
		//金牌獎勵
        if (m_ButtonType == BUTTON_TYPE.GOLDREWARD)
	    {
			data = CSDataBaseScript.GetInstance().GetBikiniData(m_BikiniType);
			Reward(data.m_CollectGlodRewardType);
            // The event string is the bikini type, an underscore, and the reward object converted
            // to a string.
            CSFlurryEventHandler.Instance.CollectBook_Redeem(data.m_BikiniType + "_" + data.m_CollectGlodRewardType);
	    }

        //銀牌獎勵
        else if (m_ButtonType == BUTTON_TYPE.SILVERREWARD)
	    {
			data = CSDataBaseScript.GetInstance().GetBikiniData(m_BikiniType);
			Reward(data.m_CollectSilverRewardData);
            CSFlurryEventHandler.Instance.CollectBook_Redeem(data.m_BikiniType + "_" + data.m_CollectSilverRewardData);
	    }

        //存檔
        CSSaveDataScript.SaveCollect();
    }
}
