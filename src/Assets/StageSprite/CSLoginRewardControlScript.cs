/*
 * Shows the daily login reward board and grants one reward each time it is shown. Start marks the
 * slots already claimed in the saved cycle, moves to the next group of rewards once all seven are
 * claimed, and fills every slot from the current group. FadeIn grows the board and fades the
 * panels in. Its end calls FadeInFinish, which scrolls the item strip to the current slot and
 * fades it in; that fade's end calls Reward, which credits and saves the prize and advances the
 * saved index. FadeOut shrinks and fades the board, and FadeOutFinish then destroys it.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSLoginRewardControlScript : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
        // Every slot starts unmarked; only slots below the saved index are marked again below.
        foreach (CSLoginRewardItemScript item in m_RewardItemScript)
        {
            item.ShowMarked(false);
        }

        // A full cycle of seven has been claimed, so move to the next of the four groups, wrapping
        // 3 back to 0, and restart at slot 0 with no marks. Example: index 7 in group 3 gives
        // group 0, index 0.
        if (CSSaveDataScript.m_RewardIndex >= 7)
        {
            ++CSSaveDataScript.m_RewardGroupIndex;
            if (CSSaveDataScript.m_RewardGroupIndex >= 4)
            {
                CSSaveDataScript.m_RewardGroupIndex = 0;
            }

            CSSaveDataScript.m_RewardIndex = 0;
        }
        else if (CSSaveDataScript.m_RewardIndex > 0)
        {
            // Slots 0 to m_RewardIndex - 1 were already claimed; with index 3, slots 0, 1 and 2
            // show their mark.
            for (int i = 0; i < CSSaveDataScript.m_RewardIndex; ++i)
            {
                m_RewardItemScript[i].ShowMarked(true);
            }
        }

        // Slot i shows entry i of the current group, so the group's m_DataArray must hold at least
        // as many entries as there are slots.
        int index = 0;
        foreach (CSLoginRewardItemScript item in m_RewardItemScript)
        {
            // type_index stays 0 for coin rewards, which have no sub-type; for the other types it
            // is the enum value that SetItem casts back to pick the icon.
            int type_index = 0;
            if (m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[index].m_Type == CSGlobalDefineScript.REWARD_TYPE.BIKINI)
            {
                type_index = (int)m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[index].m_BikiniType;
            }
            else if (m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[index].m_Type == CSGlobalDefineScript.REWARD_TYPE.SWIMRING)
            {
                type_index = (int)m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[index].m_SwimringType;
            }
            else if (m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[index].m_Type == CSGlobalDefineScript.REWARD_TYPE.ITEM)
            {
                type_index = (int)m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[index].m_ItemType;
            }

            item.SetItem(m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[index].m_Type, type_index, m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[index].m_Count);
            ++index;
        }

	}

    /// <summary>
    /// One reward entry: only the sub-type field that matches m_Type is read, and m_Count is the
    /// amount granted.
    /// </summary>
    [System.Serializable]
    public class RewardData
    {
        public CSGlobalDefineScript.REWARD_TYPE m_Type;
        public CSGlobalDefineScript.BIKINI_TYPE m_BikiniType;
        public CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType;
        public CSGlobalDefineScript.ITEM_TYPE m_ItemType;
        public int m_Index;
        public int m_Count;
        public bool m_Marked;
    }

    /// <summary>
    /// The seven rewards of one cycle, one per slot.
    /// </summary>
    [System.Serializable]
    public class RewardDataArray
    {
        public RewardData[] m_DataArray = new RewardData[7];
    }

    /// <summary>
    /// Starts at half size and zero alpha, then grows to full size while the two outer panels fade
    /// in over 0.5 s; the item panel stays hidden until FadeInFinish.
    /// </summary>
    void FadeIn()
    {
        gameObject.transform.localScale = Vector3.one * 0.5f;
        gameObject.transform.LocalScaleTo(Vector3.one, 0.5f, EaseType.EaseOutSine, null, 0f, false);

        m_MyPanel.alpha = 0.0f;
        m_MyPanel.BlendingToOne("alpha", 0.5f, EaseType.EaseOutQuart, FadeInFinish, 0f);

        m_SceondPanel.alpha = 0.0f;
        m_SceondPanel.BlendingToOne("alpha", 0.5f, EaseType.EaseOutQuart, null, 0f);

        m_ItemPanel.alpha = 0.0f;
    }

    /// <summary>
    /// Slots are 330 units apart, so the item panel is shifted left and its clip range x right by
    /// the same amount to bring the current slot into view; with m_RewardIndex 2 the panel sits at
    /// x -660 and the clip range x is 660.
    /// </summary>
    void FadeInFinish()
    {
        m_ItemPanel.BlendingToOne("alpha", 0.5f, EaseType.EaseOutQuart, Reward, 0f);

        m_ItemPanel.transform.localPosition = new Vector3(CSSaveDataScript.m_RewardIndex * -330.0f, 0, -1.0f);
        m_ItemPanel.clipRange = new Vector4(CSSaveDataScript.m_RewardIndex * 330.0f, m_ItemPanel.clipRange.y, m_ItemPanel.clipRange.z, m_ItemPanel.clipRange.w);
    }

    /// <summary>
    /// Runs after the item panel fade-in and uses the same m_RewardIndex that FadeInFinish scrolled
    /// to, so the animated slot and the credited entry match.
    /// </summary>
    void Reward()
    {
        m_RewardItemScript[CSSaveDataScript.m_RewardIndex].GetReward();

        RewardData reward_data = m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[CSSaveDataScript.m_RewardIndex];
        // Coins add straight to the totals; bikini, swimring and item rewards add to the matching
        // save entry only when its count is not -1, and otherwise nothing is granted for them.
        if (reward_data.m_Type == CSGlobalDefineScript.REWARD_TYPE.GAME_COIN)
        {
            CSSaveDataScript.m_TotalCoins += reward_data.m_Count;
            CSSaveDataScript.SaveCoins();
        }
        else if (reward_data.m_Type == CSGlobalDefineScript.REWARD_TYPE.CHILDHOOD_COIN)
        {
            CSSaveDataScript.m_TotalChildhoodCoins += reward_data.m_Count;
            CSSaveDataScript.SaveCoins();
        }
        else if (reward_data.m_Type == CSGlobalDefineScript.REWARD_TYPE.BIKINI)
        {
            if(CSSaveDataScript.m_BikiniSaveArray[(int)reward_data.m_BikiniType].m_Count != -1)
            {
                CSSaveDataScript.m_BikiniSaveArray[(int)reward_data.m_BikiniType].m_Count += reward_data.m_Count;
                CSSaveDataScript.SaveBikini();
            }
        }
        else if (reward_data.m_Type == CSGlobalDefineScript.REWARD_TYPE.SWIMRING)
        {
            if (CSSaveDataScript.m_SwimringSaveArray[(int)reward_data.m_SwimringType].m_Count != -1)
            {
                CSSaveDataScript.m_SwimringSaveArray[(int)reward_data.m_SwimringType].m_Count += reward_data.m_Count;
                CSSaveDataScript.SaveSwimring();
            }
        }
        else if (reward_data.m_Type == CSGlobalDefineScript.REWARD_TYPE.ITEM)
        {
            if (CSSaveDataScript.m_ItemSaveArray[(int)reward_data.m_ItemType].m_Count != -1)
            {
                CSSaveDataScript.m_ItemSaveArray[(int)reward_data.m_ItemType].m_Count += reward_data.m_Count;
                CSSaveDataScript.SaveItem();
            }
        }

        // Advancing after the grant makes the next showing start from the following slot; when the
        // index reaches 7, Start rolls over to the next group.
        ++CSSaveDataScript.m_RewardIndex;
        CSSaveDataScript.SaveLoginReward();
    }

    /// <summary>
    /// Shrinks back to half size while all three panels fade out; the end of the scale tween calls
    /// FadeOutFinish.
    /// </summary>
    void FadeOut()
    {
        gameObject.transform.LocalScaleTo(Vector3.one * 0.5f, 0.5f, EaseType.EaseOutSine, FadeOutFinish, 0f, true);

        m_MyPanel.BlendingToZero("alpha", 0.5f, EaseType.EaseOutQuart, null, 0f);
        m_SceondPanel.BlendingToZero("alpha", 0.5f, EaseType.EaseOutQuart, null, 0f);
        m_ItemPanel.BlendingToZero("alpha", 0.5f, EaseType.EaseOutQuart, null, 0f);
    }

    /// <summary>
    /// Removes the board, restores normal time scale and saves the tutorial state.
    /// </summary>
    void FadeOutFinish()
    {
		Destroy(gameObject);
		Time.timeScale = 1f;
        CSSaveDataScript.SaveTutorial();
    }

    public CSLoginRewardItemScript[] m_RewardItemScript;
    public UIPanel m_MyPanel;
    public UIPanel m_SceondPanel;
    public UIPanel m_ItemPanel;
    /// <summary>
    /// Four groups, indexed by m_RewardGroupIndex, which Start keeps within 0 to 3.
    /// </summary>
    public RewardDataArray[] m_Array = new RewardDataArray[4];
}
