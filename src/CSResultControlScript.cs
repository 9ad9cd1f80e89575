/*
 * Builds the end-of-stage result screen in one pass at Start: it hides the three rank stars, shows
 * either the selected screenshot (when the fever flag is set) or a fallback picture, loads the
 * chosen referee, then computes the star rank, animates the earned stars, picks a referee comment,
 * computes the coin reward and finally saves bests and totals. The order matters because the rank
 * drives the star display, the comment and the coin reward, and SaveData needs the reward already
 * computed. SaveData also starts the count-up animations on the five CSResultRecordScript widgets.
 * A widget whose root is this object can send it Shake, which sets the flag that Update uses to
 * jitter this transform for a quarter second.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;


public class CSResultControlScript : MonoBehaviour {

	#region[可調變數]
    /// <summary>
    /// Inspector-serialized lower and upper bound pair; instances fill the m_RankTable array of
    /// CSScoreRankTable.
    /// </summary>
    [System.Serializable]
    public class CSScoreRankRange
    {
        public int m_LowerLimit;
        public int m_UpperLimit;

    }

    /// <summary>
    /// Groups rank ranges under a coin-count band given by m_CoinCountMin and m_CoinCountMax,
    /// serialized so m_RankTableArray can be edited in the inspector.
    /// </summary>
    [System.Serializable]
    public class CSScoreRankTable
    {
        public int m_CoinCountMin;
        public int m_CoinCountMax;
        public CSScoreRankRange[] m_RankTable;
    }

	public UISprite m_RankLevl1 = null;
	public UISprite m_RankLevl2 = null;
	public UISprite m_RankLevl3 = null;

	public UISprite m_RefereePhoto = null;
	public UILabel m_RefereeTalk = null;

	public UITexture m_SelectPhoto = null;
    public UISprite m_FallWaterPic = null;



	public CSScoreRankTable[] m_RankTableArray = null;

	public CSResultRecordScript m_TimeRecordScript = null;
	public CSResultRecordScript m_ComboRecordScript = null;
	public CSResultRecordScript m_ScoreRecordScript = null;
	public CSResultRecordScript m_PhotoBounsRecordScript = null;
	public CSResultRecordScript m_CoinRecordScript = null;

	public CSResultCoinScript m_ResultCoinScript = null;
	#endregion

	#region[區域變數]
	/// <summary>
	/// Starts at RANK_MAX, which UpdateRankJudge treats as no rank; GetRank overwrites it in Start
	/// before any other reader runs.
	/// </summary>
	protected CSGlobalDefineScript.STARRNAK_TYPE m_Rank = CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX; 		// 獲得的評價等級

	protected int m_GetCoin;																					// 獲得的現金量

	/// <summary>
	/// Set by Shake and cleared by Update after 0.25 seconds; m_Timer holds the Time.time at which
	/// the shake began.
	/// </summary>
	protected bool m_IsShake = false;
	protected float m_Timer = 0.0f;

	/// <summary>
	/// Loaded in Start before GetCoin and SaveData, which both read its m_Prefer.
	/// </summary>
	protected CSDataBaseScript.CSRefereeData m_RefereeData = null;
	#endregion


    void Start()
    {
		m_RankLevl1.gameObject.SetActiveRecursively(false);
		m_RankLevl2.gameObject.SetActiveRecursively(false);
		m_RankLevl3.gameObject.SetActiveRecursively(false);

        // The screenshot is shown only when CSHUDScript.m_GameplayFever is set; otherwise the
        // fallback picture takes its place.
        if (CSHUDScript.m_GameplayFever)
        {
            if (m_SelectPhoto)
            {
                NGUITools.SetActive(m_SelectPhoto.gameObject, false);
                m_SelectPhoto.material.SetTexture("_MainTex", CSScreenShotDataScript.m_SelectTexture);
                m_SelectPhoto.MarkAsChanged();
                NGUITools.SetActive(m_SelectPhoto.gameObject, true);
                m_FallWaterPic.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            m_SelectPhoto.gameObject.SetActiveRecursively(false);
            m_FallWaterPic.gameObject.SetActiveRecursively(true);
        }
		
		m_RefereeData = CSDataBaseScript.GetInstance().GetRefereeData(CSSelectScript.SelectReferee);
		m_RefereePhoto.spriteName = m_RefereeData.m_RefereePhotoName;


		// Must run in this order: UpdateRankStar, UpdateRankJudge and GetCoin all read m_Rank, and
		// SaveData reads m_GetCoin.
		GetRank();
		UpdateRankStar();
		UpdateRankJudge();

		GetCoin();

		SaveData();
    }

	void Update()
	{
		if(m_IsShake)
		{
			// Each frame picks a random offset of up to 10 units on x and y and a tilt of up to 2
			// degrees, keeping the current z.
			transform.localPosition = new Vector3(UnityEngine.Random.Range(-10.0f, 10.0f), UnityEngine.Random.Range(-10.0f, 10.0f), transform.localPosition.z);
			transform.localRotation = Quaternion.Euler(0.0f, 0.0f, UnityEngine.Random.Range(-2.0f, 2.0f));
			// After 0.25 s the transform is reset to the origin, unit scale and no rotation, not
			// to wherever it was before the shake.
			if(Time.time - m_Timer >= 0.25f)
			{
				m_Timer = 0.0f;
				m_IsShake = false;
				
				transform.localPosition = Vector3.zero;
				transform.localScale = Vector3.one;
				transform.localRotation = Quaternion.identity;
				
			}
		}

	}


	/// <summary>
	/// Reward is the level base times a rank multiplier (6, 3 or 1, and 0 for any other rank) plus
	/// a photo bonus. Example: base reward 10 and photo base 20 with three stars, a matching
	/// preference and a GREAT photo gives 60 + (int)(20 × 1.5) × 4 = 60 + 120 = 180 coins.
	/// </summary>
	protected void GetCoin()
	{
		m_GetCoin = 0;
        CSDataBaseScript.CSSceneData sceneData = CSDataBaseScript.GetInstance().GetSceneData(CSSelectScript.m_SelectScene.m_SceneType);
		// With no scene data the reward stays 0 and no bonus is computed.
		if(sceneData == null)
		{
			return;	
		}

		// Level 基本現金
		if(m_Rank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_3STAR)
		{
			// m_SceneLevel counts from 1 while m_LevelDataArray is 0-based, hence the - 1.
			m_GetCoin = sceneData.m_LevelDataArray[CSSelectScript.m_SelectScene.m_SceneLevel - 1].m_LevelRewardBaseValue * 6;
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
			// The cast truncates, so a base of 15 becomes 22, not 22.5.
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
			// Any photo rank other than the four handled above earns no photo bonus.
			tempPhotoCoin = 0;
		}

		m_GetCoin += tempPhotoCoin;
		
	}

	/// <summary>
	/// Can be reached by the Shake message that CSResultRecordScript.NewRecordFinish sends to its
	/// m_Root, even though it is protected; calling it again restarts the quarter-second timer.
	/// </summary>
	protected void Shake()
	{
		m_IsShake = true;
		m_Timer = Time.time;
	}

	protected void ShowRecord(UISprite sprite, float delay)
	{
		if(sprite == null)
		{
			return;	
		}
	}

	/// <summary>
	/// Updates the per-level bests in the shared save data, starts each record widget's count-up
	/// with either the previous best or a sentinel, adds time and coins to the totals, writes coins
	/// and scene data, then feeds the result into the mission counters.
	/// </summary>
	protected void SaveData()
	{
        //關卡存檔
        CSSaveDataScript.CSThemeSceneSaveData sceneSaveData = CSSaveDataScript.m_ThemeSceneSaveData[(int)CSSelectScript.m_SelectScene.m_SceneType];
        int currentLevel = CSSelectScript.m_SelectScene.m_SceneLevel - 1;
        sceneSaveData.m_IsFinishFirst[currentLevel] = true;


		// 時間最佳化
		if(sceneSaveData.m_BestTime[currentLevel] <= 0 || sceneSaveData.m_BestTime[currentLevel] > CSSaveDataScript.m_GameplayTime)
		{
			// Passing the old best lets the widget decide on its new-record badge; the else branch
			// passes negative infinity so the badge condition cannot hold for any finite time.
			m_TimeRecordScript.StartTime(CSSaveDataScript.m_GameplayTime, sceneSaveData.m_BestTime[currentLevel]);
			sceneSaveData.m_BestTime[currentLevel] = CSSaveDataScript.m_GameplayTime;


		}
		else
		{
			m_TimeRecordScript.StartTime(CSSaveDataScript.m_GameplayTime, float.NegativeInfinity);
		}

		// 連擊數最佳化
		if(sceneSaveData.m_BestCombo[currentLevel] < CSSaveDataScript.m_GameplayMaxCombo)
		{
			m_ComboRecordScript.StartValue(CSSaveDataScript.m_GameplayMaxCombo, sceneSaveData.m_BestCombo[currentLevel]);
			sceneSaveData.m_BestCombo[currentLevel] = CSSaveDataScript.m_GameplayMaxCombo;
		}
		else
		{
			// With 99999999 as the record the badge appears only if the counted value reaches
			// 99999999.
			m_ComboRecordScript.StartValue(CSSaveDataScript.m_GameplayMaxCombo, 99999999);
		}

		// 分數最佳化
		if(sceneSaveData.m_BestScore[currentLevel] < CSSaveDataScript.m_GameplayScore)
		{
			m_ScoreRecordScript.StartValue(CSSaveDataScript.m_GameplayScore, sceneSaveData.m_BestScore[currentLevel]);
			sceneSaveData.m_BestScore[currentLevel] = CSSaveDataScript.m_GameplayScore;
		}
		else
		{
			m_ScoreRecordScript.StartValue(CSSaveDataScript.m_GameplayScore, 99999999);
		}

		// 照片加分
		m_PhotoBounsRecordScript.StartValue(CSSaveDataScript.m_GameplayPhotoPluse, 99999999);

		// 場景過關獎勵
		if(sceneSaveData.m_BestCoin[currentLevel] < m_GetCoin)
		{
			sceneSaveData.m_BestCoin[currentLevel] = m_GetCoin;
		}
		m_CoinRecordScript.StartValue(m_GetCoin, 99999999);
		// Receives the total from before the increment below, together with this run's reward.
		m_ResultCoinScript.StartAddCoin(CSSaveDataScript.m_TotalCoins, m_GetCoin);

		// Keeps the lower enum value of the stored and the new rank.
		if(sceneSaveData.m_BestRank[currentLevel] > m_Rank)
		{
			sceneSaveData.m_BestRank[currentLevel] = m_Rank;	
		}


        CSSaveDataScript.m_TotalTime += CSSaveDataScript.m_GameplayTime;
		CSSaveDataScript.m_TotalCoins += m_GetCoin;


        // Coins and scene data are written only after every in-memory update above.
        CSSaveDataScript.SaveCoins();
        CSSaveDataScript.SaveScene();

		
		#region[統計任務]
		// Mission counters are fed after saving, and UpdateMission(true) runs last, after every
		// counter in this region has been updated.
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

	/// <summary>
	/// Rank is looked up from the run's score and the stage's total coin count.
	/// </summary>
	protected void GetRank()
	{
		m_Rank = CSDataBaseScript.GetInstance().GetRank(CSSaveDataScript.m_GameplayScore, CSSaveDataScript.m_GameplaySceneTotalCoins);
    }

    /// <summary>
    /// Stars appear one after another at delays of 1.0, 1.5 and 2.0 seconds; any other rank leaves
    /// all stars hidden as Start set them.
    /// </summary>
    protected void UpdateRankStar()
    {
        if (m_Rank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_3STAR)
        {
			RankStarShow(m_RankLevl1, true, 1.0f);
			RankStarShow(m_RankLevl2, true, 1.5f);
			RankStarShow(m_RankLevl3, true, 2.0f);
        }
        else if(m_Rank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR)
        {
			RankStarShow(m_RankLevl1, true, 1.0f);
			RankStarShow(m_RankLevl2, true, 1.5f);
        }
        else if(m_Rank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_1STAR)
        {
			RankStarShow(m_RankLevl1, true, 1.0f);
        }


    }

	/// <summary>
	/// The star starts fully transparent with its parent scaled ten times, then after the delay the
	/// parent bounces down over 0.75 s to unit scale (half scale when full is false) while the star
	/// fades in to opaque white.
	/// </summary>
	protected void RankStarShow(UISprite star, bool full, float delay)
	{
		star.gameObject.SetActiveRecursively(true);

		Vector3 endScale = Vector3.one;
		if(!full)
		{
			endScale = Vector3.one * 0.5f;
		}

		star.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		star.transform.parent.localScale = Vector3.one * 10.0f;
		
		CSFunctionScript.LocalScaleTo(star.transform.parent, endScale, .75f, EaseType.EaseOutBounce, null, delay);
		CSFunctionScript.ColorTo(star, Color.white, .75f, EaseType.EaseOutQuad, null, delay);
    }

    /// <summary>
    /// Picks a random comment from the referee's appreciation tiers: tier 2 for three stars, 1 for
    /// two, 0 otherwise. Random.Range with integer bounds excludes 4, so each tier's
    /// m_AppreciateDesc needs at least four entries.
    /// </summary>
    protected void UpdateRankJudge()
    {
		// With no rank the label keeps its current text.
		if(m_Rank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX)
		{
			return;
		}

		CSDataBaseScript.CSRefereeData refereeData = CSDataBaseScript.GetInstance().GetRefereeData(CSSelectScript.SelectReferee);
        if (m_Rank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_3STAR)
        {
            m_RefereeTalk.text = refereeData.m_RefereeAppreciateArray[2].m_AppreciateDesc[UnityEngine.Random.Range(0, 4)];
        }
        else if (m_Rank == CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR)
        {
            m_RefereeTalk.text = refereeData.m_RefereeAppreciateArray[1].m_AppreciateDesc[UnityEngine.Random.Range(0, 4)];
        }
        else
        {
            m_RefereeTalk.text = refereeData.m_RefereeAppreciateArray[0].m_AppreciateDesc[UnityEngine.Random.Range(0, 4)];
        }
    }
}
