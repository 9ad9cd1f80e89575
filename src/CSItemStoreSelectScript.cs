/*
 * Buys the entry in m_ItemStoreItemScript when clicked. It first checks that the player has enough
 * childhood coins, then deducts the price. It adds the pack's count to the matching item slot, or
 * to every slot for the new-player pack, and logs each addition to analytics. Finally it saves
 * items and coins, refreshes missions and may advance the tutorial.
 */
using UnityEngine;

/// <summary>
/// 道具商店的購買按鈕: 用兒時金幣買下商品的道具
/// </summary>
public class CSItemStoreSelectScript : MonoBehaviour
{
	public CSItemStoreItemScript m_ItemStoreItemScript;

	void OnClick()
	{
		// 沒有商品 作提早退回
		if (m_ItemStoreItemScript == null)
			return;

		// 沒有物件資料 作提早退回
		CSDataBaseScript.CSItemStoreData itemData = CSDataBaseScript.GetInstance().GetItemStoreData(m_ItemStoreItemScript.m_ItemType);
		if (itemData == null)
			return;

		// Affordability is decided before anything is deducted, so a false return ends the click
		// with nothing changed.
		if (!CSPanelControllerScript.CheckCoinEnoughToBuySomething(itemData.m_CHCoinCount, true))
			return;

		CSSaveDataScript.m_TotalChildhoodCoins -= itemData.m_CHCoinCount;

		// Spending counts toward missions only once the tutorial has ended.
		if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
			CSMissionScript.Instance.CountSpendChildhoodCoinsRecord(itemData.m_CHCoinCount);

		// 每三種商品為同一種道具 新手包則每種道具各得其數量
		int itemIndex = (int)m_ItemStoreItemScript.m_ItemType / 3;
		// Integer division groups the store types in threes, for example types 3, 4 and 5 all give
		// item slot 1.
		for (int i = 0; i < (int)CSGlobalDefineScript.ITEM_TYPE.ITEM_MAX; i++)
		{
			if (i != itemIndex && m_ItemStoreItemScript.m_ItemType != CSGlobalDefineScript.ITEMSTORE_TYPE.NEWPLAYER_PACK)
				continue;

			CSSaveDataScript.m_ItemSaveArray[i].m_Count += itemData.m_ItemCount;

			int remain = CSSaveDataScript.m_ItemSaveArray[i].m_Count;
			// Any slot that is neither wing nor bubble is reported as a magnet purchase.
			if (i == (int)CSGlobalDefineScript.ITEM_TYPE.ITEM_WING)
				CSFlurryEventHandler.Instance.Wing_Buy(itemData.m_ItemCount, remain);
			else if (i == (int)CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE)
				CSFlurryEventHandler.Instance.Bubble_Buy(itemData.m_ItemCount, remain);
			else
				CSFlurryEventHandler.Instance.Magnet_Buy(itemData.m_ItemCount, remain);
		}
		CSSaveDataScript.SaveItem();
		CSSaveDataScript.SaveCoins();
		CSMissionScript.Instance.UpdateMission(false);

		// 新手教學: 買了速度翅膀 接著玩第二關
		if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.BUY_SPEEDWING && itemIndex == (int)CSGlobalDefineScript.ITEM_TYPE.ITEM_WING)
		{
			// ChangeStep(true) hides the current guide child and shows the one named PLAY_LV2.
			CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PLAY_LV2;
			CSTutorialStepScript.ChangeStep(true);
		}
		CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
	}
}
