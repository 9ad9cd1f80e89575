/*
 * Fills one encyclopedia entry for a bikini. Enable takes a bikini record, sets its name and
 * enlarged icon, and shows the silver and gold album rewards through SetReward. It then walks the
 * photo slots for ANGEL_01, loading each small image from disk through LoadTexture and marking its
 * rank. The bikini's save count decides whether it has been found, and an unfound bikini has its
 * background, icon and rewards greyed out. For a found bikini, each reward button is shown only
 * when every photo slot reaches the rank that reward needs.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 機能：単一ビキニ情報表示処理クラス
/// 説明：図鑑に表す、単一のビキニ情報を表示処理
/// </summary>
public class CSCollectBikiniScript : MonoBehaviour
{
    public UILabel  m_BikiniName;           // ビキニの名前

    public UISprite m_Icon;                 // チャームポイント
    
    public UISprite m_SlieverRewardIcon;    // 銀アルバム達成の報酬アイコン
    public UISprite m_GoldRewardIcon;       // 金アルバム達成の報酬アイコン

    public UILabel  m_SlieverRewardText;    // 銀アルバム達成の報酬数
    public UILabel  m_GoldRewardText;       // 金アルバム達成の報酬数

    public UIButton m_SilverRewardButton;   // 銀アルバム報酬受け渡しボタン
    public UIButton m_GoldRewardButton;     // 金アルバム報酬受け渡しボタン

    public UISprite m_BG;                   // 背景画像

    /// <summary>
    /// m_Photos, m_AppraisalIcon and m_PhotoButtons are indexed together by photo slot. Enable
    /// loops over m_Photos.Length, so the other two arrays need at least that many entries.
    /// </summary>
    public UITexture[] m_Photos;            // 表情画像一覧
    public UISprite[]  m_AppraisalIcon;     // 評価アイコン
    public UIButton[]  m_PhotoButtons;      // 表情画像ボタン
    
    public CSCollectControlScript m_RootScript; // 親スクリプト

    /// <summary>
    /// Unity オブジェクト初期化処理関数
    /// </summary>
    void Start() 
    {
        // A UIPanel on this entry is removed at start, so its widgets are handled by a panel
        // higher in the hierarchy instead of one of their own.
        UIPanel panel = gameObject.GetComponent<UIPanel>();
        
        // パネルがアタッチされる場合はパネルを削除する
        if (panel != null)
        {
            Destroy(panel);
        }
    }
    
    /// <summary>
    /// テクスチャデータ読み込み処理
    /// </summary>
    /// <param name="path">ファイルパス</param>
    /// <param name="index">インデックスとなる</param>
	private void LoadTexture(string path, int index, string fullpath)
	{
		// The whole small image file is read synchronously. A missing or unreadable file makes
		// File.ReadAllBytes throw.
		byte[] image = File.ReadAllBytes(path);
		
		// ビキニ画像ファイルサイズは120*100
		Texture2D texture = new Texture2D(120, 100, TextureFormat.RGB565, true);
		texture.filterMode = FilterMode.Trilinear;
		texture.anisoLevel = 2;
		
		// LoadImage replaces the 120x100 size and the format with those of the decoded image, so
		// the constructor's size only matters until this call.
		texture.LoadImage(image);
		if (texture == null)    // アセットがない場合
		{
		    m_Photos[index].gameObject.SetActiveRecursively(false);
            m_AppraisalIcon[index].gameObject.SetActiveRecursively(false);
		    m_PhotoButtons[index].isEnabled = false;
		}
		else
		{
		    // The widget is deactivated while its texture is swapped. It is reactivated after
		    // MarkAsChanged flags it for a rebuild with the new texture.
		    NGUITools.SetActive(m_Photos[index].gameObject, false);
		    if (m_Photos[index].mainTexture != null)
		    {
		        // Destroying the previous texture keeps repeated Enable calls from piling up
		        // textures made by earlier LoadTexture calls.
		        Destroy(m_Photos[index].mainTexture);
		    }
		    
		    m_Photos[index].mainTexture = texture;
		    m_Photos[index].MarkAsChanged();
		    
		    NGUITools.SetActive(m_Photos[index].gameObject, true);
		    m_PhotoButtons[index].isEnabled = true;
		    
		    // The slot's button is given the full-size path. CSCollectPhotoButtonScript opens its
		    // preview only when this path is non-empty.
		    CSCollectPhotoButtonScript buttonScript = m_PhotoButtons[index].GetComponent<CSCollectPhotoButtonScript>();
		    buttonScript.m_FullSizePhotoPath = fullpath;
		}

        texture = null;
        image = null;
	}
    
    /// <summary>
    /// 報酬情報処理関数
    /// </summary>
    /// <param name="data">報酬情報</param>
    /// <param name="icon">UIアイコン</param>
    /// <param name="text">UIテキスト</param>
    private void SetReward(CSDataBaseScript.CSRewardData data, UISprite icon, UILabel text)
    {
        // ロードした報酬情報を更新する
        if (data.m_RewardType == CSGlobalDefineScript.REWARD_TYPE.GAME_COIN) // 報酬がコインの場合
        {
            // コインアイコンを設定する
            icon.spriteName = "UICOIN";
        
        }               
        else if (data.m_RewardType == CSGlobalDefineScript.REWARD_TYPE.CHILDHOOD_COIN)  // 報酬が幼少時代コインの場合
        {
            // コインアイコンを設定する
            icon.spriteName = "UICHCoin";
        }
        else if (data.m_RewardType == CSGlobalDefineScript.REWARD_TYPE.BIKINI)     // 報酬がビキニの場合
        {
            // ビキニアイコンを設定する
            CSDataBaseScript.CSBikiniData bikiniData = CSDataBaseScript.GetInstance().GetBikiniData(data.m_RewrdBikiniType);
            // Bikini and swimring rewards take their icon name from the database record for the
            // rewarded type, while coins and items use fixed sprite names. An item type other than
            // the three handled leaves the sprite name as it was. In every case the icon is then
            // scaled to its atlas sprite's inner size.
            icon.spriteName = bikiniData.m_BikiniIconName;
        }
        else if (data.m_RewardType == CSGlobalDefineScript.REWARD_TYPE.SWIMRING)     // 報酬が浮き輪の場合
        {
            // 浮き輪アイコンを設定する
            CSDataBaseScript.CSSwimringData swimringData = CSDataBaseScript.GetInstance().GetSwimringData(data.m_RewardSwimringType);
            icon.spriteName = swimringData.m_SwimringIconName;
        }
        else if (data.m_RewardType == CSGlobalDefineScript.REWARD_TYPE.ITEM)       // 報酬がアイテムの場合
        {
            // アイテムアイコンを設定する
            if (data.m_RewrdItemType == CSGlobalDefineScript.ITEM_TYPE.ITEM_WING)              // 報酬がに翼の場合
            {
                // 翼アイコンを設定する
                icon.spriteName = "UIItemWing";
            }
            else if (data.m_RewrdItemType == CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE)        // 報酬がシャボン玉の場合
            {
                // シャボン玉アイコンを設定する
                icon.spriteName = "UIItemBubble";
            }
            else if (data.m_RewrdItemType == CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE)       // 報酬がマグネートの場合
            {
                // マグネートアイコンを設定する
                icon.spriteName = "UIItemMegnete";
            }
        }
        
        // アイコンサイズをオリジナルのサイズに設定する
        icon.transform.localScale =  new Vector3(icon.GetAtlasSprite().inner.width,
                                                 icon.GetAtlasSprite().inner.height,
                                                 0);

        // 報酬数を設定する
        text.text = data.m_RewardCount.ToString();
    }
    
    /// <summary>
    /// データ設定処理関数
    /// </summary>
    /// <param name="data">ビキニ情報</param>
    public void Enable(CSDataBaseScript.CSBikiniData data)
    {
        // ビキニの名前を設定する
        m_BikiniName.text = data.m_BikiniNameCHT;
        m_Icon.spriteName = data.m_BikiniIconName;
        // The charm icon is drawn at 1.5 times its atlas sprite's inner size, so a 40x32 inner
        // rect gives a 60x48 scale.
        m_Icon.transform.localScale =  new Vector3(m_Icon.GetAtlasSprite().inner.width * 1.5f,
                                                 m_Icon.GetAtlasSprite().inner.height * 1.5f,
                                                 0);

        // 銀アルバム報酬を設定する
        SetReward(data.m_CollectSilverRewardData, m_SlieverRewardIcon, m_SlieverRewardText);

        // 金アルバム報酬を設定する
        SetReward(data.m_CollectGlodRewardType, m_GoldRewardIcon, m_GoldRewardText);
                  
        // A save count of 0 marks the bikini as not yet found. The background is tinted gray and
        // the icon black.
        if (CSSaveDataScript.m_BikiniSaveArray[(int)data.m_BikiniType].m_Count == 0)   // 未発見すのビキニの場合
        {
            m_BG.color = Color.gray;
            m_Icon.color = Color.black;
        }
        else
        {
            m_Icon.color = Color.white;
            m_BG.color = Color.white;
        }
            
        // 表情画像情報を読み込んでのを設定する
        for (int i = 0; i < m_Photos.Length; i++)
        {
            // Only ANGEL_01's photos are listed, one per slot index i. An empty small-image path
            // means that slot has no photo.
            string path = CSPhotoAlbumDataScript.GetSmallImagePath(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01, data.m_BikiniType, i);

		    if (string.IsNullOrEmpty(path))
		    {
		        // An empty slot hides its photo and rank mark and disables its button, so it
		        // cannot open a preview.
		        m_Photos[i].gameObject.SetActiveRecursively(false);
                m_AppraisalIcon[i].gameObject.SetActiveRecursively(false);
		        m_PhotoButtons[i].isEnabled = false;
		    }
		    else
		    {
		        // 評価アイコンを設定する
		        CSGlobalDefineScript.PHOTORANK_TYPE type = CSPhotoAlbumDataScript.GetImageRank(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01, data.m_BikiniType, i);
		        // The rank picks the appraisal mark. Any rank other than EXCELLENT, GREAT or GOOD
		        // hides the mark, but the photo still loads.
		        if (type == CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT)  // 最高点の場合（エクセレント）
		        {
		            m_AppraisalIcon[i].gameObject.SetActiveRecursively(true);
		            m_AppraisalIcon[i].spriteName = "UIExcellentMark";
		        }
		        else if (type == CSGlobalDefineScript.PHOTORANK_TYPE.GREAT)  // 上位（グレート）の場合
		        {
		            m_AppraisalIcon[i].gameObject.SetActiveRecursively(true);
		            m_AppraisalIcon[i].spriteName = "UIGreatMark";
		        }
		        else if (type == CSGlobalDefineScript.PHOTORANK_TYPE.GOOD)   // 一般（グッド）の場合
		        {
		            m_AppraisalIcon[i].gameObject.SetActiveRecursively(true);
		            m_AppraisalIcon[i].spriteName = "UIGoodMark";
		        }
		        else
		        {
		            m_AppraisalIcon[i].gameObject.SetActiveRecursively(false);
		        }

		        m_PhotoButtons[i].isEnabled = true;
			    // The small image fills the slot, and the full-size path from GetImagePath goes to
			    // the slot's button for preview.
			    LoadTexture(path, i, CSPhotoAlbumDataScript.GetImagePath(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01, data.m_BikiniType, i));
		    }
        }

		// The scripts on both reward buttons receive this bikini's type.
		CSCollectBikiniRewardButtonScript rewardScript = m_SilverRewardButton.GetComponent<CSCollectBikiniRewardButtonScript>();
		rewardScript.m_BikiniType = data.m_BikiniType;

        rewardScript = m_GoldRewardButton.GetComponent<CSCollectBikiniRewardButtonScript>();
        rewardScript.m_BikiniType = data.m_BikiniType;

        // 銀アルバム表示処理
        if (CSSaveDataScript.m_BikiniSaveArray[(int)data.m_BikiniType].m_Count == 0)   // 未発見すのビキニの場合（表情画像情報がセーブデータにない場合）
        {
            // An undiscovered bikini shows neither reward button. Its reward icons and counts are
            // grayed, with black text effect colour.
            m_SilverRewardButton.gameObject.SetActiveRecursively(false);
            m_GoldRewardButton.gameObject.SetActiveRecursively(false);
            
            // アイコン・テキスト表示色を灰色に設定する
            m_SlieverRewardIcon.color = Color.gray;
            m_GoldRewardIcon.color = Color.gray;
            
            m_SlieverRewardText.color = Color.gray;
            m_SlieverRewardText.effectColor = Color.black;
            
            m_GoldRewardText.color = Color.gray;
            m_GoldRewardText.effectColor = Color.black;
        }
        else   // 発見済みのビキニの場合
        {
            // 銀アルバム表示処理
            bool check = true;
            // 5枚のアルバム画像がそろっていないの場合、銀アルバムボタンを無効化する
            for (int i = 0; i < m_Photos.Length; i++)
            {
                // 全部銀以上の評価の場合
                CSGlobalDefineScript.PHOTORANK_TYPE type = CSPhotoAlbumDataScript.GetImageRank(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01, data.m_BikiniType, i);
                // Ranks are compared by enum order. The first slot whose rank orders after GREAT
                // clears the flag and stops the scan, so silver needs every slot in m_Photos at
                // GREAT or a value ordered before it.
                if (type > CSGlobalDefineScript.PHOTORANK_TYPE.GREAT)
                {
                    check = false;
                    break;
                }
            }

            if (check)  // 銀以上の場合、銀アルバムボタンを有効化する
            {
                m_SilverRewardButton.gameObject.SetActiveRecursively(true);
                m_SilverRewardButton.isEnabled = true;
                
                // アイコン・テキスト表示色を設定する
                m_SlieverRewardIcon.color = Color.white;                    
                // Unlocked rewards use yellow text with a darker brown-gold effect colour, and the
                // gold branch below uses the same pair.
                m_SlieverRewardText.color = new Color(1.0f, 0.98039216f, 0.0f, 1.0f);
                m_SlieverRewardText.effectColor = new Color(0.5882353f, 0.4313726f, 0.0f, 1.0f);
            }
            else        // 銀以上ではない場合、銀アルバムボタンを無効化する
            {
                // When silver is not reached, its button is hidden and disabled and its icon and
                // count are grayed.
                m_SilverRewardButton.gameObject.SetActiveRecursively(false);
                m_SilverRewardButton.isEnabled = false;
                
                // アイコン・テキスト表示色を灰色に設定する
                m_SlieverRewardIcon.color = Color.gray;
                m_SlieverRewardText.color = Color.gray;
                
                m_SlieverRewardText.effectColor = Color.black;
            }
            
            // 金アルバム表示処理
            check = true;
            // 5枚のアルバム画像がそろっていないの場合、金アルバムボタンを無効化する
            for (int i = 0; i < m_Photos.Length; i++)
            {
                // 全部金の評価の場合
                CSGlobalDefineScript.PHOTORANK_TYPE type = CSPhotoAlbumDataScript.GetImageRank(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01, data.m_BikiniType, i);
                // Gold runs the same scan with EXCELLENT as the limit, so a single slot ordered
                // after EXCELLENT keeps the gold button hidden. The silver and gold results are
                // decided independently.
                if (type > CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT)   // 一枚の評価は金じゃない場合
                {
                    check = false;
                    break;
                }
            }

            if (check)  // 金の評価の場合、金アルバムボタンを有効化する
            {
                m_GoldRewardButton.gameObject.SetActiveRecursively(true);
                m_GoldRewardButton.isEnabled = true;
                
                // アイコン・テキスト表示色を設定する
                m_GoldRewardIcon.color = Color.white;
                m_GoldRewardText.color = new Color(1.0f, 0.98039216f, 0.0f, 1.0f);
                m_GoldRewardText.effectColor = new Color(0.5882353f, 0.4313726f, 0.0f, 1.0f);
            }
            else    // 金の評価ではない場合、金アルバムボタンを無効化する
            {
                m_GoldRewardButton.gameObject.SetActiveRecursively(false);
                m_GoldRewardButton.isEnabled = false;

                // アイコン・テキスト表示色を灰色に設定する
                m_GoldRewardIcon.color = Color.gray;
                m_GoldRewardText.color = Color.gray;
                
                m_GoldRewardText.effectColor = Color.black;
            }
        }
    }
}
