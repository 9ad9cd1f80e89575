using UnityEngine;

/// <summary>
/// 機能：ビキニ情報切り替え処理クラス
/// 説明：図鑑のビキニ情報画面の表示切り替え処理
/// </summary>
public class CSCollectBikiniSwichButtonScript : MonoBehaviour
{
    public CSCollectBikiniRootScript m_CollectBikiniRootScript; // 親スクリプト
    /// <summary>
    /// true asks SwitchBikini for the next bikini and false for the previous one; SwitchBikini
    /// decides what that means.
    /// </summary>
    public bool m_Next = true; // 切り替え方向
    
    /// <summary>
    /// Unity オブジェクトのボタンクリック時処理
    /// </summary>
	private void OnClick()
	{
        // ビキニ切り替え処理をする
        m_CollectBikiniRootScript.SwitchBikini(m_Next);
        
        // ボタンサウンド再生する
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
    }
}
