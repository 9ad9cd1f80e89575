/*
 * Pops up a preview of a full-size album photo or a 3D swimring. PreviewPhoto loads the image into
 * a texture, sizes the background and clip area to it, and scales the window up, enabling the
 * close button when that ends. PreviewSwimring uses a fixed 500x500 frame, and
 * PreviewSwinringFinish spawns the model under the angel-view camera and moves the main light onto
 * it. Update spins the model. FadeOut shrinks everything, and FadeOutFinish restores camera and
 * light, destroys the model and texture, then the panel.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.IO;

/// <summary>
/// 機能：プレビュー画面処理クラス
/// 説明：図鑑で画像のプレビュー処理（写真と浮き輪の表示対応する）を行う処理
/// </summary>
public class CSCollectPreviewPanelScript : MonoBehaviour
{
    public UISprite m_BG;             // 画面背景
    public UITexture m_Texture;       // プレビュー画像確認するサンプル
    public UIButton m_Button;         // とじるボタン
    public UIPanel m_Panel;           // ウインドウフレーム
    
    protected GameObject m_AngelView; // エンジェルカメラ
    protected GameObject m_Swimring;  // 浮き輪オブジェクト
    protected CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType;    // 浮き輪属性
    
    void Update()
    {
        // The model spins only while a swimring preview exists and is active. The step scales with
        // Time.deltaTime, so the speed does not depend on frame rate.
        if (m_Swimring != null && m_Swimring.active)    // 該当浮き輪オブジェクトが存在する場合
        {
            // 回転する
            m_Swimring.transform.RotateAroundLocal(transform.up, 1 * Time.deltaTime);
        }
    }
    
    /// <summary>
    /// 写真のプレビュー表示処理関数
    /// </summary>
    /// <param name="path">写真のファイル</param>
    private void PreviewPhoto(string path)
    {
        // ファイルから読み込みしてテクスチャを生成する
        byte[] image = File.ReadAllBytes(path);
        Texture2D tex = new Texture2D(120, 100, TextureFormat.RGBA32, true);
        tex.filterMode = FilterMode.Trilinear;
        tex.anisoLevel = 2;
        
        // After LoadImage the texture has the photo's own size. For a 640x480 photo, the
        // background and clip area become 740x580 and the photo widget 640x480.
        tex.LoadImage(image);
        
        // ウインドウのサイズをゼロに設定する
        transform.localScale = Vector3.zero;
        
        // 画面背景サイズを写真画像のサイズに合わせる
        m_BG.transform.localScale = new Vector3(tex.width + 100,
                                                tex.height + 100,
                                                0);
        
        // The texture is swapped while the widget is inactive, and any texture it held is
        // destroyed first.
        NGUITools.SetActive(m_Texture.gameObject, false);
        if (m_Texture.mainTexture != null)
        {
            Destroy(m_Texture.mainTexture);
        }
        
        // 写真のテクスチャを設定する
        m_Texture.mainTexture = tex;
        m_Texture.MarkAsChanged();
        
        NGUITools.SetActive(m_Texture.gameObject, true);
        
        // 画像の大きさを設定する
        m_Texture.transform.localScale = new Vector3(tex.width,
                                                     tex.height,
                                                     0);
        
        // フレームの見える範囲（クリッピング）を設定する
        // 初期は背景画像の大きさ
        m_Panel.clipRange = new Vector4(0,
                                        0,
                                        m_BG.transform.localScale.x,
                                        m_BG.transform.localScale.y);
        
        // ウインドウオブジェクトの大きさをアップさせるアニメーション
        CSFunctionScript.LocalScaleTo(transform,
                                      Vector3.one, 0.35f,
                                      EaseType.EaseOutSine,
                                      PreviewFinish, 0,
                                      false);
    }
    
    /// <summary>
    /// 浮き輪をプレビューする処理関数
    /// </summary>
    /// <param name="type">浮き輪属性</param>
    private void PreviewSwimring(CSGlobalDefineScript.SWIMRING_TYPE type)
    {
        // Swimring previews enable the close button at once, while photo previews wait for
        // PreviewFinish at the end of the scale-up.
        m_SwimringType = type;
        
        // 閉めるボタンを有効化する
        m_Button.isEnabled = true;
        
        // 背景オブジェクトのサイズを設定する
        transform.localScale = Vector3.zero;
        // The frame and clip area are fixed at 500x500, and the photo widget is hidden because
        // only the 3D model is shown.
        m_BG.transform.localScale = new Vector3(500, 500, 0);

        // 写真のテクスチャを非表示に設定する
        m_Texture.gameObject.SetActiveRecursively(false);
        
        // 背景オブジェクト大きさをアップさせるアニメーション
        CSFunctionScript.LocalScaleTo(transform,
                                      Vector3.one, 0.35f,
                                      EaseType.EaseOutSine,
                                      null, 0,
                                      false);
        
        // フレームの見える範囲（クリッピング）を設定する
        // 初期は背景画像の大きさ
        m_Panel.clipRange = new Vector4(0, 0, 500f, 500f);
        // The panel alpha is set to 0. PreviewSwinringFinish runs right away, not after the
        // window's scale-up.
        m_Panel.alpha = 0;
        
        PreviewSwinringFinish();
    }
    
    /// <summary>
    /// 浮き輪プレビュー終了処理
    /// </summary>
    private void PreviewSwinringFinish()
    {
        // The swimring prefab comes from the m_Swimring array of the CSAngelScript on the
        // Angel-tagged object, indexed by swimring type.
        CSAngelScript angelScript = GameObject.FindGameObjectWithTag("Angel").GetComponent<CSAngelScript>();
        
        // 浮き輪をインスタンス化する
        m_Swimring = Instantiate(angelScript.m_Swimring[(int)m_SwimringType],
                                 Vector3.zero,
                                 Quaternion.identity) as GameObject;
        
        // 浮き輪カメラを有効化する
        m_AngelView = GameObject.FindGameObjectWithTag("AngelViewCamera");
        // The field of view is narrowed to 15 for the preview, and FadeOutFinish sets it back to
        // 35.
        m_AngelView.camera.enabled = true;
        m_AngelView.camera.fov = 15;
        
        // メインライトを浮き輪カメラに移動する
        GameObject mainLight = GameObject.FindGameObjectWithTag("MainLight");
        // The main light becomes a child of the angel-view camera at zero offset. FadeOutFinish
        // moves it back under Camera.mainCamera the same way.
        mainLight.transform.parent = m_AngelView.transform;
        mainLight.transform.localPosition = Vector3.zero;
        mainLight.transform.localRotation = Quaternion.identity;
        
        // 浮き輪カメラ中にポイントを設定する
        Transform point = CSFunctionScript.GetChildByEquals(m_AngelView.transform, "Dummy4");
        
        // 浮き輪オブジェクトの位置を設定する
        m_Swimring.transform.parent = point;
        // The model sits at the child named Dummy4 and grows from zero scale over 0.35 s.
        m_Swimring.transform.localPosition = Vector3.zero;
        m_Swimring.transform.localScale = Vector3.zero;
        
        // 浮き輪オブジェクト表示アニメーションを実行する
        CSFunctionScript.LocalScaleTo(m_Swimring.transform, 
                                      Vector3.one, 0.35f,
                                      EaseType.EaseOutSine,
                                      null, 0,
                                      false);
    }
    
    /// <summary>
    /// プレビュー終了処理
    /// </summary>
    private void PreviewFinish()
    {
        // 閉めるボタンを有効化する
        m_Button.isEnabled = true;
    }

    /// <summary>
    /// フェードアウト処理関数
    /// </summary>
    public void FadeOut()
    {
        // The close button is disabled first, so another click cannot start a second fade-out
        // during the 0.25 s shrink. The swimring model, if any, shrinks along with the window.
        m_Button.isEnabled = false;
        
        // 背景オブジェクト縮小アニメーションを実行する
        CSFunctionScript.LocalScaleTo(transform,
                                      Vector3.zero, 0.25f,
                                      EaseType.EaseInBack,
                                      FadeOutFinish, 0,
                                      false);

        if (m_Swimring != null)
        {
            // 浮き輪オブジェクト縮小アニメーションを実行する
            CSFunctionScript.LocalScaleTo(m_Swimring.transform,
                                          Vector3.zero, 0.25f,
                                          EaseType.EaseInBack,
                                          null, 0,
                                          false);
        }
    }
    
    /// <summary>
    /// フェードアウト終了処理
    /// </summary>
    private void FadeOutFinish()
    {
        // The camera and light are restored only when a swimring was spawned, so a photo preview
        // leaves them alone.
        if (m_Swimring != null)
        {
            // 浮き輪カメラをオフにする
            m_AngelView.camera.enabled = false;
            m_AngelView.camera.fov = 35;
            
            // 浮き輪カメラのメインライトを元の親オブジェクトに戻す
            GameObject mainLight = GameObject.FindGameObjectWithTag("MainLight");
            mainLight.transform.parent = Camera.mainCamera.transform;
            mainLight.transform.localPosition = Vector3.zero;
            mainLight.transform.localRotation = Quaternion.identity;
            
            // 浮き輪オブジェクトを削除する
            Destroy(m_Swimring);
        }
        
        // 写真オブジェクトが存在する場合
        if (m_Texture.mainTexture != null)
        {
            // 写真画像を削除する（解放する）
            Destroy(m_Texture.mainTexture);
        }


        // 自分のオブジェクトを削除する
        Destroy(gameObject);
    }
    
}
