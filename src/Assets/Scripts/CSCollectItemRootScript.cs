/*
 * Fills the encyclopedia grid with copies of m_FirstItem, one per bikini type or swimring type.
 * SwitchPage first clears the children made for the previous page. It then lays out BIKINI_MAX or
 * SWIMRING_MAX copies in rows of four and sends each copy its index through InitialBikini or
 * InitialSwinring. CSCollectItemScript uses that index to set itself up on its next Update.
 */
using UnityEngine;

/// <summary>
/// 機能：表示アイテム切り替え処理クラス
/// 説明：図鑑のアイテム切り替え表示を制御処理
/// </summary>
public class CSCollectItemRootScript : MonoBehaviour
{
    public Vector3 m_Position;          // 初期配置場所
    public Vector3 m_Offset;            // 配置間隔
    
    public GameObject m_FirstItem;      // 初期配置オブジェクト
    
    /// <summary>
    /// ページ切り替え関数
    /// </summary>
    /// <param name="type">ページ種類</param>
    public void SwitchPage(CSCollectPageButtonScript.PAGE_TYPE type)
    {
        // ClearItem runs before any new item is made, so it only walks the old children. Destroy
        // takes effect at the end of the frame, so those children still exist while the new ones
        // are added.
        ClearItem();    // 古ページのアイテムを削除する
        
        if (type == CSCollectPageButtonScript.PAGE_TYPE.BIKINI)
        {
            // ビキニページの場合
            SwitchBikini();
        }
        else
        {
            // 浮き輪ページの場合
            SwitchSwimring();
        }
    }
    
    /// <summary>
    /// ビキニ表示関数
    /// </summary>
    private void SwitchBikini()
    {
        for (int i = 0; i < (int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX; i++)
        {
            // アイテムプレハブをインスタンス化する
            GameObject itemObject = Instantiate(m_FirstItem,
                                                Vector3.zero,
                                                Quaternion.identity) as GameObject;
            
            if (itemObject != null)
            {
                // 親オブジェクトを設定する
                itemObject.transform.parent = transform;
                itemObject.transform.localScale = Vector3.one;
                
                // 行列の数を計算する
                int x = i % 4;
                // Items fill rows of four, offset from the template's local position. Index 5
                // gives column 1 and row 1, so it sits at the template position plus (m_Offset.x,
                // m_Offset.y).
                int y = i / 4;
                
                // 配置位置を計算する
                itemObject.transform.localPosition = m_FirstItem.transform.localPosition + new Vector3(m_Offset.x * x,
                                                                                                       m_Offset.y * y,
                                                                                                       0);
                
                // 配置インデックスの設定する
                itemObject.SendMessage("InitialBikini", i, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    /// <summary>
    /// 浮き輪表示関数
    /// </summary>
    private void SwitchSwimring()
    {
        // The layout matches the bikini page, but the count comes from SWIMRING_MAX and each copy
        // receives InitialSwinring. DontRequireReceiver lets a copy without that handler be
        // skipped without an error.
        for (int i = 0; i < (int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_MAX; i++)
        {
            // アイテムプレハブをインスタンス化する
            GameObject itemObject = Instantiate(m_FirstItem,
                                                Vector3.zero,
                                                Quaternion.identity) as GameObject;
            
            if (itemObject != null)
            {
                // 親オブジェクトを設定する
                itemObject.transform.parent = transform;
				itemObject.transform.localScale = Vector3.one;
                
                // 行列の数を計算する
                int x = i % 4;
                int y = i / 4;
                
                // 配置位置を計算する
                itemObject.transform.localPosition = m_FirstItem.transform.localPosition + new Vector3(m_Offset.x * x,
                                                                                                       m_Offset.y * y,
                                                                                                       0);
                
                // 配置インデックスの設定する
                itemObject.SendMessage("InitialSwinring", i, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    /// <summary>
    /// 前ページのアイテム削除関数
    /// </summary>
    private void ClearItem()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
}
