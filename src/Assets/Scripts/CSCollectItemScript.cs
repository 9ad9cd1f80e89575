/*
 * Shows one encyclopedia cell for a bikini or a swimring, locked or unlocked, and opens a detail
 * view when clicked. InitialBikini or InitialSwinring records the kind and index and raises
 * m_FirstUpdate. The next Update picks the icon or the lock, fades sprites in with a delay that
 * grows with the index, pops the button to full size, and clears the flag. A bikini is unlocked
 * when any of three angels has a photo for it, and a swimring when its save count is non-zero.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 機能：アイテムアイコン表示クラス
/// 説明：図鑑に表示するアイテムのアイコン表示処理
/// </summary>
public class CSCollectItemScript : MonoBehaviour
{
    public UISprite m_ItemSprite;       // アイテムのアイコン
    public UISprite m_BG;               // アイテムアイコンの背景
    public UISprite m_BGShining;        // アイテムアイコンの背景（キラキラ）
    
    public UISprite m_LockSprite;       // 錠のアイコン
    public UISprite m_LockFrame;        // 錠アイコンの背景
    public GameObject m_Lock;           // ロック表示情報全部
    
    public GameObject m_Button;         // ボタン
    
    public GameObject m_PreView;        // プレビュー画面
    public GameObject m_BikiniView;     // ビキニ情報画面
    
    protected bool m_IsBikini;                          // 属性データ：true　ビキニのデータ　false 浮き輪のデータ
    protected int m_ItemIndex;                          // アイテムデータのインデックス
    /// <summary>
    /// Set by InitialBikini and InitialSwinring and cleared at the end of Update, so the display
    /// setup runs once per initialisation.
    /// </summary>
    protected bool m_FirstUpdate;                       // ロード確認属性
    /// <summary>
    /// This is the delay step per index. At 0.15 s, the cell at index 4 starts its fades and button
    /// tween 0.6 s after setup, and each lasts m_FadeInTime.
    /// </summary>
    protected float m_FadeInInterval = 0.15f;           // フェードイン処理の間隔
    protected float m_FadeInTime = 0.5f;                // フェードイン処理時間
    
    /// <summary>
    /// Unity オブジェクトのアップデート関数
    /// </summary>
    void Update()
    {
        // 表示処理開始した場合表示内容を設定する
        if (m_FirstUpdate)
        {
            // 表示属性を判断してアイコンテキスチャを設定する
            if (m_IsBikini)    // ビキニ情報を表示する場合
            {
                // ビキニのロック状況を判断して表示する
				if (CheckPhotoInCollect(m_ItemIndex))    // ビキニロック解除
                {
                    // For an unlocked bikini, the lock is hidden and the icon comes from the
                    // database record for this index, cast directly to BIKINI_TYPE.
                    m_Lock.SetActiveRecursively(false);
                    
                    // ビキニのアイコンを設定する
                    CSDataBaseScript.CSBikiniData data = CSDataBaseScript.GetInstance().GetBikiniData((CSGlobalDefineScript.BIKINI_TYPE)m_ItemIndex);
                    
                    m_ItemSprite.spriteName = data.m_BikiniIconName;
                    AlphaBlending(m_ItemSprite, m_ItemIndex);
                }
                else    // ビキニは未取得の状態の場合
                {
                    // For a locked bikini, the icon object is hidden and the lock shown, and only
                    // the lock sprite and its frame are faded in.
                    m_ItemSprite.gameObject.SetActiveRecursively(false);
                    m_Lock.SetActiveRecursively(true);
                    
                    AlphaBlending(m_LockSprite, m_ItemIndex);
                    AlphaBlending(m_LockFrame, m_ItemIndex);
                }
            }
            else    // 浮き輪情報を表示する場合
            {
                // 排出数0より大きい場合、浮き輪のロックを解除する
                if (CSSaveDataScript.m_SwimringSaveArray[m_ItemIndex].m_Count != 0) // 浮き輪ロック解除
                {
                    m_Lock.SetActiveRecursively(false);
                    
                    // 浮き輪のアイコンを設定する
                    CSDataBaseScript.CSSwimringData data = CSDataBaseScript.GetInstance().GetSwimringData((CSGlobalDefineScript.SWIMRING_TYPE)m_ItemIndex);
                    
                    m_ItemSprite.spriteName = data.m_SwimringIconName;
                    // Unlike bikini icons, swimring icons are resized to their atlas sprite's
                    // inner size.
                    m_ItemSprite.transform.localScale = new Vector3(m_ItemSprite.GetAtlasSprite().inner.width,
                                                                    m_ItemSprite.GetAtlasSprite().inner.height,
                                                                    0);
                    AlphaBlending(m_ItemSprite, m_ItemIndex);
                }
                else    // 浮き輪は未取得の状態の場合
                {
                    m_ItemSprite.gameObject.SetActiveRecursively(false);
                    m_Lock.SetActiveRecursively(true);

                    AlphaBlending(m_LockSprite, m_ItemIndex);
                    AlphaBlending(m_LockFrame, m_ItemIndex);
                }
            }
            
            // The background and its shine fade in for both locked and unlocked cells.
            AlphaBlending(m_BG, m_ItemIndex);
            AlphaBlending(m_BGShining, m_ItemIndex);
            
            // ボタンをフェードイン表示する
            // 大きさをアップさせて
            // 一定時間にゆっくり大きくする
            m_Button.transform.localScale = Vector3.one * 0.5f;
            
            // The button starts at half size and tweens to full over m_FadeInTime, with the same
            // index-based delay as the sprite fades. Cells therefore appear one after another in
            // index order. AutoKill removes the tween once it finishes.
            TweenParms parms = new TweenParms();
            parms.AutoKill(true);
            parms.Prop("localScale", Vector3.one);
            parms.Ease(EaseType.EaseOutSine);
            parms.Delay(m_ItemIndex * m_FadeInInterval);
            parms.OnStart(StartBlending);
            
            HOTween.To(m_Button.transform, m_FadeInTime, parms);
            
            // 表示処理をリセットする
            m_FirstUpdate = false;
        }
    }
    
    /// <summary>
    /// 該当するビキニのファイル読込処理
    /// </summary>
    /// <param name="index">ビキニのインデックス</param>
    /// <returns></returns>
    private bool CheckPhotoInCollect(int index)
    {
        // エンジェル：天使
        // エンジェル１のファイルを読み込んでみる
        for (int i = 0; i < 5; i++)
        {
            // Five slots are checked for ANGEL_01, then ANGEL_02, then ANGEL_03. The first
            // non-empty small-image path returns true, and false means none of the fifteen slots
            // has a photo.
            string file = CSPhotoAlbumDataScript.GetSmallImagePath(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01, (CSGlobalDefineScript.BIKINI_TYPE)index, i);
            // 対象の画像データがある場合
            if (!string.IsNullOrEmpty(file))
            {
                return true;
            }
        }

        // エンジェル２のファイルを読み込んでみる
        for (int i = 0; i < 5; i++)
        {
            string file = CSPhotoAlbumDataScript.GetSmallImagePath(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, (CSGlobalDefineScript.BIKINI_TYPE)index, i);
            // 対象の画像データがある場合
            if (!string.IsNullOrEmpty(file))
            {
                return true;
            }
        }

        // エンジェル３のファイルを読み込んでみる
        for (int i = 0; i < 5; i++)
        {
            string file = CSPhotoAlbumDataScript.GetSmallImagePath(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03, (CSGlobalDefineScript.BIKINI_TYPE)index, i);
            // 対象の画像データがある場合
            if (!string.IsNullOrEmpty(file))
            {
                return true;
            }
        }
        
        // データが存在ない場合falseを返す
        return false;
    }

    /// <summary>
    /// 指定オブジェクトのアルファ値を変更する処理
    /// </summary>
    /// <param name="sprite">変更オブジェクト</param>
    /// <param name="index">インデックス</param>
    void AlphaBlending(UISprite sprite, int index)
    {
        // アクティブオブジェクトのフェード中処理を停止する
        HOTween.Kill(sprite);

        // フェードイン処理する
        sprite.alpha = 0;
        // The sprite's running tweens are killed first, so a repeated setup restarts from alpha 0
        // instead of stacking fades. The fade to 1 waits index times m_FadeInInterval.
        CSFunctionScript.BlendingToOne(sprite, "alpha", m_FadeInTime,
                                       EaseType.EaseOutSine, null, index * m_FadeInInterval);
    }
    
    /// <summary>
    /// 表示開始属性を設定する
    /// </summary>
    /// <param name="index">配置インデックス</param>
    private void InitialBikini(int index)
    {
        // Called through SendMessage from CSCollectItemRootScript with the grid index. It only
        // records state, and the display work waits for Update.
        m_FirstUpdate = true;
        m_IsBikini = true;
        m_ItemIndex = index;
    }
    
    /// <summary>
    /// アルファ処理開始処理
    /// </summary>
	void StartBlending()
	{
	}
    
    /// <summary>
    /// 表示開始属性を設定する
    /// </summary>
    /// <param name="index">配置インデックス</param>
    private void InitialSwinring(int index)
    {
        m_FirstUpdate = true;
        m_IsBikini = false;
        m_ItemIndex = index;
    }
    
    /// <summary>
    /// ボタンクリック処理
    /// </summary>
    void OnClick()
    {
        // Views are parented under the first object tagged UIAnchor, and the guards below search
        // its children for a view that is already open.
        GameObject anchor = GameObject.FindGameObjectWithTag("UIAnchor");

		// ビキニアイコンの場合
        if (m_IsBikini)
        {
            // 画面切り替え中の場合何もしないように
            if (anchor.GetComponentInChildren<CSCollectBikiniControlScript>() != null)
                return;
            
            // A bikini click is ignored while a CSCollectBikiniControlScript already exists under
            // the anchor. Otherwise the new view is placed at z = -8, sent FadeIn, and switched to
            // ANGEL_01 and this cell's bikini.
            GameObject viewObject = Instantiate(m_BikiniView,
                                                Vector3.zero,
                                                Quaternion.identity) as GameObject;
            
            viewObject.transform.parent = anchor.transform;
            viewObject.transform.localPosition = new Vector3(0, 0, -8f);
            viewObject.transform.localScale = Vector3.one;
            
            viewObject.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
            
            CSCollectBikiniControlScript viewScript = viewObject.GetComponent<CSCollectBikiniControlScript>();
            viewScript.SwitchAngelAndBikini(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01, (CSGlobalDefineScript.BIKINI_TYPE)m_ItemIndex);
        }
        else    // 浮き輪アイコンの場合
        {
            // ロックされていない場合浮き輪のプレビュー画面を表示する
            if (!m_Lock.active)
            {
                // プレビュー画面切り替え中であれば何もしないように
                if (anchor.GetComponentInChildren<CSCollectPreviewPanelScript>() != null)
                    return;
                
                // 浮き輪のプレビュー画面をインスタンス化する
                GameObject previewObject = Instantiate(m_PreView,
                                                       Vector3.zero,
                                                       Quaternion.identity) as GameObject;
                
                // Swimring previews open only when the lock object is inactive and no
                // CSCollectPreviewPanelScript is open. The panel goes at z = -15 and gets the
                // swimring type through PreviewSwimring. The click sound still plays for locked
                // cells, but not when a guard returns early.
                previewObject.transform.parent = anchor.transform;
                previewObject.transform.localPosition = new Vector3(0, 0, -15f);
                previewObject.transform.localScale = Vector3.one;
                
                previewObject.SendMessage("PreviewSwimring", (CSGlobalDefineScript.SWIMRING_TYPE)m_ItemIndex, SendMessageOptions.DontRequireReceiver);
            }
        }
        
        // サウンド再生
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
    }
}
