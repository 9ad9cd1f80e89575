/*
 * Slides the encyclopedia window between an off-screen point at x = -1500 and the origin. FadeIn
 * tweens it in over 0.75 s, opens the bikini page through CSCollectItemRootScript, and keeps the
 * fade mask enabled until FadeInFinish. FadeOut tweens it back over 0.5 s with the mask enabled,
 * and FadeOutFinish clears the mask and destroys the window.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// 機能：図鑑制御クラス
/// 説明：図鑑画面の表示処理
/// </summary>
public class CSCollectControlScript : MonoBehaviour
{
    public Texture2D m_Texture;     // ウインドウデコレーション
    public UISprite[] m_Pages;      // タブ
    public GameObject[] m_PageContent;
    public CSCollectItemRootScript m_CollectItemRootScript;
    
    /// <summary>
    /// Unity オブジェクト初期化処理関数
    /// </summary>
    void Start() 
    {
        // 場所を調整する
        transform.localPosition = new Vector3(-1500, 0, 0);
    }
    
    /// <summary>
    /// 図鑑フェードイン処理
    /// </summary>
    private void FadeIn()
    {
        // Resetting the position first makes the slide-in always start from the same off-screen
        // point, even if the window has moved since Start.
        transform.localPosition = new Vector3(-1500, 0, 0); // カメラから見えない位置まで移動する

        // コントローラー画面をフェードイン処理する
        CSFunctionScript.LocalMoveTo(transform,
                                     Vector3.zero, 0.75f,
                                     EaseType.EaseInOutQuad,
                                     FadeInFinish, 0);
        
        m_CollectItemRootScript.SwitchPage(CSCollectPageButtonScript.PAGE_TYPE.BIKINI);
        
        CSFadeMaskButtonScript.Enable(true);
    }
    
    /// <summary>
    /// 図鑑フェードイン終了処理
    /// </summary>
    private void FadeInFinish()
    {
        // フェードマスクの禁止解除
        CSFadeMaskButtonScript.Enable(false);
    }
    
    /// <summary>
    /// 図鑑フェードアウト処理
    /// </summary>
    private void FadeOut()
    {
        // コントローラー画面をフェードアウト処理する
        CSFunctionScript.LocalMoveTo(transform,
                                     new Vector3(-1500, 0, 0), 0.5f,
                                     EaseType.EaseInBack,
                                     FadeOutFinish, 0);

		CSFadeMaskButtonScript.Enable(true);
    }
    
    /// <summary>
    /// 図鑑フェードアウト終了処理
    /// </summary>
    private void FadeOutFinish()
    {
		CSFadeMaskButtonScript.Enable(false);
        // 図鑑自分を削除する
        Destroy(gameObject);
    }
}
