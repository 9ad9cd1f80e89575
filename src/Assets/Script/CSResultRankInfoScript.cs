/*
 * Fills one row of the result ranking, either for the player or for one of up to five friends, and
 * slides it into place. Initial picks the row's score, photo and displayed rank from save data and
 * the friend score list, then computes a slot index. It animates the row at y = 200 - 80 * slot,
 * with a start delay that grows by 0.3 seconds per slot. Photos arrive through the profile-picture
 * event, which each row subscribes to from Awake to OnDestroy and filters by m_FacebookID.
 * SceneOrder maps the selected scene and level to the index used by the rank and friend score
 * arrays.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

/// <summary>
/// 結算排名資料
/// </summary>
public class CSResultRankInfoScript : MonoBehaviour {
	/// <summary>
	/// 對應好友排名
	/// </summary>
    public enum RANK_TYPE {
        /// <summary>
        /// The friend values 0 to 4 double as indexes into a scene's friend score list.
        /// </summary>
        FRIEND_1, FRIEND_2, FRIEND_3, FRIEND_4, FRIEND_5,PLAYER
    }

	/// <summary>
	/// 排名類型
	/// </summary>
    public RANK_TYPE m_RankType;
	
	/// <summary>
	/// 好友頭像
	/// </summary>
    public UITexture m_PlayerPhoto;

	/// <summary>
	/// 名次數字
	/// </summary>
    public UILabel m_RankOrder;

	/// <summary>
	/// 分數代表數字
	/// </summary>
    public UILabel m_Score;

    public UISprite m_RankStar1;
    public UISprite m_RankStar2;
    public UISprite m_RankStar3;

    public UISprite m_TempPhoto; // 當玩家沒有facebook貼照時的替代頭像;

	/// <summary>
	/// 排名對象的fb帳號id
	/// </summary>
    protected string m_FacebookID;

	/// <summary>
	/// 玩家排名
	/// </summary>
	protected int m_PlayerRank;

	void Awake(){
		CSFacebookEventHandler.Instance.GetProfilePictureHandler += GetProfilePictureHandlerCB;
	}

	void OnDestroy(){
		CSFacebookEventHandler.Instance.GetProfilePictureHandler -= GetProfilePictureHandlerCB;
	}


    #region NoData
	// 沒有資料

	/// <summary>
	/// 讓排名置底
	/// </summary>
    private void NoData() {
        CSHUDScoreScript score = m_Score.GetComponent<CSHUDScoreScript>();
        if (score != null) {
            score.SetScore(0, 0);
        }
        m_Score.text = "- - - - - - - - - - - -";

        m_TempPhoto.gameObject.SetActiveRecursively(false);
        m_PlayerPhoto.gameObject.SetActiveRecursively(false);
        m_RankOrder.gameObject.SetActiveRecursively(false);
    }
    #endregion

    #region Initial
	// 初始化 資料

	/// <summary>
	/// 初始化室内场景的游戏数据的排名。
	/// </summary>
	/// <param name="order">名次.</param>
    private void Initial(int order) {
		m_TempPhoto.gameObject.SetActiveRecursively(false);
        // order is the slot used when no rank adjusts it; the player and friend paths below may
        // replace it.
        int ThisOrder = order;

        if (m_RankType == RANK_TYPE.PLAYER) {  // 自己

			// Before the tutorial ends, the row shows the score just played; afterwards it shows
			// the saved best score for the selected scene level.
			if(CSSaveDataScript.m_TutorialStep != CSSaveDataScript.TUTORIALSTEP_TYPE.END){
				// 普通游戏 排名是自己
				int playerScore = CSSaveDataScript.m_GameplayScore;

				CSHUDScoreScript score = m_Score.GetComponent<CSHUDScoreScript>();
				if(score != null){
					score.SetScore(playerScore,0);
				}
				if(CSFacebookEventHandler.s_IsLoggedIn && CSSocketClient.Instance.Connected()){
					m_RankOrder.text = string.Empty;

					// The player's picture is taken from the images already loaded under the own
					// ID rather than requested.
					Texture2D profileImage = CSFacebookEventHandler.Instance.m_ProfileImages[CSFacebookEventHandler.Instance.m_FbID];

					NGUITools.SetActive(m_PlayerPhoto.gameObject,false);
					m_PlayerPhoto.material.SetTexture("_MainTex", profileImage);
					m_PlayerPhoto.MarkAsChanged ();
					NGUITools.SetActive(m_PlayerPhoto.gameObject,true);
				}else{
					m_RankOrder.text = string.Empty;
					
					m_TempPhoto.gameObject.SetActiveRecursively(true);
					m_PlayerPhoto.gameObject.SetActiveRecursively(false);
				}
			}else{
				// 取得玩家资料中的分数。
				int ScenePlayerScore = CSSaveDataScript.m_ThemeSceneSaveData[(int)CSSelectScript.m_SelectScene.m_SceneType].m_BestScore[CSSelectScript.m_SelectScene.m_SceneLevel - 1];
				int SceneOrder = CSResultRankInfoScript.SceneOrder();
				CSHUDScoreScript score = m_Score.GetComponent<CSHUDScoreScript>();
				if(score != null){
					score.SetScore(ScenePlayerScore,0);
				}

				// 检查是否登入facebook
				if (CSFacebookEventHandler.s_IsLoggedIn && CSSocketClient.Instance.Connected()){
					m_FacebookID = CSFacebookEventHandler.Instance.m_FbID;
					CSFacebookEventHandler.Instance.GetProfilePicture(m_FacebookID);

					m_PlayerRank = CSSaveDataScript.m_ScoreRank[SceneOrder];
					m_RankOrder.text = m_PlayerRank.ToString();
					// 排名問題  limit傳5筆下來  所以第五名以上以六筆顯示
					if (m_PlayerRank > 6 || m_PlayerRank < 1) {
						ThisOrder = 5;
					} else {
						ThisOrder = m_PlayerRank - 1;
					}
				}
				else{     //  沒有facebook信息。
					m_RankOrder.text = string.Empty;
					
					m_TempPhoto.gameObject.SetActiveRecursively(true);     //  暂时头像。
					m_PlayerPhoto.gameObject.SetActiveRecursively(false);  //  普通头像。
				}
			}

        } else {
			// 必须登录Facebook，并且和SocketServer沟通成功。
            if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END && CSFacebookEventHandler.s_IsLoggedIn && CSSocketClient.Instance.Connected()) {
				int SceneOrder = CSResultRankInfoScript.SceneOrder();

				// 检视场景的标号是否在ArrayList的范围内。
                if (SceneOrder < CSFacebookEventHandler.Instance.m_FriendScoreList.Count) {
					ArrayList list = CSFacebookEventHandler.Instance.m_FriendScoreList[SceneOrder] as ArrayList;

					// A friend with no entry in the scene's list shows no data.
					if ((int)m_RankType < list.Count) {
						int MyOrder = (int)m_RankType;
						if (MyOrder < list.Count) {

							Hashtable ht = list[MyOrder] as Hashtable;
							string myscore = ht["sc"].ToString();
							string myFBid = ht["fid"].ToString();
							m_FacebookID = myFBid;
							CSFacebookEventHandler.Instance.GetProfilePicture(m_FacebookID);


							CSHUDScoreScript score = m_Score.GetComponent<CSHUDScoreScript>();
							if(score != null){
								score.SetScore(int.Parse(myscore),0);
							}
							// Rank is the player's zero-based slot; friends at or below it shift
							// down one slot. Example: player rank 2 gives Rank 1, so friend index
							// 0 stays in slot 0 and shows 1, while friend index 1 moves to slot 2
							// and shows 3.
							int Rank = CSSaveDataScript.m_ScoreRank[SceneOrder] - 1;
							if (Rank <= MyOrder) {
								ThisOrder = MyOrder + 1;
							} else {
								ThisOrder = MyOrder;
							}
						
						
							m_RankOrder.text = (ThisOrder + 1).ToString();
						} else {
							NoData();
						}
					} else {
						NoData();
					}
                } else {
                    NoData();
                }
            } else {
                NoData();
            }
        }

		// order 計算後的排名
		order = ThisOrder;
        // Slot 0 lands at y 200 and slot 5 at y -200; the row starts there and tweens to x 0 at
        // the same y, so only its horizontal position animates.
        float endy = 200 + (-80) * order;

        this.transform.localPosition = new Vector3(transform.localPosition.x, endy, -1);

        CSFunctionScript.LocalMoveTo(transform, new Vector3(0, transform.localPosition.y, -1), 0.75f, EaseType.EaseOutSine, null, order * 0.3f);
    }
    #endregion

    #region GetProfilePictureHandlerCB

    /// <summary>
    /// 载入真正头像
    /// </summary>
    /// <param name="fid"></param>
    /// <param name="texture"></param>
    private void GetProfilePictureHandlerCB(string fid,Texture2D texture) {
        // Every row receives every picture, so the ID check keeps a row from showing another
        // user's photo; rows that never set m_FacebookID ignore all pictures.
        if (m_FacebookID != null && m_FacebookID.Equals(fid)) {

			NGUITools.SetActive(m_PlayerPhoto.gameObject,false);
			m_PlayerPhoto.material.SetTexture("_MainTex", texture);
			m_PlayerPhoto.MarkAsChanged ();
			NGUITools.SetActive(m_PlayerPhoto.gameObject,true);
        }
    }

	/// <summary>
	/// 取得場景在陣列的標號
	/// </summary>
	/// <returns>場景標號.</returns>
	public static int SceneOrder(){
		// Example: Titanic level 2 gives 4 + 2 - 1 = 5. Any scene type not listed returns 0.
		int sceneorder = 0;
		if (CSSelectScript.m_SelectScene.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA) {
			sceneorder = CSSelectScript.m_SelectScene.m_SceneLevel - 1;
		} else if (CSSelectScript.m_SelectScene.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC) {
			sceneorder = 4 + CSSelectScript.m_SelectScene.m_SceneLevel - 1;
		} else if (CSSelectScript.m_SelectScene.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK) {
			sceneorder = 8 + CSSelectScript.m_SelectScene.m_SceneLevel - 1;
		} else if (CSSelectScript.m_SelectScene.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE) {
			sceneorder = 12 + CSSelectScript.m_SelectScene.m_SceneLevel - 1;
		}
		return sceneorder;
	}
	#endregion

}
