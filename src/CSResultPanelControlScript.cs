/*
 * Drives the result panel: at Start it chooses between the run's screenshot with a photo-rank
 * badge and a fallback picture, computes the star rank and darkens unearned stars, sets the
 * referee's face and comment, computes the coin reward and, once the tutorial is over, saves bests
 * and totals and updates missions. The order is needed because GetCoin reads m_RefereeData, which
 * UpdateRankJudge loads, and SaveData reads the reward. Leaderboard rows in m_RankInfo are either
 * initialised at once or hidden until a rank request answers through the m_OnSingleRankBack event.
 * When the tutorial step is PRESS_HOME_BUTTON or TUTORIAL_OVER, the three action buttons are
 * disabled and the tutorial step is advanced.
 */
using UnityEngine;

public class CSResultPanelControlScript : MonoBehaviour {

	#region[可調變數]
	public UITexture m_SelectPhoto = null;
    public UISprite m_FallWaterPic = null;

	public UISprite m_RefereeFace = null;
	public UILabel m_RefereeJudge = null;

	public UISprite m_PhotoRank = null;

    public GameObject[] m_RankInfo = null;

	public GameObject m_Reward = null;
    public CSHUDScoreScript m_RewardCoinCount = null;

    public UISprite m_RankStar1 = null;
    public UISprite m_RankStar2 = null;
    public UISprite m_RankStar3 = null;

	public GameObject m_PhotoRankShinning = null;

	public UIButton m_FB = null;
	public UIButton m_Save = null;
	public UIButton m_Retry = null;
	#endregion

	#region[區域變數]
	/// <summary>
	/// Starts at RANK_MAX; GetRank replaces it in Start.
	/// </summary>
	protected CSGlobalDefineScript.STARRNAK_TYPE m_Rank = CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX; 			// 獲得的評價等級

	protected int m_GetCoin;																					// 獲得的現金量
	/// <summary>
	/// Set by UpdateRankJudge; GetCoin and SaveData read its m_Prefer, so both must run after it.
	/// </summary>
	protected CSDataBaseScript.CSRefereeData m_RefereeData = null;
    #endregion

    /// <summary>
    /// Subscribing in Awake and removing in OnDestroy keeps the static event from holding and
    /// calling back into a destroyed panel.
    /// </summary>
    void Awake()
    {
        CSSaveDataScript.m_OnSingleRankBack += RankOrderCB;
    }

    void OnDestroy()
    {
        CSSaveDataScript.m_OnSingleRankBack -= RankOrderCB;
    }


