using UnityEngine;

/// <summary>
/// 機能：プレビュー画面で閉めるボタンクリック処理クラス
/// 説明：図鑑等でプレビューするときに閉めるボタンの処理
/// </summary>
public class CSCollectPreviewButtonScript : MonoBehaviour
{
    public CSCollectPreviewPanelScript m_CSCollectPreviewPanelScript;   // 親スクリプト
    
    /// <summary>
    /// Unity オブジェクトのクリック時処理関数
    /// </summary>
	private void OnClick()
	{
        // Closing plays the panel-close sound instead of the button click.
        m_CSCollectPreviewPanelScript.FadeOut();
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.PANEL_CLOSE);
    }
}
