/*
 * Acts as a tab of the encyclopedia. A click rebuilds the item grid for this tab's page type, puts
 * the scrolling panel back at its start, and highlights this tab while graying the other.
 */
using UnityEngine;

/// <summary>
/// 機能：アイテム種類切り替え処理クラス
/// 説明：図鑑でクリックした時のアクション
/// </summary>
public class CSCollectPageButtonScript : MonoBehaviour
{
    public enum PAGE_TYPE   // 切り替え種類
    {
        BIKINI,             // ビキニ
        SWIMRING            // 浮き輪
    }
    
    public UISprite m_OtherPageSprite;                  // もう一つのボタン画像
    public UISprite m_PageSprite;                       // このボタン画像
    public UIPanel m_ItemPanel;                         // ページ全体パネル
    
    public PAGE_TYPE m_PageType;                        // 押すページタイプ
    public CSCollectItemRootScript m_CollectItemRootScript; // ページ切り替え処理スクリプト
    
    void Start()
    {
        // 起動時デフォルトでビキニページを表示する
        if (m_PageType == PAGE_TYPE.BIKINI)
        {
            // Only the BIKINI tab sets tab colours at start, which matches the bikini page shown
            // by default.
            m_OtherPageSprite.color = Color.gray;
            m_PageSprite.color = Color.white;
        }
    }
    
    /// <summary>
    /// ボタンクリック時のアクション
    /// </summary>
	private void OnClick()
	{
        m_CollectItemRootScript.SwitchPage(m_PageType);
        
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
        
        // 表示位置と表示範囲を初期化する
        m_ItemPanel.transform.localPosition = Vector3.zero;
        // The panel offset and clip centre are reset to (0, 30) while the clip width and height
        // are kept, so each new page starts from the same view.
        m_ItemPanel.clipRange = new Vector4(0, 30, m_ItemPanel.clipRange.z, m_ItemPanel.clipRange.w);
        
        m_OtherPageSprite.color = Color.gray;
        m_PageSprite.color = Color.white;
    }
}
