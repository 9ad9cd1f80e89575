/*
 * Opens a full-size photo preview for an album slot. On click, when both a preview prefab and a
 * full-size path are set, it creates the preview under the UIAnchor object at z = -15 and passes
 * the path to its PreviewPhoto handler.
 */
using UnityEngine;

/// <summary>
/// 機能：ビキニのアルバム画像ボタン処理クラス
/// 説明：ビキニ情報に表示するアルバムの画像を表示処理
/// </summary>
public class CSCollectPhotoButtonScript : MonoBehaviour
{
    public GameObject m_Preview;                    // 写真のプレビュー画面
    public UITexture m_Photo;                       // 写真画像オブジェクト
    public string m_FullSizePhotoPath = string.Empty;  // 写真ファイルのパス
    
    /// <summary>
    /// ボタンクリック時のアクション
    /// </summary>
	private void OnClick()
	{
        // CSCollectBikiniScript fills in the path when a slot's image loads. With no path the
        // click does nothing, not even the sound.
        if (m_Preview != null && !string.IsNullOrEmpty(m_FullSizePhotoPath))
        {
            // プレビュー画面表示
            GameObject previewObject = Instantiate(m_Preview,
                                                   Vector3.zero,Quaternion.identity) as GameObject;

            previewObject.transform.parent = GameObject.FindGameObjectWithTag("UIAnchor").transform;
            previewObject.transform.localPosition = new Vector3(0, 0, -15f);
            previewObject.transform.localScale = Vector3.one;

            // ファイルパスを設定して、プレビューする
            previewObject.SendMessage("PreviewPhoto", m_FullSizePhotoPath, SendMessageOptions.DontRequireReceiver);
            
            // サウンド再生
            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
        }
    }
}