	void Start()
	{
        // Photo and rank badge are shown only for fever runs that have a photo widget; every other
        // case shows the fallback picture and hides the badge and its shine.
        if (CSHUDScript.m_GameplayFever)
        {
            if (m_SelectPhoto)
            {
                
                NGUITools.SetActive(m_SelectPhoto.gameObject, false);
                m_SelectPhoto.material.SetTexture("_MainTex", CSScreenShotDataScript.m_SelectTexture);
                m_SelectPhoto.MarkAsChanged();
                NGUITools.SetActive(m_SelectPhoto.gameObject, true);
                m_FallWaterPic.gameObject.SetActiveRecursively(false);
                m_PhotoRankShinning.SetActiveRecursively(false);

                // Only EXCELLENT turns on the shine; a rank other than the three listed hides the
                // badge.
                if (CSSelectScript.m_SelectPhotoRank == CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT)
                {
                    m_PhotoRank.spriteName = "UIRank_1";
                    m_PhotoRankShinning.SetActiveRecursively(true);
                }
                else if (CSSelectScript.m_SelectPhotoRank == CSGlobalDefineScript.PHOTORANK_TYPE.GREAT)
                {
                    m_PhotoRank.spriteName = "UIRank_2";
                }
                else if (CSSelectScript.m_SelectPhotoRank == CSGlobalDefineScript.PHOTORANK_TYPE.GOOD)
                {
                    m_PhotoRank.spriteName = "UIRank_3";
                }
                else
                {
                    m_PhotoRank.gameObject.SetActiveRecursively(false);
                }
          }
          else
          {
                m_FallWaterPic.gameObject.SetActiveRecursively(true);
                m_PhotoRank.gameObject.SetActiveRecursively(false);
                m_PhotoRankShinning.SetActiveRecursively(false);
          }
        }
        else
        {
            if (m_SelectPhoto)
                m_SelectPhoto.gameObject.SetActiveRecursively(false);
            m_FallWaterPic.gameObject.SetActiveRecursively(true);
            m_PhotoRank.gameObject.SetActiveRecursively(false);
            m_PhotoRankShinning.SetActiveRecursively(false);
        }

        
		// GetRank must come first because UpdateRankJudge picks the comment by rank, and both must
		// precede GetCoin, which needs the rank and the referee data.
		GetRank();
		UpdateRankJudge();

		GetCoin();

        // Bests, totals and missions are saved only once the tutorial step has reached
        // TUTORIAL_OVER or later; before that the tutorial mission is reset instead and nothing is
        // saved.
        if (CSSaveDataScript.m_TutorialStep >= CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_OVER)
        {
            SaveData();
        }
        else
        {
            CSMissionScript.Instance.ResetTutorialMission();
        }

        #region check is logged with fb
        // When logged in and connected, a fresh rank list is requested and the rows stay hidden
        // until RankOrderCB runs; otherwise each row is initialised right away with its index.
        if (CSFacebookEventHandler.s_IsLoggedIn && CSSocketClient.Instance.Connected())
        {
            CSSaveDataScript.GetSingleRank(CSResultRankInfoScript.SceneOrder()); // 抓到新的資訊為止
            for (int i = 0; i < m_RankInfo.Length; i++)
            {
                m_RankInfo[i].SetActiveRecursively(false);
            }
        }
        else
        {

            for (int i = 0; i < m_RankInfo.Length; i++)
            {
                // Initial is sent by name with the row index; DontRequireReceiver avoids an error
                // for a row with no such method.
                m_RankInfo[i].SendMessage("Initial", i, SendMessageOptions.DontRequireReceiver);
            }
           
        }
        #endregion


        // The reward is shown even when SaveData was skipped during the tutorial.
        m_RewardCoinCount.SetScore(m_GetCoin);

		// 已得而不得的結局嗎?啊不!是最後一步了
		if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_HOME_BUTTON ||
			CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_OVER)
		{
			m_FB.isEnabled = false;
			m_Save.isEnabled = false;
			m_Retry.isEnabled = false;

			CSTutorialStepScript.ChangeStep(true);
		}
	}

    /// <summary>
    /// Runs when the rank request answers: reactivates each row and sends it Initial with its
    /// index, as the offline path does at Start.
    /// </summary>
    void RankOrderCB()
    {
        for (int i = 0; i < m_RankInfo.Length; i++)
        {
            m_RankInfo[i].SetActiveRecursively(true);
            m_RankInfo[i].SendMessage("Initial", i, SendMessageOptions.DontRequireReceiver);
        }
    }

	/// <summary>
	/// Darkens unearned stars: a two-star rank blackens the third star; any rank whose enum value
	/// is at least RANK_1STAR blackens the second and third, and RANK_MAX also the first.
	/// </summary>
	protected void GetRank()
	{
        m_Rank = CSDataBaseScript.GetInstance().GetRank(CSSaveDataScript.m_GameplayScore, CSSaveDataScript.m_GameplaySceneTotalCoins);


	    if (m_Rank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR)
	    {
			m_RankStar3.color = Color.black;
		}
	    else if (m_Rank >= CSGlobalDefineScript.STARRNAK_TYPE.RANK_1STAR)
	    {
			if (m_Rank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX) m_RankStar1.color = Color.black;
			m_RankStar2.color = Color.black;
			m_RankStar3.color = Color.black;
		}
    }

    /// <summary>
    /// Sets the referee face, then picks a random comment: tier 2 for three stars, 1 for two, 0
    /// otherwise, and always tier 0 when no photo widget is assigned. Random.Range(0, 4) yields 0
    /// to 3, so each tier needs four comments.
    /// </summary>
    protected void UpdateRankJudge()
    {
		m_RefereeData = CSDataBaseScript.GetInstance().GetRefereeData(CSSelectScript.SelectReferee);

		m_RefereeFace.spriteName = m_RefereeData.m_RefereePhotoName;

        if (m_SelectPhoto)
        {
            if (m_Rank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_3STAR)
            {
                m_RefereeJudge.text = m_RefereeData.m_RefereeAppreciateArray[2].m_AppreciateDesc[UnityEngine.Random.Range(0, 4)];
            }
            else if (m_Rank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR)
            {
                m_RefereeJudge.text = m_RefereeData.m_RefereeAppreciateArray[1].m_AppreciateDesc[UnityEngine.Random.Range(0, 4)];
            }
            else
            {
                m_RefereeJudge.text = m_RefereeData.m_RefereeAppreciateArray[0].m_AppreciateDesc[UnityEngine.Random.Range(0, 4)];
            }
        }
        else
        {
            m_RefereeJudge.text = m_RefereeData.m_RefereeAppreciateArray[0].m_AppreciateDesc[UnityEngine.Random.Range(0, 4)];
        }
	}

	/// <summary>
	/// Same formula as CSResultControlScript.GetCoin but with a three-star multiplier of 8.
	/// Example: base reward 10, photo base 20, three stars, matching preference and an EXCELLENT
	/// photo give 80 + (int)(20 × 1.5) × 6 = 80 + 180 = 260 coins.
	/// </summary>
	protected void GetCoin()
	{
		m_GetCoin = 0;
		CSDataBaseScript.CSSceneData sceneData = CSDataBaseScript.GetInstance().GetSceneData(CSSelectScript.m_SelectScene.m_SceneType);
		// Without scene data the reward stays 0.
		if(sceneData == null)
		{
			return;	
		}

		// Level 基本現金
		if(m_Rank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_3STAR)
		{
			// The index is m_SceneLevel - 1 because levels count from 1.
			m_GetCoin = sceneData.m_LevelDataArray[CSSelectScript.m_SelectScene.m_SceneLevel - 1].m_LevelRewardBaseValue * 8;
		}
		else if(m_Rank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR)
		{
			m_GetCoin = sceneData.m_LevelDataArray[CSSelectScript.m_SelectScene.m_SceneLevel - 1].m_LevelRewardBaseValue * 3;
		}
		else if(m_Rank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_1STAR)
		{
			m_GetCoin = sceneData.m_LevelDataArray[CSSelectScript.m_SelectScene.m_SceneLevel - 1].m_LevelRewardBaseValue;
		}

		// PHOTO 基本現金
		int tempPhotoCoin = sceneData.m_LevelDataArray[CSSelectScript.m_SelectScene.m_SceneLevel - 1].m_PhotoBonusBaseValue;
		// 得到照片屬性吻合加成
		if(m_RefereeData.m_Prefer == CSSelectScript.m_SelectPhotoAttribute)
		{
			// Truncated by the int cast, so a base of 15 becomes 22.
			tempPhotoCoin = (int)(tempPhotoCoin * 1.5f);
		}

		// 照片得分加成
		if(CSSelectScript.m_SelectPhotoRank == CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT)
		{
			tempPhotoCoin *= 6;
		}
		else if(CSSelectScript.m_SelectPhotoRank == CSGlobalDefineScript.PHOTORANK_TYPE.GREAT)
		{
			tempPhotoCoin *= 4;
		}
		else if(CSSelectScript.m_SelectPhotoRank == CSGlobalDefineScript.PHOTORANK_TYPE.GOOD)
		{
			tempPhotoCoin *= 2;
		}
		else if(CSSelectScript.m_SelectPhotoRank == CSGlobalDefineScript.PHOTORANK_TYPE.BAD)
		{
			// 保留基本值
		}
		else
		{
			tempPhotoCoin = 0;
		}

		m_GetCoin += tempPhotoCoin;
		
	}

	/// <summary>
	/// Keeps per-level bests like CSResultControlScript.SaveData but starts no record animations;
	/// it also stores the run's reward and rank in CSSaveDataScript and saves item state.
	/// </summary>
	protected void SaveData()
	{
		//關卡存檔
		CSSaveDataScript.CSThemeSceneSaveData sceneSaveData = CSSaveDataScript.m_ThemeSceneSaveData[(int)CSSelectScript.m_SelectScene.m_SceneType];
        int currentLevel = CSSelectScript.m_SelectScene.m_SceneLevel - 1;


		sceneSaveData.m_IsFinishFirst[currentLevel] = true;

		// A best time of 0 or less is treated as unset, so the first finished run always stores
		// its time.
		if(sceneSaveData.m_BestTime[currentLevel] <= 0 || sceneSaveData.m_BestTime[currentLevel] > CSSaveDataScript.m_GameplayTime)
		{
			sceneSaveData.m_BestTime[currentLevel] = CSSaveDataScript.m_GameplayTime;
		}


		if(sceneSaveData.m_BestCombo[currentLevel] < CSSaveDataScript.m_GameplayMaxCombo)
		{
			sceneSaveData.m_BestCombo[currentLevel] = CSSaveDataScript.m_GameplayMaxCombo;
		}

		if(sceneSaveData.m_BestScore[currentLevel] < CSSaveDataScript.m_GameplayScore)
		{
			sceneSaveData.m_BestScore[currentLevel] = CSSaveDataScript.m_GameplayScore;
		}


        if (sceneSaveData.m_BestCoin[currentLevel] < m_GetCoin)
        {
            sceneSaveData.m_BestCoin[currentLevel] = m_GetCoin;
        }


        // The lower enum value wins when updating the best rank.
        if (sceneSaveData.m_BestRank[currentLevel] > m_Rank)
        {
            sceneSaveData.m_BestRank[currentLevel] = m_Rank;
        }

		CSSaveDataScript.m_GameplayReward = m_GetCoin;
		CSSaveDataScript.m_GameplayRank = m_Rank;
		
        CSSaveDataScript.m_TotalTime += CSSaveDataScript.m_GameplayTime;
		// The coin animation receives the total from before the increment on the next line.
		m_Reward.GetComponent<CSResultCoinScript>().StartAddCoin(CSSaveDataScript.m_TotalCoins, m_GetCoin);
		CSSaveDataScript.m_TotalCoins += m_GetCoin;


        // Written only after every field above is updated; item state is saved after coins and
        // scene data.
        CSSaveDataScript.SaveCoins();
        CSSaveDataScript.SaveScene();

        CSSaveDataScript.SaveItem(); //儲存 item 狀態


        #region[統計任務]
        // Missions are counted after saving, and UpdateMission(true) is called last, after every
        // counter here is updated.
        if (m_RefereeData.m_Prefer == CSSelectScript.m_SelectPhotoAttribute)
        {
            //對找攝影師的品味
            CSMissionScript.Instance.m_isPhotoAndRefereeAreMatch = true;
        }

        if (CSSelectScript.m_SelectPhotoRank == CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT)
        {
            CSMissionScript.Instance.CountExcellentPhoto();    //照片美得分
        }
        else if (CSSelectScript.m_SelectPhotoRank == CSGlobalDefineScript.PHOTORANK_TYPE.GREAT)
        {
            CSMissionScript.Instance.CountGreatPhoto();          //優等級照片
        }
        else if (CSSelectScript.m_SelectPhotoRank == CSGlobalDefineScript.PHOTORANK_TYPE.GOOD)
        {
            CSMissionScript.Instance.m_isGetGoodPhoto = true;    //尚佳等級照片
        }

        //計算現金獎勵
        CSMissionScript.Instance.CountCoinRecord(m_GetCoin);

        //計算當關評價
        CSMissionScript.Instance.CountRankRecord(m_Rank);

        //檢查所有成績存檔後重新看任務進度
        CSMissionScript.Instance.UpdateMission(true);

        #endregion
		
	}
}
