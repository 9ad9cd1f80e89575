/*
 * Tracks the game's missions: three daily slots, a tutorial chain and a set of challenges, each
 * mission configured in the Inspector with a start condition, a finish condition and a reward.
 * Each mission's progress is a status character ('0' locked, '1' started, '2' complete, '3' reward
 * taken). Each class slot also keeps an index, phase, finish flag, start day and a record of
 * counters fed by the Count methods. UpdateMission drives the flow: it unlocks missions whose
 * start conditions hold, tests finish conditions against the record and the last run's results,
 * saves to PlayerPrefs and CSSaveDataScript, and clears per-run data after gameplay. Awake must
 * allocate the arrays before Start loads saved state, and a coroutine rerolls daily slots whenever
 * the local day number changes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Single-instance component reached through Instance; Awake stores this object in s_this, so
/// whichever instance runs Awake last is the one returned.
/// </summary>
public class CSMissionScript : MonoBehaviour
{
	/// <summary>
	/// These constants give a whole-day counter: TimeSpan.TicksPerSecond is 10,000,000, so a day is
	/// 864,000,000,000 ticks. DateTime.Now.Ticks divided by that is the number of local days since
	/// year 1, and it changes at local midnight.
	/// </summary>
	private const long k_TicksPreSecond = TimeSpan.TicksPerSecond; //100 nano-second
	private const long k_SencondsPreDay = 24 * 3600;
	private const long k_TicksPreDay = k_TicksPreSecond * k_SencondsPreDay;

	/// <summary>
	/// Backing field for Instance, assigned in Awake.
	/// </summary>
	private static CSMissionScript s_this;

	// mission list
	public MissionData[] m_dailyMissionList = null; 
	/// <summary>
	/// A mission's position in its list is the index used everywhere else (status characters, slot
	/// indexes, saved strings), and Awake sizes the status arrays from these lists, so they must be
	/// assigned.
	/// </summary>
	public MissionData[] m_tutorialMissionList = null;
	public MissionData[] m_challengeMissionList = null;

	// mission status
	private char[] m_dailyMissionStatus = null;
	/// <summary>
	/// One character per mission in the matching list, '0' to '3' with the same meaning as the
	/// phase values below; stored as chars so they turn straight into saved strings.
	/// </summary>
	private char[] m_tutorialMissionStatus = null;
	private char[] m_challengeMissionStatus = null;
	
	/// <summary>
	/// Indexed by MISSION_CLASS below MAX_CLASS: for each daily slot, the tutorial and the
	/// challenge class, the position of the current mission in its list, or -1 when the slot holds
	/// none.
	/// </summary>
	private int[] m_missionIndex = null;
	private int[] m_missionPhase = null; //0: not start, 1: start, 2: complete, 3: obtained
	/// <summary>
	/// Set once the slot's current mission meets its finish condition; UpdateMissionFinished stops
	/// checking a slot while this is true.
	/// </summary>
	private bool[] m_missionFinish = null;
	/// <summary>
	/// Day number, computed with the tick constants, on which a daily slot received its mission;
	/// the due-date coroutine rerolls the slot when today's number differs.
	/// </summary>
	private int[] m_missionStartDay = null;
	/// <summary>
	/// Per-class accumulators that reuse MissionFinishCondition: the Count methods add to them and
	/// CheckMissionFinish compares configured targets against them. All challenge missions share
	/// the single CHALLENGE record.
	/// </summary>
	private MissionFinishCondition[] m_missionRecord = null;

	/// <summary>
	/// Per-run values written by gameplay code and read by CheckMissionFinish;
	/// ClearGameplayTempData zeroes them after an after-gameplay update.
	/// </summary>
	public int m_rank = 0;
	public int m_bikini = 0;
	public int m_swimring = 0;
	public int m_wingUseCount = 0;
	public int m_bubbleUseCount = 0;
	public int m_magneticUseCount = 0;
	public int m_getItemCount = 0;
	public int m_hitObstacleCount = 0;
	public bool m_isPhotoAndRefereeAreMatch = false;
	public bool m_isGetGoodPhoto  = false;
	public bool m_isUploadFacebook = false;

    //Weekly mission
    private int m_rwdObtain = -1;
    /// <summary>
    /// Weekly reward state, set from outside through the properties below; a reward type of -1
    /// makes GetWeeklyMissionInfo return null, and codes 0 to 4 are mapped to reward kinds there.
    /// </summary>
    private int m_preWeekMissionRewardType = -1;
    private int m_preWeekMissionRewardCount = 0;
    private int m_weekMissionRewardType = -1;
    private int m_weekMissionRewardCount = 0;

    /// <summary>
    /// DIALY through CHALLENGE index the per-class arrays, whose length is MAX_CLASS (5); WEEKLY
    /// comes after MAX_CLASS, so it only tags weekly CSMissionInfo values and never indexes those
    /// arrays.
    /// </summary>
    public enum MISSION_CLASS
	{
		DIALY = 0,
		DIALY_2,
		DIALY_3,
		TUTORIAL,
		CHALLENGE,
		MAX_CLASS,
		WEEKLY
	}
	
	/// <summary>
	/// Values are used directly as indexes into CSSaveDataScript.m_ThemeSceneSaveData, so they must
	/// match that array's layout.
	/// </summary>
	public enum MISSION_SCENE
	{
		NONE = 0,
		SEAPARK = 3,
		TITANIC = 4,
		SKYPARK = 5,
		GALAXY = 6,
		TUTORIAL = 8
	}

	/// <summary>
	/// Subtracting 1 gives the zero-based level index into m_LevelUnLock and m_BestRank, e.g. LV_2
	/// reads element 1.
	/// </summary>
	public enum MISSION_LEVEL
	{
		NONE = 0,
		LV_1,
		LV_2,
		LV_3,
		LV_4
	}

	/// <summary>
	/// More stars have the smaller value; subtracting 1 gives a threshold, and a saved or per-run
	/// rank at or below it passes, e.g. STAR_2 accepts ranks 0 and 1.
	/// </summary>
	public enum MISSION_RANK
	{
		NONE = 0,
		STAR_3,
		STAR_2,
		STAR_1
	}

	/// <summary>
	/// In all three reward enums NONE is 0, so value minus 1 is the zero-based index into the
	/// matching CSSaveDataScript array, e.g. BUBBLE reads element 1.
	/// </summary>
	public enum MISSION_REWARD_ITEM
	{
		NONE = 0, // 0
		WING, // 1
		BUBBLE, // 2
		MAGNETE, // 3
	}

	public enum MISSION_REWARD_SWIMRING
	{
		NONE = 0, // 0
		SWIMRING_01, // 1
		SWIMRING_02, // 2
		SWIMRING_03, // 3
		SWIMRING_04, // 4
		SWIMRING_05, // 5
		SWIMRING_06, // 6
		SWIMRING_07, // 7
		SWIMRING_08, // 8
	}

	public enum MISSION_REWARD_BIKINI
	{
		NONE = 0, // 0
		BIKINI_01, // 1
		BIKINI_02, // 2
		BIKINI_03, // 3
		BIKINI_04, // 4
		BIKINI_05, // 5
		BIKINI_06, // 6
		BIKINI_07, // 7
		BIKINI_08, // 8
		BIKINI_09, // 9
		BIKINI_10, // 10
		BIKINI_11, // 11
		BIKINI_12, // 12
		BIKINI_13, // 13
		BIKINI_14, // 14
		BIKINI_15, // 15
		BIKINI_16, // 16
		BIKINI_17, // 17
		BIKINI_18, // 18
		BIKINI_19, // 19
		BIKINI_20, // 20
		BIKINI_21, // 21
		BIKINI_22, // 22
		BIKINI_23, // 23
		BIKINI_24, // 24
	}

	/// <summary>
	/// Requirements for moving a mission from '0' to '1', evaluated by CheckMissionStart.
	/// </summary>
	[System.Serializable]
	public class MissionStartCondition
	{
		/// <summary>
		/// Blocks the start once this scene has been bought, even when every other requirement
		/// holds.
		/// </summary>
		public MISSION_SCENE m_lockScene;
		public MISSION_SCENE m_scene;
		public MISSION_LEVEL m_level;
		public MISSION_RANK m_rank;
		public int m_depandOnMission; // don't start this mission if the depand mission haven't been completed.
	}

	/// <summary>
	/// Serves both as a mission's finish target and as the running record a class accumulates; a
	/// zero, false or NONE field is not checked as a target.
	/// </summary>
	[System.Serializable]
	public class MissionFinishCondition
	{
		public MISSION_SCENE m_scene;
		public MISSION_LEVEL m_level;
		public MISSION_RANK m_rank;
		public int m_2StarCount;
		public int m_3StarCount;
		public float m_time;
		public int m_hitObstacleCount;
		public int m_getItemCount;
		public int m_getCoinCount;
		public int m_getComboCount;
		public int m_getGreatPhotoCount;
		public int m_getExcellentPhotoCount;
		public int m_getScore;
		public int m_spendCoins;
		public int m_spendChildhoodCoins;
		public MISSION_REWARD_ITEM m_useItemType;
		public int m_useItemCount;
		public MISSION_REWARD_SWIMRING m_useSwimringType;
		public int m_useSwimringCount;
		public MISSION_REWARD_BIKINI m_useBikiniType;
		public int m_useBikiniCount;
		public MISSION_REWARD_ITEM m_buyItemType;
		public int m_buyItemCount;
		public MISSION_REWARD_SWIMRING m_buySwimringType;
		public int m_buySwimringCount;
		public MISSION_REWARD_BIKINI m_buyBikiniType;
		public int m_buyBikiniCount;
		public bool m_cannotUseItem;
		public bool m_enterPhotoMode;
		public bool m_getGoodPhoto;
		public bool m_uploadFacebook;
		public bool m_photoAndRefereeAreAttribTheSame;

		/// <summary>
		/// Every field starts cleared, so a new instance works as an empty record.
		/// </summary>
		public MissionFinishCondition()
		{
			Reset();
		}

		public void Reset()
		{
			m_scene				= MISSION_SCENE.NONE;
			m_level				= MISSION_LEVEL.NONE;
			m_rank				= MISSION_RANK.NONE;
			m_2StarCount		= 0;
			m_3StarCount		= 0;
			m_time				= 0;
			m_hitObstacleCount	= 0;
			m_getItemCount 		= 0;
			m_getCoinCount		= 0;
			m_getComboCount		= 0;
			m_getGreatPhotoCount= 0;
			m_getExcellentPhotoCount = 0;
			m_getScore			= 0;
			m_spendCoins		= 0;
			m_spendChildhoodCoins = 0;
			m_useItemType		= MISSION_REWARD_ITEM.NONE;
			m_useItemCount		= 0;
			m_useSwimringType	= MISSION_REWARD_SWIMRING.NONE;
			m_useSwimringCount	= 0;
			m_useBikiniType		= MISSION_REWARD_BIKINI.NONE;
			m_useBikiniCount	= 0;
			m_buyItemType		= MISSION_REWARD_ITEM.NONE;
			m_buyItemCount		= 0;
			m_buySwimringType	= MISSION_REWARD_SWIMRING.NONE;
			m_buySwimringCount	= 0;
			m_buyBikiniType		= MISSION_REWARD_BIKINI.NONE;
			m_buyBikiniCount	= 0;
			m_cannotUseItem		= false;
			m_enterPhotoMode	= false;
			m_getGoodPhoto		= false;
			m_uploadFacebook	= false;
			m_photoAndRefereeAreAttribTheSame	= false;
		}
	}

	/// <summary>
	/// Several kinds can be filled in, but GetRewardData and GetReward each use only the first
	/// non-empty one in the order bikini, swimring, item, childhood coins, coins.
	/// </summary>
	[System.Serializable]
	public class MissionReward
	{
		public int	m_coins;
		public int	m_childhoodCoins;
		public MISSION_REWARD_ITEM m_itemType;
		public int	m_itemCount;
		public MISSION_REWARD_SWIMRING	m_swimringType;
		public int	m_swimringCount;
		public MISSION_REWARD_BIKINI m_bikiniType;
		public int	m_bikiniCount;
	}

	/// <summary>
	/// m_id is what m_depandOnMission refers to, m_group keeps daily slots from holding two
	/// missions of the same nonzero group, and m_descript holds a string-table key until Start
	/// replaces it with the looked-up text.
	/// </summary>
	[System.Serializable]
	public class MissionData
	{
		public string				m_descript;
		public int					m_id;
		public int					m_group;
		public MissionStartCondition	m_startCondition;
		public MissionFinishCondition	m_finishCondition;
		public MissionReward			m_reward;
	}

	/// <summary>
	/// Returns the instance registered in Awake, or null before any Awake has run.
	/// </summary>
	public static CSMissionScript Instance {
		get {
			return s_this;
		}
	}

    /// <summary>
    /// GetWeeklyMissionInfo treats any value other than -1 as the previous week's mission being
    /// completed.
    /// </summary>
    public int RwdObtain
    {
        get {
            return m_rwdObtain;
        }
        set {
            m_rwdObtain = value;
        }
    }

    public int PreWeekMissionRewardType {
        get {
            return m_preWeekMissionRewardType;
        }
        set {
            m_preWeekMissionRewardType = value;
        }
    }

    public int PreWeekMissionRewardCount {
        get {
            return m_preWeekMissionRewardCount;
        }
        set {
            m_preWeekMissionRewardCount = value;
        }
    }

    public int WeekMissionRewardType {
        get {
            return m_weekMissionRewardType;
        }
        set {
            m_weekMissionRewardType = value;
        }
    }

    public int WeekMissionRewardCount {
        get {
            return m_weekMissionRewardCount;
        }
        set {
            m_weekMissionRewardCount = value;
        }
    }

    /// <summary>
    /// Allocates the per-class arrays and the status arrays before anything else uses them;
    /// ResetMissionRecord then puts every slot at index -1, phase 0, and every status at '0'.
    /// </summary>
    void Awake()
	{
		s_this = this;
		m_missionRecord = new MissionFinishCondition[(int)MISSION_CLASS.MAX_CLASS];
		for(int i=0; i<(int)MISSION_CLASS.MAX_CLASS; ++i)
		{
			m_missionRecord[i] = new MissionFinishCondition();
		}

		m_dailyMissionStatus = new char[m_dailyMissionList.Length];
		m_tutorialMissionStatus = new char[m_tutorialMissionList.Length];
		m_challengeMissionStatus = new char[m_challengeMissionList.Length];
		m_missionIndex = new int[(int)MISSION_CLASS.MAX_CLASS];
		m_missionPhase = new int[(int)MISSION_CLASS.MAX_CLASS];
		m_missionFinish = new bool[(int)MISSION_CLASS.MAX_CLASS];
		m_missionStartDay = new int[(int)MISSION_CLASS.MAX_CLASS];
		ResetMissionRecord();
	}

	// Use this for initialization
	void Start ()
	{
		// Replaces each description key with its string-table text once; after Start, m_descript
		// holds display text rather than a key.
		foreach(MissionData mission in m_dailyMissionList)
		{
			mission.m_descript = CSStringTableManagerScript.GetString(mission.m_descript);
		}

		foreach(MissionData mission in m_tutorialMissionList)
		{
			mission.m_descript = CSStringTableManagerScript.GetString(mission.m_descript);
		}

		foreach(MissionData mission in m_challengeMissionList)
		{
			mission.m_descript = CSStringTableManagerScript.GetString(mission.m_descript);
		}

		// During the first two tutorial steps the mission state is rebuilt for the tutorial; after
		// the tutorial, saved state is loaded and any empty daily slot gets a mission. Any other
		// tutorial step keeps the reset state from Awake.
		switch(CSSaveDataScript.m_TutorialStep)
		{
			case CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST:
			case CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND:
				ResetTutorialMission();
				break;
			
			case CSSaveDataScript.TUTORIALSTEP_TYPE.END:
				LoadMissionRecord();
				// Covers DIALY, DIALY_2 and DIALY_3, the enum values 0 to 2.
				for(int i=0; i<=(int)MISSION_CLASS.DIALY_3; ++i)
				{
					if( m_missionIndex[i] == -1 )
					{
						GetRandomDailyMission((MISSION_CLASS)i);
					}
				}

				break;

		}

		// Runs with isAfterGameplay false, so only stage-only and record-based finish conditions
		// can complete here.
		UpdateMission(false);

		StartCoroutine(CheckDailyMissionDueDate());
	}

	/// <summary>
	/// Loops once a second for the component's lifetime. After the tutorial, any daily slot holding
	/// a mission whose start day differs from today's day number is rerolled; a slot at -1 is not
	/// retried here. Example: a mission given on day 739000 is replaced on the first tick after
	/// local midnight, when the day becomes 739001, and a backwards clock change also triggers a
	/// reroll.
	/// </summary>
	IEnumerator CheckDailyMissionDueDate()
	{
		while(true)
		{
			if( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END )
			{
				for(int i=0; i<=(int)MISSION_CLASS.DIALY_3; ++i)
				{
					if( m_missionIndex[i] != -1 )
					{
						int currentDay = (int)(DateTime.Now.Ticks / k_TicksPreDay);
						int startDay = m_missionStartDay[i];
						if( currentDay - startDay != 0 )
						{
							GetRandomDailyMission((MISSION_CLASS)i);
						}
					}
				}
			}

			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// Clears every record, sets every status to '0' and every slot to index -1, phase 0, day 0;
	/// called from Awake and at the start of LoadMissionRecord.
	/// </summary>
	void ResetMissionRecord()
	{
		for(int i=0; i<(int)MISSION_CLASS.MAX_CLASS; ++i)
		{
			m_missionRecord[i].Reset();
		}

		for(int i=0; i<m_dailyMissionStatus.Length; ++i)
		{
			m_dailyMissionStatus[i] = '0';
		}

		for(int i=0; i<m_tutorialMissionStatus.Length; ++i)
		{
			m_tutorialMissionStatus[i] = '0';
		}

		for(int i=0; i<m_challengeMissionStatus.Length; ++i)
		{
			m_challengeMissionStatus[i] = '0';
		}

		for(int i=0; i<(int)MISSION_CLASS.MAX_CLASS; ++i)
		{
			m_missionIndex[i] = -1;
			m_missionPhase[i] = 0;
			m_missionFinish[i] = false;
			m_missionStartDay[i] = 0;
		}
	}

	/// <summary>
	/// Zeroes the per-run values; UpdateMission calls this only after the finish checks that read
	/// them.
	/// </summary>
	public void ClearGameplayTempData()
	{
		m_rank = 0;
		m_bikini = 0;
		m_swimring = 0;
		m_wingUseCount = 0;
		m_bubbleUseCount = 0;
		m_magneticUseCount = 0;
		m_getItemCount = 0;
		m_hitObstacleCount = 0;
		m_isPhotoAndRefereeAreMatch = false;
		m_isGetGoodPhoto = false;
		m_isUploadFacebook = false;
	}

	/// <summary>
	/// Fixed at the three daily slots DIALY, DIALY_2 and DIALY_3.
	/// </summary>
	public int GetDailyMissionCount()
	{
		return 3;
	}

	/// <summary>
	/// index 0 to 2 selects a daily slot; the slot counts as valid only while its mission is in
	/// phase 1 or 2, so an obtained (phase 3) mission is not shown.
	/// </summary>
	public bool IsDailyMissionValid(int index)
	{
		int i = (int)MISSION_CLASS.DIALY + index;
		if( m_missionIndex[i] == -1 )
			return false;

		return (m_missionPhase[i] == 1) || (m_missionPhase[i] == 2);
	}
	
	/// <summary>
	/// Same index-to-slot mapping as IsDailyMissionValid.
	/// </summary>
	public CSMissionInfo GetDailyMissionInfo(int index)
	{
		return GetMissionInfo((MISSION_CLASS)((int)MISSION_CLASS.DIALY + index));
	}

	/// <summary>
	/// The tutorial slot becomes -1 after the last tutorial reward is taken, or at load when every
	/// tutorial status is '3'.
	/// </summary>
	public bool HasTutorialMission()
	{
		return m_missionIndex[(int)MISSION_CLASS.TUTORIAL] != -1;
	}

	public CSMissionInfo GetTutorialMissionInfo()
	{
		return GetMissionInfo(MISSION_CLASS.TUTORIAL);
	}

	public int GetChallengeMissionCount()
	{
		return m_challengeMissionList.Length;
	}

	/// <summary>
	/// Reads the status directly rather than a slot, since every challenge progresses on its own;
	/// started and complete ('1', '2') are valid, obtained is not.
	/// </summary>
	public bool IsChallengeMissionValid(int index)
	{
		if( index >= m_challengeMissionStatus.Length )
			return false;

		return (m_challengeMissionStatus[index] == '1') || (m_challengeMissionStatus[index] == '2');
	}

	/// <summary>
	/// An index past the list returns a CSMissionInfo with only its defaults; completed covers both
	/// '2' and '3'.
	/// </summary>
	public CSMissionInfo GetChallengeMissionInfo(int index)
	{
		CSMissionInfo missionInfo = new CSMissionInfo();
		if( index < m_challengeMissionStatus.Length )
		{
			MissionData mission = m_challengeMissionList[index];
			missionInfo.m_descript = mission.m_descript;
			missionInfo.m_completed = m_challengeMissionStatus[index] >= '2';
			missionInfo.m_obtained = m_challengeMissionStatus[index] == '3';
			GetRewardData(missionInfo, mission);
			missionInfo.m_missionClass = MISSION_CLASS.CHALLENGE;
			missionInfo.m_missionIndex = index;
		}

		return missionInfo;
	}

	/// <summary>
	/// Grants the reward and marks the mission '3' for the class carried in missionInfo, then
	/// reruns UpdateMission so newly unlocked missions start and the change is saved. A WEEKLY info
	/// matches no case and only triggers the update.
	/// </summary>
	public void ObtainMissionReward(CSMissionInfo missionInfo)
	{
		switch(missionInfo.m_missionClass)
		{
		case MISSION_CLASS.DIALY:
		case MISSION_CLASS.DIALY_2:
		case MISSION_CLASS.DIALY_3:
			{
				// A daily slot keeps its index at phase 3 until the due-date coroutine rerolls it
				// on a new day.
				GetReward(m_dailyMissionList[missionInfo.m_missionIndex].m_reward);
				m_dailyMissionStatus[missionInfo.m_missionIndex] = '3';
				m_missionPhase[(int)missionInfo.m_missionClass] = 3;
				CSFlurryEventHandler.Instance.MissionDaily_Finished(missionInfo.m_missionIndex);
			}
			break;

		case MISSION_CLASS.TUTORIAL:
			{
				GetReward(m_tutorialMissionList[missionInfo.m_missionIndex].m_reward);
				m_tutorialMissionStatus[missionInfo.m_missionIndex] = '3';
				// The tutorial advances to the next entry and starts it at once; after the last
				// entry the slot empties. Example with four tutorial missions: obtaining index 2
				// moves to 3, obtaining index 3 sets -1.
				if( m_missionIndex[(int)missionInfo.m_missionClass] < m_tutorialMissionList.Length - 1)
				{
					m_missionIndex[(int)missionInfo.m_missionClass]++;
					m_missionPhase[(int)missionInfo.m_missionClass] = 1;
					m_tutorialMissionStatus[m_missionIndex[(int)missionInfo.m_missionClass]] = '1';
				}
				else
				{
					m_missionIndex[(int)missionInfo.m_missionClass] = -1;
					m_missionPhase[(int)missionInfo.m_missionClass] = 0;
				}

				// Clearing the finish flag and the record lets the next tutorial mission count
				// from zero.
				m_missionFinish[(int)missionInfo.m_missionClass] = false;
				m_missionRecord[(int)missionInfo.m_missionClass] = new MissionFinishCondition();
				CSFlurryEventHandler.Instance.MissionDaily_Finished(missionInfo.m_missionIndex);
			}
			break;

		case MISSION_CLASS.CHALLENGE:
			{
				GetReward(m_challengeMissionList[missionInfo.m_missionIndex].m_reward);
				m_challengeMissionStatus[missionInfo.m_missionIndex] = '3';
				// The challenge record is shared, so resetting it also discards what other started
				// challenges had counted so far.
				m_missionRecord[(int)missionInfo.m_missionClass] = new MissionFinishCondition();
				CSFlurryEventHandler.Instance.MissionChallenge_Finished(missionInfo.m_missionIndex);
			}
			break;

		}

		UpdateMission(false);

	}

	/// <summary>
	/// Flags a good photo for this run and adds one to the record of every class whose slot index
	/// is not -1.
	/// </summary>
	public void CountExcellentPhoto()
	{
		m_isGetGoodPhoto = true;
		for(int i=0; i<(int)MISSION_CLASS.MAX_CLASS; ++i)
		{
			if( m_missionIndex[i] == -1 || m_missionRecord[i] == null )
				continue;

			m_missionRecord[i].m_getExcellentPhotoCount += 1;
		}
	}

	/// <summary>
	/// Finish checks count excellent photos toward great-photo targets too, so a photo reported
	/// through both this and CountExcellentPhoto would count twice toward such a target.
	/// </summary>
	public void CountGreatPhoto()
	{
		m_isGetGoodPhoto = true;
		for(int i=0; i<(int)MISSION_CLASS.MAX_CLASS; ++i)
		{
			if( m_missionIndex[i] == -1 || m_missionRecord[i] == null )
				continue;

			m_missionRecord[i].m_getGreatPhotoCount += 1;
		}
	}

	/// <summary>
	/// Like the other Count methods, adds the amount unclamped to every active class record, so a
	/// negative amount lowers the total.
	/// </summary>
	public void CountSpendCoinsRecord(int coins)
	{
		for(int i=0; i<(int)MISSION_CLASS.MAX_CLASS; ++i)
		{
			if( m_missionIndex[i] == -1 || m_missionRecord[i] == null )
				continue;

			m_missionRecord[i].m_spendCoins += coins;
		}
	}

	public void CountSpendChildhoodCoinsRecord(int childhoodCoins)
	{
		for(int i=0; i<(int)MISSION_CLASS.MAX_CLASS; ++i)
		{
			if( m_missionIndex[i] == -1 || m_missionRecord[i] == null )
				continue;
			
			m_missionRecord[i].m_spendChildhoodCoins += childhoodCoins;
		}
	}

	public void CountComboRecord(int combo)
	{
		for(int i=0; i<(int)MISSION_CLASS.MAX_CLASS; ++i)
		{
			if( m_missionIndex[i] == -1 || m_missionRecord[i] == null )
				continue;
			
			m_missionRecord[i].m_getComboCount += combo;
		}
	}

	public void CountCoinRecord(int coins)
	{
		for(int i=0; i<(int)MISSION_CLASS.MAX_CLASS; ++i)
		{
			if( m_missionIndex[i] == -1 || m_missionRecord[i] == null )
				continue;
			
			m_missionRecord[i].m_getCoinCount += coins;
		}
	}

	public void CountScoreRecord(int score)
	{
		for(int i=0; i<(int)MISSION_CLASS.MAX_CLASS; ++i)
		{
			if( m_missionIndex[i] == -1 || m_missionRecord[i] == null )
				continue;

			m_missionRecord[i].m_getScore += score;
		}
	}
			
	/// <summary>
	/// Only two- and three-star results are counted; any other rank value is ignored.
	/// </summary>
	public void CountRankRecord(CSGlobalDefineScript.STARRNAK_TYPE rank)
	{
		for(int i=0; i<(int)MISSION_CLASS.MAX_CLASS; ++i)
		{
			if( m_missionIndex[i] == -1 || m_missionRecord[i] == null )
				continue;

			switch(rank)
			{
				case CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR:
					m_missionRecord[i].m_2StarCount++;
					break;
				
				case CSGlobalDefineScript.STARRNAK_TYPE.RANK_3STAR:
					m_missionRecord[i].m_3StarCount++;
					break;
			}
		}
	}

	/// <summary>
	/// Only sets the per-run flag; the finish check reads it on the next after-gameplay
	/// UpdateMission.
	/// </summary>
	public void SetUploadFacebook()
	{
		m_isUploadFacebook = true;
	}

	/// <summary>
	/// Order matters: unlock first so a newly started mission exists, then run finish checks while
	/// the per-run values are still set, then save, and clear per-run data only when this follows
	/// gameplay.
	/// </summary>
	public void UpdateMission(bool isAfterGameplay)
	{
		UpdateMissionStartUp();
		UpdateMissionFinished(isAfterGameplay);
		SaveMissionRecord();
		if( isAfterGameplay )
		{
			ClearGameplayTempData();
		}

		CSAccessoryButtonPanelControlScript.RefreshMissionNotification();
	}

	/// <summary>
	/// Moves every '0' mission in the list to '1' once its start condition holds; this never moves
	/// a mission back to '0'.
	/// </summary>
	void UpdateMissionStartUp(MISSION_CLASS mc, MissionData[] missionList, char[] missionStatus)
	{
		int idx = 0;
		foreach( MissionData data in missionList )
		{
			if( (missionStatus[idx] == '0') && CheckMissionStart(data.m_startCondition) )
			{
				missionStatus[idx] = '1';
			}

			idx++;
		}
	}

	/// <summary>
	/// The daily list is passed once per daily slot; after the first pass, the later passes find
	/// nothing new to start because the start checks read the same state.
	/// </summary>
	void UpdateMissionStartUp()
	{
		UpdateMissionStartUp(MISSION_CLASS.DIALY, m_dailyMissionList, m_dailyMissionStatus);
		UpdateMissionStartUp(MISSION_CLASS.DIALY_2, m_dailyMissionList, m_dailyMissionStatus);
		UpdateMissionStartUp(MISSION_CLASS.DIALY_3, m_dailyMissionList, m_dailyMissionStatus);
		UpdateMissionStartUp(MISSION_CLASS.TUTORIAL, m_tutorialMissionList, m_tutorialMissionStatus);
		UpdateMissionStartUp(MISSION_CLASS.CHALLENGE, m_challengeMissionList, m_challengeMissionStatus);
	}

	/// <summary>
	/// Non-challenge classes track one mission per slot: phase 0 moves to 1 when the start
	/// condition holds, phase 1 moves to 2 and sets the finish flag when the finish condition
	/// holds, and phases 2 and 3 are left alone. A mission that starts in this call is first
	/// checked for finishing on the next call.
	/// </summary>
	void UpdateMissionFinished(bool isAfterGameplay, MISSION_CLASS mc, MissionData[] missionList, char[] missionStatus)
	{
		int cls = (int)mc;
		if( cls != (int)MISSION_CLASS.CHALLENGE )
		{
			if( (m_missionIndex[cls] != -1) && !m_missionFinish[cls] )
			{
				// An index past the list end is skipped rather than read.
				if( (missionList != null) && (m_missionIndex[cls] < missionList.Length) )
				{
					switch(m_missionPhase[cls])
					{
						case 0:
							if( CheckMissionStart(missionList[m_missionIndex[cls]].m_startCondition) )
							{
								m_missionPhase[cls] = 1;
								missionStatus[m_missionIndex[cls]] = '1';
							}
							break;

						case 1:
							if( CheckMissionFinish(isAfterGameplay, mc, missionList[m_missionIndex[cls]].m_finishCondition, m_missionRecord[cls]) )
							{
								m_missionFinish[cls] = true;
								m_missionPhase[cls] = 2;
								missionStatus[m_missionIndex[cls]] = '2';
							}
							break;
					}
				}
			}
		}
		else
		{
			// Challenges are checked all at once, each '1' entry against the one shared challenge
			// record, so several can complete in the same call.
			int idx = 0;
			foreach( MissionData data in missionList )
			{
				if( (missionStatus[idx] == '1') && CheckMissionFinish(isAfterGameplay, mc, data.m_finishCondition, m_missionRecord[cls]) )
				{
					missionStatus[idx] = '2';
				}
				
				idx++;
			}
		}
	}
	
	void UpdateMissionFinished(bool isAfterGameplay)
	{
		UpdateMissionFinished(isAfterGameplay, MISSION_CLASS.DIALY, m_dailyMissionList, m_dailyMissionStatus);
		UpdateMissionFinished(isAfterGameplay, MISSION_CLASS.DIALY_2, m_dailyMissionList, m_dailyMissionStatus);
		UpdateMissionFinished(isAfterGameplay, MISSION_CLASS.DIALY_3, m_dailyMissionList, m_dailyMissionStatus);
		UpdateMissionFinished(isAfterGameplay, MISSION_CLASS.TUTORIAL, m_tutorialMissionList, m_tutorialMissionStatus);
		UpdateMissionFinished(isAfterGameplay, MISSION_CLASS.CHALLENGE, m_challengeMissionList, m_challengeMissionStatus);
	}

	/// <summary>
	/// Returns false at the first failed requirement: the dependency must be complete or obtained,
	/// the scene bought, the level unlocked, the best rank good enough, and the lock scene not yet
	/// bought.
	/// </summary>
	bool CheckMissionStart(MissionStartCondition cond)
	{
		if( cond.m_depandOnMission != 0 && !CheckDepandMissionValid(cond.m_depandOnMission) )
		{
			return false;
		}

		CSSaveDataScript.CSThemeSceneSaveData[] themeSceneSaveData = CSSaveDataScript.m_ThemeSceneSaveData;
		if( cond.m_scene != MISSION_SCENE.NONE )
		{
			if( !themeSceneSaveData[(int)cond.m_scene].m_IsBuy )
			{
				return false;
			}
			
			if( cond.m_level != MISSION_LEVEL.NONE )
			{
				// Example: LV_3 reads element 2 of m_LevelUnLock.
				if (!themeSceneSaveData[(int)cond.m_scene].m_LevelUnLock[(int)cond.m_level - 1])
				{
					return false;
				}
				
				// Saved best ranks use smaller values for better results; with STAR_3 (1) the
				// threshold is 0, so only a best rank of 0 passes.
				if( cond.m_rank != MISSION_RANK.NONE && (int)themeSceneSaveData[(int)cond.m_scene].m_BestRank[(int)cond.m_level - 1] > ((int)cond.m_rank - 1) )
				{
					return false;
				}
			}
		}
		else if( cond.m_rank != MISSION_RANK.NONE )
		{
			// Without a scene, a rank requirement passes if any level of any scene has a best rank
			// within the threshold.
			bool valid = false;
			for(int i=0; i<themeSceneSaveData.Length; ++i)
			{
				for(int j=0; j<themeSceneSaveData[i].m_BestRank.Length; ++j)
				{
					if( (int)themeSceneSaveData[i].m_BestRank[j] <= ((int)cond.m_rank - 1) )
					{
						valid = true;
					}
				}
			}

			if( !valid )
			{
				return false;
			}
		}

		// Checked only after every other requirement has passed.
		if( cond.m_lockScene != MISSION_SCENE.NONE && themeSceneSaveData[(int)cond.m_lockScene].m_IsBuy )
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Two paths. A condition naming only a scene and/or level completes as soon as that stage is
	/// bought and unlocked, with no run needed. Otherwise every per-run requirement needs
	/// isAfterGameplay and reads the last run's values, while the record totals at the end can
	/// complete on any update.
	/// </summary>
	bool CheckMissionFinish(bool isAfterGameplay, MISSION_CLASS mc, MissionFinishCondition cond, MissionFinishCondition record = null)
	{
		if( IsOnlyCheckStage(cond) )
		{
			CSSaveDataScript.CSThemeSceneSaveData[] themeSceneSaveData = CSSaveDataScript.m_ThemeSceneSaveData;
			if( cond.m_scene != MISSION_SCENE.NONE )
			{
				if( !themeSceneSaveData[(int)cond.m_scene].m_IsBuy )
				{
					return false;
				}

				if( cond.m_level != MISSION_LEVEL.NONE && themeSceneSaveData[(int)cond.m_scene].m_LevelUnLock[(int)cond.m_level - 1] != true )
				{
					return false;
				}
			}

			return true;
		}

		// Scene and level must match the stage just played, compared through the selected scene's
		// type and level.
		if( cond.m_scene != MISSION_SCENE.NONE  )
		{
			if( (int)cond.m_scene != (int)CSSelectScript.m_SelectScene.m_SceneType
			|| !isAfterGameplay )
			{
				return false;
			}
		}
		if( cond.m_level != MISSION_LEVEL.NONE )
		{
			if( (int)cond.m_level != CSSelectScript.m_SelectScene.m_SceneLevel
			|| !isAfterGameplay )
			{
				return false;
			}
		}
		if( cond.m_rank != MISSION_RANK.NONE )
		{
			// The run's rank must be at or below the threshold; with STAR_2 (2) the threshold is
			// 1, so ranks 0 and 1 pass.
			if( (int)cond.m_rank - 1 < (int)CSSaveDataScript.m_GameplayRank
			|| !isAfterGameplay )
			{
				return false;
			}
		}
		if( cond.m_time != 0 )
		{
			// The configured time is scaled by 1000 before the comparison, so a value of 45
			// accepts run times up to 45000.
			if( cond.m_time*1000 < CSSaveDataScript.m_GameplayTime
			|| !isAfterGameplay )
			{
				return false;
			}
		}
		if( cond.m_getGoodPhoto )
		{
			if( !m_isGetGoodPhoto
				|| !isAfterGameplay)
			{
				return false;
			}
		}
		if( cond.m_photoAndRefereeAreAttribTheSame )
		{
			if( !m_isPhotoAndRefereeAreMatch
				|| !isAfterGameplay)
			{
				return false;
			}
		}
		if( cond.m_getComboCount > 0 )
		{
			if( cond.m_getComboCount > CSSaveDataScript.m_GameplayCombo
			|| !isAfterGameplay )
			{
				return false;
			}
		}
		if( cond.m_getItemCount > 0 )
		{
			if( cond.m_getItemCount > m_getItemCount
			|| !isAfterGameplay )
			{
				return false;
			}
		}
		if( cond.m_hitObstacleCount > 0 )
		{
			// The obstacle limit is exclusive: with 3, hitting 0 to 2 obstacles passes and hitting
			// 3 fails.
			if( cond.m_hitObstacleCount <= m_hitObstacleCount
			|| !isAfterGameplay )
			{
				return false;
			}
		}
		if( cond.m_enterPhotoMode )
		{
			// The enter-photo-mode requirement is met by the HUD's fever flag for the run.
			if( !CSHUDScript.m_GameplayFever
			|| !isAfterGameplay )
			{
				return false;
			}
		}
		if( cond.m_cannotUseItem )
		{
			if( CSSaveDataScript.m_GameplayUseItem
			|| !isAfterGameplay )
			{
				return false;
			}
		}
		if( cond.m_uploadFacebook )
		{
			if( !m_isUploadFacebook
				|| !isAfterGameplay)
			{
				return false;
			}
		}
		if( cond.m_useBikiniType != MISSION_REWARD_BIKINI.NONE )
		{
			// The selected bikini type is zero-based, hence the minus 1; BIKINI_01 matches type 0.
			// Swimrings below follow the same rule.
			if( (int)cond.m_useBikiniType - 1 != (int)CSSelectScript.m_SelectBikini.m_BikiniType		
				|| !isAfterGameplay)
			{
				return false;
			}
		}
		if( cond.m_useSwimringType != MISSION_REWARD_SWIMRING.NONE )
		{
			if( (int)cond.m_useSwimringType - 1 != (int)CSSelectScript.m_SelectSwimring.m_SwimringType		
			   || !isAfterGameplay)
			{
				return false;
			}
		}
		// Only the per-run counter of the named item is compared, and the configured count is a
		// minimum.
		if( cond.m_useItemType != MISSION_REWARD_ITEM.NONE )
		{
			if(  cond.m_useItemType == MISSION_REWARD_ITEM.MAGNETE )
			{
				if( cond.m_useItemCount > m_magneticUseCount			
				   || !isAfterGameplay)
				{
					return false;
				}
			}
			if(  cond.m_useItemType == MISSION_REWARD_ITEM.BUBBLE )
			{
				if( cond.m_useItemCount > m_bubbleUseCount		
				   || !isAfterGameplay)
				{
					return false;
				}
			}
			if(  cond.m_useItemType == MISSION_REWARD_ITEM.WING )
			{
				if( cond.m_useItemCount > m_wingUseCount			
				   || !isAfterGameplay)
				{
					return false;
				}
			}

		}
		// Record totals span runs and do not need isAfterGameplay.
		if( record != null )
		{
			if( cond.m_getCoinCount > 0 )
			{
				if( cond.m_getCoinCount > record.m_getCoinCount )
				{
					return false;
				}
			}
			if( cond.m_spendCoins > 0 )
			{
				if( cond.m_spendCoins > record.m_spendCoins )
				{
					return false;
				}
			}
			if( cond.m_spendChildhoodCoins > 0 )
			{
				if( cond.m_spendChildhoodCoins > record.m_spendChildhoodCoins )
				{
					return false;
				}
			}
			if( cond.m_getGreatPhotoCount > 0 )
			{
				// Excellent photos count toward a great-photo target: a target of 3 passes with 1
				// great and 2 excellent.
				if( cond.m_getGreatPhotoCount > (record.m_getGreatPhotoCount + record.m_getExcellentPhotoCount) )
				{
					return false;
				}
			}
			if( cond.m_getExcellentPhotoCount > 0 )
			{
				if( cond.m_getExcellentPhotoCount > record.m_getExcellentPhotoCount )
				{
					return false;
				}
			}
			if( cond.m_2StarCount > 0 )
			{
				// Three-star results count toward a two-star target in the same way; a target of 4
				// passes with 1 two-star and 3 three-star results.
				if( cond.m_2StarCount > (record.m_2StarCount + record.m_3StarCount) )
				{
					return false;
				}
			}
			if( cond.m_3StarCount > 0 )
			{
				if( cond.m_3StarCount > record.m_3StarCount )
				{
					return false;
				}
			}
			if( cond.m_getScore > 0 )
			{
				if( cond.m_getScore > record.m_getScore )
				{
					return false;
				}
			}
			// A buy target needs the record to hold the same type and at least the target count.
			if( cond.m_buyItemType != MISSION_REWARD_ITEM.NONE )
			{
				if( cond.m_buyItemType != record.m_buyItemType
				 || cond.m_buyItemCount > record.m_buyItemCount )
				{
					return false;
				}
			}
			if( cond.m_buySwimringType != MISSION_REWARD_SWIMRING.NONE )
			{
				if( cond.m_buySwimringType != record.m_buySwimringType
				 || cond.m_buySwimringCount > record.m_buySwimringCount )
				{
					return false;
				}
			}
			if( cond.m_buyBikiniType != MISSION_REWARD_BIKINI.NONE )
			{
				if( cond.m_buyBikiniType != record.m_buyBikiniType
				 || cond.m_buyBikiniCount > record.m_buyBikiniCount )
				{
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// True only when the condition sets a scene or level and nothing else; any other field,
	/// including a rank, sends the check down the per-run path.
	/// </summary>
	bool IsOnlyCheckStage(MissionFinishCondition cond)
	{
		if( (cond.m_scene == MISSION_SCENE.NONE && cond.m_level == MISSION_LEVEL.NONE)
		 || cond.m_rank != MISSION_RANK.NONE
		 || cond.m_time != 0
		 || cond.m_2StarCount != 0
		 || cond.m_3StarCount != 0
		 || cond.m_hitObstacleCount != 0
		 || cond.m_getItemCount != 0
		 || cond.m_getCoinCount != 0
		 || cond.m_getComboCount != 0
		 || cond.m_getGreatPhotoCount != 0
		 || cond.m_getExcellentPhotoCount != 0
		 || cond.m_getScore != 0
		 || cond.m_spendCoins != 0
		 || cond.m_spendChildhoodCoins != 0
		 || cond.m_useItemType != MISSION_REWARD_ITEM.NONE
		 || cond.m_useSwimringType != MISSION_REWARD_SWIMRING.NONE
		 || cond.m_useBikiniType != MISSION_REWARD_BIKINI.NONE
		 || cond.m_buyItemType != MISSION_REWARD_ITEM.NONE
		 || cond.m_buySwimringType != MISSION_REWARD_SWIMRING.NONE
		 || cond.m_buyBikiniType != MISSION_REWARD_BIKINI.NONE
		 || cond.m_cannotUseItem
		 || cond.m_enterPhotoMode
		 || cond.m_getGoodPhoto
		 || cond.m_uploadFacebook
		 || cond.m_photoAndRefereeAreAttribTheSame )
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Returns 1 if the mission with that id is complete or obtained, 0 if it is found in any other
	/// state, and -1 if no mission in this list has the id; the first match decides.
	/// </summary>
	int CheckDepandMissionValid(int depandId, MissionData[] missionList, char[] missionStatus)
	{
		for(int i=0; i<missionList.Length; ++i)
		{
			if( missionList[i].m_id == depandId )
			{
				if( missionStatus[i] == '2' || missionStatus[i] == '3' )
				{
					return 1;
				}
				return 0;
			}
		}
		return -1;
	}

	/// <summary>
	/// Searches the daily, then tutorial, then challenge lists; an id found in none of them counts
	/// as satisfied.
	/// </summary>
	bool CheckDepandMissionValid(int depandId)
	{
		int ret = CheckDepandMissionValid(depandId, m_dailyMissionList, m_dailyMissionStatus);
		if( ret != -1 )
			return (ret == 1);

		ret = CheckDepandMissionValid(depandId, m_tutorialMissionList, m_tutorialMissionStatus);
		if( ret != -1 )
			return (ret == 1);

		ret = CheckDepandMissionValid(depandId, m_challengeMissionList, m_challengeMissionStatus);
		if( ret != -1 )
			return (ret == 1);

		return true;
	}

    /// <summary>
    /// Builds display info for the current (false) or previous (true) weekly mission, or returns
    /// null when its reward type is -1. Codes: 0 wing, 1 coins, 2 bubble, 3 magnet, 4 childhood
    /// coins; any other code leaves the reward class at its default. Only the previous week can
    /// show as completed, and only while RwdObtain is not -1.
    /// </summary>
    public CSMissionInfo GetWeeklyMissionInfo(bool preMission)
    {
        if (preMission) {
            if (m_preWeekMissionRewardType == -1) {
                return null;
            }
        } else {
            if (m_weekMissionRewardType == -1) {
                return null;
            }
        }

        CSMissionInfo missionInfo = new CSMissionInfo();
        missionInfo.m_descript = CSStringTableManagerScript.GetString(501 + 10);
        missionInfo.m_obtained = false;

        int reward = preMission ? m_preWeekMissionRewardType : m_weekMissionRewardType;

        switch (reward) {
        case 0:
            missionInfo.m_rewardClass = MISSION_REWARD.ITEM;
            // Item rewards use the zero-based item index, so WING becomes 0.
            missionInfo.m_rewardEnum = (int)MISSION_REWARD_ITEM.WING - 1;
            break;
        case 1:
            missionInfo.m_rewardClass = MISSION_REWARD.COIN;
            break;
        case 2:
            missionInfo.m_rewardClass = MISSION_REWARD.ITEM;
            missionInfo.m_rewardEnum = (int)MISSION_REWARD_ITEM.BUBBLE - 1;
            break;
        case 3:
            missionInfo.m_rewardClass = MISSION_REWARD.ITEM;
            missionInfo.m_rewardEnum = (int)MISSION_REWARD_ITEM.MAGNETE - 1;
            break;
        case 4:
            missionInfo.m_rewardClass = MISSION_REWARD.CHILDHOODCOIN;
            break;
        }


        if (preMission) {
            missionInfo.m_completed = m_rwdObtain != -1;
            missionInfo.m_rewardCount = m_preWeekMissionRewardCount;
            missionInfo.m_missionIndex = 0;
        } else {
            missionInfo.m_completed = false;
            missionInfo.m_rewardCount = m_weekMissionRewardCount;
            missionInfo.m_missionIndex = 1;
        }
        missionInfo.m_missionClass = MISSION_CLASS.WEEKLY;

        return missionInfo;
    }

    /// <summary>
    /// Resolves the class's slot to its list, with all daily slots sharing the daily list; at index
    /// -1 or past the list, the returned info keeps its defaults.
    /// </summary>
    CSMissionInfo GetMissionInfo(MISSION_CLASS missionClass)
	{
		CSMissionInfo missionInfo = new CSMissionInfo();
		int index = m_missionIndex[(int)missionClass];
		
		MissionData[] missionList = null;
		switch(missionClass)
		{
			case MISSION_CLASS.TUTORIAL:
				missionList = m_tutorialMissionList;
				break;
			
			case MISSION_CLASS.CHALLENGE:
				missionList = m_challengeMissionList;
				break;
			
			default:
				missionList = m_dailyMissionList;
				break;
		}

		if( index != -1 && index < missionList.Length )
		{
			MissionData mission = missionList[index];
			missionInfo.m_descript = mission.m_descript;
			// Completed comes from the slot's finish flag and obtained from phase 3, not from the
			// status characters.
			missionInfo.m_completed = m_missionFinish[(int)missionClass];
			missionInfo.m_obtained = (m_missionPhase[(int)missionClass] == 3);
			GetRewardData(missionInfo, mission);
			missionInfo.m_missionClass = missionClass;
			missionInfo.m_missionIndex = index;
		}

		return missionInfo;
	}			

	/// <summary>
	/// Fills in only the first reward kind set, in bikini, swimring, item, childhood coin, coin
	/// order; a reward with none leaves the fields at their defaults.
	/// </summary>
	void GetRewardData(CSMissionInfo missionInfo, MissionData mission)
	{
		if( mission.m_reward.m_bikiniType != MISSION_REWARD_BIKINI.NONE )
		{
			missionInfo.m_rewardClass = MISSION_REWARD.BIKINI;
			missionInfo.m_rewardEnum = (int)mission.m_reward.m_bikiniType - 1;
			missionInfo.m_rewardCount = mission.m_reward.m_bikiniCount;
		}
		else if( mission.m_reward.m_swimringType != MISSION_REWARD_SWIMRING.NONE )
		{
			missionInfo.m_rewardClass = MISSION_REWARD.SWIMRING;
			missionInfo.m_rewardEnum = (int)mission.m_reward.m_swimringType - 1;
			missionInfo.m_rewardCount = mission.m_reward.m_swimringCount;
		}
		else if( mission.m_reward.m_itemType != MISSION_REWARD_ITEM.NONE )
		{
			missionInfo.m_rewardClass = MISSION_REWARD.ITEM;
			missionInfo.m_rewardEnum = (int)mission.m_reward.m_itemType - 1;
			missionInfo.m_rewardCount = mission.m_reward.m_itemCount;
		}
		else if( mission.m_reward.m_childhoodCoins != 0 )
		{
			missionInfo.m_rewardClass = MISSION_REWARD.CHILDHOODCOIN;
			missionInfo.m_rewardCount = mission.m_reward.m_childhoodCoins;
		}
		else if( mission.m_reward.m_coins != 0 )
		{
			missionInfo.m_rewardClass = MISSION_REWARD.COIN;
			missionInfo.m_rewardCount = mission.m_reward.m_coins;
		}
	}
		
	/// <summary>
	/// Grants one reward kind with the same priority as GetRewardData and saves that category. A
	/// bikini or swimring whose saved count is already -1 is skipped, and the next kind set in the
	/// reward is granted instead.
	/// </summary>
	void GetReward(MissionReward reward)
	{
		if( reward != null )
		{
			if( (reward.m_bikiniType != MISSION_REWARD_BIKINI.NONE) && (CSSaveDataScript.m_BikiniSaveArray[(int)reward.m_bikiniType - 1].m_Count != -1) ) 
			{
				// A positive count is added; zero or less sets the saved count to -1, after which
				// this branch is skipped for that bikini. Swimrings below follow the same rule.
				if( reward.m_bikiniCount > 0 )
				{
					CSSaveDataScript.m_BikiniSaveArray[(int)reward.m_bikiniType - 1].m_Count += reward.m_bikiniCount;
				}
				else
				{
					CSSaveDataScript.m_BikiniSaveArray[(int)reward.m_bikiniType - 1].m_Count = -1;
				}
				CSSaveDataScript.SaveBikini();
			}
			else if( (reward.m_swimringType != MISSION_REWARD_SWIMRING.NONE) && (CSSaveDataScript.m_SwimringSaveArray[(int)reward.m_swimringType - 1].m_Count != -1) )
			{
				if( reward.m_swimringCount > 0 )
				{
					CSSaveDataScript.m_SwimringSaveArray[(int)reward.m_swimringType - 1].m_Count += reward.m_swimringCount;
				}
				else
				{
					CSSaveDataScript.m_SwimringSaveArray[(int)reward.m_swimringType - 1].m_Count = -1;
				}
				CSSaveDataScript.SaveSwimring();
			}
			else if( reward.m_itemType != MISSION_REWARD_ITEM.NONE )
			{
				// Items have no -1 check and always add the configured count.
				CSSaveDataScript.m_ItemSaveArray[(int)reward.m_itemType - 1].m_Count += reward.m_itemCount;
				CSSaveDataScript.SaveItem();
			}
			else if( (reward.m_childhoodCoins != 0) )
			{
				CSSaveDataScript.m_TotalChildhoodCoins += reward.m_childhoodCoins;
				CSSaveDataScript.SaveCoins();
			}
			else if( (reward.m_coins != 0) )
			{
				CSSaveDataScript.m_TotalCoins += reward.m_coins;
				CSSaveDataScript.SaveCoins();
			}
		}
	}

	/// <summary>
	/// Deletes the per-class keys and the three status strings, then force-loads so defaults are
	/// rebuilt even before the tutorial ends: tutorial and challenge slots start from
	/// LoadMissionRecord's defaults and daily slots stay empty unless the tutorial is finished. The
	/// update then saves this cleared state.
	/// </summary>
	public void ClearMissionRecord()
	{
		for(int i=0; i<(int)MISSION_CLASS.MAX_CLASS; ++i)
		{
			string cls = ((MISSION_CLASS)i).ToString();
			PlayerPrefs.DeleteKey(cls+"MissionIndex");
			PlayerPrefs.DeleteKey(cls+"MissionPhase");
			PlayerPrefs.DeleteKey(cls+"MissionFinish");
			PlayerPrefs.DeleteKey(cls+"MissionStartDay");
			PlayerPrefs.DeleteKey(cls+"MissionGetCoinCount");
			PlayerPrefs.DeleteKey(cls+"MissionGetGreatPhotoCount");
			PlayerPrefs.DeleteKey(cls+"MissionGetExcellentPhotoCount");
			PlayerPrefs.DeleteKey(cls+"MissionSpendCoins");
			PlayerPrefs.DeleteKey(cls+"MissionSpendChildhoodCoins");
		}

		PlayerPrefs.DeleteKey("CompletedDailyMission");
		PlayerPrefs.DeleteKey("CompletedTutorialMission");
		PlayerPrefs.DeleteKey("CompletedChallengeMission");

		LoadMissionRecord(true);
		UpdateMission(false);

		// Fills empty daily slots only after the tutorial; before that they stay at -1.
		if( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END )
		{
			for(int i=0; i<=(int)MISSION_CLASS.DIALY_3; ++i)
			{
				if( m_missionIndex[i] == -1 )
				{
					GetRandomDailyMission((MISSION_CLASS)i);
				}
			}
		}
	}

	/// <summary>
	/// Status arrays go to CSSaveDataScript as strings; each slot's values go to PlayerPrefs under
	/// the class name plus a suffix, e.g. DIALY_2MissionIndex. Only the coin, photo, spend and star
	/// counters of a record are stored, so the other record fields start at zero after a load.
	/// </summary>
	public void SaveMissionRecord()
	{
		CSSaveDataScript.m_dailyMissionStatus = new string(m_dailyMissionStatus);
		CSSaveDataScript.m_tutorialMissionStatus = new string(m_tutorialMissionStatus);
		CSSaveDataScript.m_challengeMissionStatus = new string(m_challengeMissionStatus);
		CSSaveDataScript.SaveMissionRecord();

		for(int i=0; i<(int)MISSION_CLASS.MAX_CLASS; ++i)
		{
			string cls = ((MISSION_CLASS)i).ToString();
			PlayerPrefs.SetInt(cls+"MissionIndex", m_missionIndex[i]);
			PlayerPrefs.SetInt(cls+"MissionPhase", m_missionPhase[i]);
			PlayerPrefs.SetInt(cls+"MissionFinish", m_missionFinish[i] ? 1 : 0);
			PlayerPrefs.SetInt(cls+"MissionStartDay", m_missionStartDay[i]);
			PlayerPrefs.SetInt(cls+"MissionGetCoinCount", m_missionRecord[i].m_getCoinCount);
			PlayerPrefs.SetInt(cls+"MissionGetGreatPhotoCount", m_missionRecord[i].m_getGreatPhotoCount);
			PlayerPrefs.SetInt(cls+"MissionGetExcellentPhotoCount", m_missionRecord[i].m_getExcellentPhotoCount);
			PlayerPrefs.SetInt(cls+"MissionSpendCoins", m_missionRecord[i].m_spendCoins);
			PlayerPrefs.SetInt(cls+"MissionSpendChildhoodCoins", m_missionRecord[i].m_spendChildhoodCoins);
			PlayerPrefs.SetInt(cls+"Mission2StarCount", m_missionRecord[i].m_2StarCount);
			PlayerPrefs.SetInt(cls+"Mission3StarCount", m_missionRecord[i].m_3StarCount);
		}
	}

	/// <summary>
	/// Before the tutorial ends nothing is loaded unless forceLoad is set; otherwise the state is
	/// reset and then rebuilt from PlayerPrefs.
	/// </summary>
	public void LoadMissionRecord(bool forceLoad = false)
	{
		if( !forceLoad && CSSaveDataScript.m_TutorialStep != CSSaveDataScript.TUTORIALSTEP_TYPE.END ) // if not in a valid save file, don't load.
			return;

		ResetMissionRecord();
		
		string missionStatusStr = PlayerPrefs.GetString("CompletedDailyMission");
		int i = 0;
		if( !string.IsNullOrEmpty(missionStatusStr) )
		{
			// Copies saved characters up to the shorter length and pads the rest with '0': a saved
			// "12" for four missions gives "1200", and extra saved characters are dropped.
			for(; i<missionStatusStr.Length && i<m_dailyMissionStatus.Length; ++i)
			{
				m_dailyMissionStatus[i] = missionStatusStr[i];
			}
		}
		for(; i<m_dailyMissionStatus.Length; ++i)
		{
			m_dailyMissionStatus[i] = '0';
		}

		missionStatusStr = PlayerPrefs.GetString("CompletedTutorialMission");
		i = 0;
		if( !string.IsNullOrEmpty(missionStatusStr) )
		{
			for(; i<missionStatusStr.Length && i<m_tutorialMissionStatus.Length; ++i)
			{
				m_tutorialMissionStatus[i] = missionStatusStr[i];
			}
		}
		for(; i<m_tutorialMissionStatus.Length; ++i)
		{
			m_tutorialMissionStatus[i] = '0';
		}

		missionStatusStr = PlayerPrefs.GetString("CompletedChallengeMission");
		i = 0;
		if( !string.IsNullOrEmpty(missionStatusStr) )
		{
			for(; i<missionStatusStr.Length && i<m_challengeMissionStatus.Length; ++i)
			{
				m_challengeMissionStatus[i] = missionStatusStr[i];
			}
		}
		for(; i<m_challengeMissionStatus.Length; ++i)
		{
			m_challengeMissionStatus[i] = '0';
		}

		for(int j=0; j<(int)MISSION_CLASS.MAX_CLASS; ++j)
		{
			string cls = ((MISSION_CLASS)j).ToString();
			// The -1 default marks a class with no saved slot: daily slots then get a fresh
			// mission (only after the tutorial), and tutorial and challenge slots start at index
			// 0.
			m_missionIndex[j] = PlayerPrefs.GetInt(cls+"MissionIndex", -1);

			if( m_missionIndex[j] != -1 )
			{
				m_missionPhase[j] = PlayerPrefs.GetInt(cls+"MissionPhase");
				m_missionFinish[j] = PlayerPrefs.GetInt(cls+"MissionFinish") == 1;
				m_missionStartDay[j] = PlayerPrefs.GetInt(cls+"MissionStartDay");
				m_missionRecord[j].m_getCoinCount = PlayerPrefs.GetInt(cls+"MissionGetCoinCount");
				m_missionRecord[j].m_getGreatPhotoCount = PlayerPrefs.GetInt(cls+"MissionGetGreatPhotoCount");
				m_missionRecord[j].m_getExcellentPhotoCount = PlayerPrefs.GetInt(cls+"MissionGetExcellentPhotoCount");
				m_missionRecord[j].m_spendCoins = PlayerPrefs.GetInt(cls+"MissionSpendCoins");
				m_missionRecord[j].m_spendChildhoodCoins = PlayerPrefs.GetInt(cls+"MissionSpendChildhoodCoins");
				m_missionRecord[j].m_2StarCount = PlayerPrefs.GetInt(cls + "Mission2StarCount");
				m_missionRecord[j].m_3StarCount = PlayerPrefs.GetInt (cls + "Mission3StarCount");
			}
			else
			{
				switch( (MISSION_CLASS)j )
				{
					case MISSION_CLASS.DIALY:
					case MISSION_CLASS.DIALY_2:
					case MISSION_CLASS.DIALY_3:
						if( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END )
						{
							GetRandomDailyMission((MISSION_CLASS)j);
						}
						break;

					case MISSION_CLASS.TUTORIAL:
						m_missionIndex[j] = 0;
						break;

					case MISSION_CLASS.CHALLENGE:
						m_missionIndex[j] = 0;
						break;
				}
			}

		}

		// After loading, the tutorial slot is adjusted. If every entry is obtained, the slot
		// empties. If the index is 0, the first step counts as done and the slot jumps to the
		// second mission, started. If the index is past the list, the slot empties. The index-0
		// branch writes status entries 0 and 1, so it needs at least two tutorial missions.
		bool finished = true;
		for(i=0; i<m_tutorialMissionStatus.Length; ++i)
		{
			if( m_tutorialMissionStatus[i] != '3' )
			{
				finished = false;
				break;
			}
		}

		if( finished )
		{
			m_missionIndex[(int)MISSION_CLASS.TUTORIAL] = -1;
		}
		else if( m_missionIndex[(int)MISSION_CLASS.TUTORIAL] == 0 )
		{
			m_tutorialMissionStatus[0] = '3';
			m_tutorialMissionStatus[1] = '1';
			m_missionIndex[(int)MISSION_CLASS.TUTORIAL] = 1;
			m_missionPhase[(int)MISSION_CLASS.TUTORIAL] = 1;
			m_missionFinish[(int)MISSION_CLASS.TUTORIAL] = false;
			m_missionRecord[(int)MISSION_CLASS.TUTORIAL] = new MissionFinishCondition();
		}
		else if( m_missionIndex[(int)MISSION_CLASS.TUTORIAL] >= m_tutorialMissionList.Length )
		{
			m_missionIndex[(int)MISSION_CLASS.TUTORIAL] = -1;
		}
	}

	/// <summary>
	/// Merges the server's status strings into PlayerPrefs and then reloads; a server string longer
	/// than the local list is not written, leaving the local string as it was.
	/// </summary>
	public void LoadMissionRecordFromServer()
	{
		if( CSSaveDataScript.m_TutorialStep != CSSaveDataScript.TUTORIALSTEP_TYPE.END ) // if not in a valid save file, don't load.
			return;

		if( CSSaveDataScript.m_dailyMissionStatus.Length <= m_dailyMissionStatus.Length )
		{
			PlayerPrefs.SetString("CompletedDailyMission", CSSaveDataScript.m_dailyMissionStatus);
		}

		if( CSSaveDataScript.m_tutorialMissionStatus.Length <= m_tutorialMissionStatus.Length )
		{
			PlayerPrefs.SetString("CompletedTutorialMission", CSSaveDataScript.m_tutorialMissionStatus);
		}

		if( CSSaveDataScript.m_challengeMissionStatus.Length <= m_challengeMissionStatus.Length )
		{
			PlayerPrefs.SetString("CompletedChallengeMission", CSSaveDataScript.m_challengeMissionStatus);
		}

		// The first tutorial entry below '3' becomes the saved tutorial slot: its character gives
		// the phase ('1' gives 1), and '2' also sets the finish flag.
		for(int i=0; i<CSSaveDataScript.m_tutorialMissionStatus.Length; ++i)
		{
			if( CSSaveDataScript.m_tutorialMissionStatus[i] < '3' )
			{
				string cls = MISSION_CLASS.TUTORIAL.ToString();
				PlayerPrefs.SetInt(cls+"MissionIndex", i);
				PlayerPrefs.SetInt(cls+"MissionPhase", CSSaveDataScript.m_tutorialMissionStatus[i] - '0');
				PlayerPrefs.SetInt(cls+"MissionFinish", CSSaveDataScript.m_tutorialMissionStatus[i] > '1' ? 1 : 0);
				break;
			}
		}

		// Per-class keys are kept only when the saved index points at a started-or-later entry in
		// the server string; otherwise they are deleted so LoadMissionRecord treats the class as
		// empty. A missing index key reads as 0 here, so entry 0 decides.
		for(int i=0; i<(int)MISSION_CLASS.MAX_CLASS; ++i)
		{
			string cls = ((MISSION_CLASS)i).ToString();
			int index = PlayerPrefs.GetInt(cls+"MissionIndex");
			if( index != -1 )
			{
				string missionStatus = CSSaveDataScript.m_dailyMissionStatus;
				switch( (MISSION_CLASS)i )
				{
					case MISSION_CLASS.TUTORIAL:
						missionStatus = CSSaveDataScript.m_tutorialMissionStatus;
						break;
					case MISSION_CLASS.CHALLENGE:
						missionStatus = CSSaveDataScript.m_challengeMissionStatus;
						break;
				}
				if( (index < missionStatus.Length) && (missionStatus[index] > '0') )
				{
					continue;
				}
			}
			PlayerPrefs.DeleteKey(cls+"MissionIndex");
			PlayerPrefs.DeleteKey(cls+"MissionPhase");
			PlayerPrefs.DeleteKey(cls+"MissionFinish");
			PlayerPrefs.DeleteKey(cls+"MissionStartDay");
			PlayerPrefs.DeleteKey(cls+"MissionGetCoinCount");
			PlayerPrefs.DeleteKey(cls+"MissionGetGreatPhotoCount");
			PlayerPrefs.DeleteKey(cls+"MissionGetExcellentPhotoCount");
			PlayerPrefs.DeleteKey(cls+"MissionSpendCoins");
			PlayerPrefs.DeleteKey(cls+"MissionSpendChildhoodCoins");
		}

		// Reload from the merged keys, then run the finish checks and save the result.
		LoadMissionRecord();
		UpdateMission(false);

		if( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END )
		{
			for(int i=0; i<=(int)MISSION_CLASS.DIALY_3; ++i)
			{
				if( m_missionIndex[i] == -1 )
				{
					GetRandomDailyMission((MISSION_CLASS)i);
				}
			}
		}
	}

	/// <summary>
	/// Clears all mission state, then puts the tutorial slot on mission 0: started at
	/// PRESS_PLAY_FIRST, already complete at any other step. These overrides are saved by the next
	/// UpdateMission, which Start runs right after this.
	/// </summary>
	public void ResetTutorialMission()
	{
		ClearMissionRecord();
		m_missionIndex[(int)MISSION_CLASS.TUTORIAL] = 0;
		if( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST )
		{
			m_tutorialMissionStatus[0] = '1';
			m_missionPhase[(int)MISSION_CLASS.TUTORIAL] = 1;
			m_missionFinish[(int)MISSION_CLASS.TUTORIAL] = false;
		}
		else
		{
			m_tutorialMissionStatus[0] = '2';
			m_missionPhase[(int)MISSION_CLASS.TUTORIAL] = 2;
			m_missionFinish[(int)MISSION_CLASS.TUTORIAL] = true;
		}
		// Also overwrites the '1' that the force load put on entry 1.
		for(int i=1; i<m_tutorialMissionStatus.Length; ++i)
		{
			m_tutorialMissionStatus[i] = '0';
		}
	}

	/// <summary>
	/// Does nothing for non-daily classes. Picks a mission for the slot (-1 when none qualifies),
	/// starts it at phase 1 with a fresh record, and stamps today's day number.
	/// </summary>
	void GetRandomDailyMission(MISSION_CLASS missionClass)
	{
		if( (int)missionClass < (int)MISSION_CLASS.DIALY
		 || (int)missionClass > (int)MISSION_CLASS.DIALY_3 )
		{
			return;
		}

		// The slot still holds its old index during the pick, so the mission being replaced is
		// excluded.
		int index = GetCanAcceptDailyMissionIndex();
		int cls = (int)missionClass;
		m_missionIndex[cls] = index;
		m_missionPhase[cls] = index == -1 ? 0 : 1;
		m_missionFinish[cls] = false;
		m_missionStartDay[cls] = (int)(DateTime.Now.Ticks / k_TicksPreDay);
		m_missionRecord[cls] = new MissionFinishCondition();
	}

	/// <summary>
	/// Starts at a random entry and walks forward with wraparound. It skips entries still '0',
	/// entries held by any daily slot, and entries sharing a nonzero group with a held mission,
	/// returning -1 after a full lap. Example with five entries starting at 3: it tries 3, 4, 0, 1,
	/// 2, and returns -1 on reaching 3 again. Any status other than '0', including '3', can be
	/// picked.
	/// </summary>
	int GetCanAcceptDailyMissionIndex()
	{
		if( m_dailyMissionList.Length == 0 )
			return -1;

		int i1 = m_missionIndex[(int)MISSION_CLASS.DIALY];
		int i2 = m_missionIndex[(int)MISSION_CLASS.DIALY_2];
		int i3 = m_missionIndex[(int)MISSION_CLASS.DIALY_3];
		// An empty slot contributes group 0, which never blocks, because the group test only
		// applies to candidates with a nonzero group.
		int group1 = i1 != -1 ? m_dailyMissionList[i1].m_group : 0;
		int group2 = i2 != -1 ? m_dailyMissionList[i2].m_group : 0;
		int group3 = i3 != -1 ? m_dailyMissionList[i3].m_group : 0;
		int randIndex = UnityEngine.Random.Range(0, m_dailyMissionList.Length);
		int origIndex = randIndex;
		while(   m_dailyMissionStatus[randIndex] == '0'
		 || (i1 == randIndex)
		 || (i2 == randIndex)
		 || (i3 == randIndex)
		 || ((m_dailyMissionList[randIndex].m_group != 0)
		 && ((group1 == m_dailyMissionList[randIndex].m_group)
		  || (group2 == m_dailyMissionList[randIndex].m_group)
		  || (group3 == m_dailyMissionList[randIndex].m_group)) ) )
		{
			randIndex = (randIndex + 1) % m_dailyMissionList.Length;
			if( randIndex == origIndex ) // loop over, no valid mission founded.
			{
				return -1;
			}
		}

		return randIndex;
	}

}
