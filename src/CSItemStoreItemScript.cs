/*
 * Shows one item-store entry. Start reads the store data for m_ItemType once and copies its icon,
 * name, description and childhood-coin price into the four widgets, so changing m_ItemType later
 * changes nothing shown. With no data, the widgets keep their scene values.
 */
using UnityEngine;

/// <summary>
/// 道具商店的商品: 顯示一種道具包的圖示、名稱、說明與兒時金幣價格
/// </summary>
public class CSItemStoreItemScript : MonoBehaviour
{
	public UISprite m_ItemPhoto;
	public UILabel m_ItemName;
	public UILabel m_ItemDesc;
	public UILabel m_BuyPrice;

	public CSGlobalDefineScript.ITEMSTORE_TYPE m_ItemType;

	void Start()
	{
		CSDataBaseScript.CSItemStoreData itemData = CSDataBaseScript.GetInstance().GetItemStoreData(m_ItemType);
		if (itemData == null)
			return;

		m_ItemPhoto.spriteName = itemData.m_ItemIconName;
		m_ItemName.text = itemData.m_ItemNameCHT;
		m_ItemDesc.text = itemData.m_ItemDescCHT;
		m_BuyPrice.text = itemData.m_CHCoinCount.ToString();
	}
}
