/*
 * Holds the player's progress as static state and keeps it in step with both PlayerPrefs and a
 * socket server. Awake allocates every per-type array with default values and subscribes to the
 * socket client's events. Start then fills those arrays from PlayerPrefs, so calling a Load method
 * before Awake would hit null arrays. Each Save method writes PlayerPrefs first and, only while
 * the socket is connected, sends the same values as an "update" message using the key names the
 * "login" reply uses. OnReceiveData dispatches server replies by method name, overwrites local
 * values and writes many of them back to PlayerPrefs. The tutorial step read in Awake decides
 * which values are loaded, zeroed or taken from the server.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;

/// <summary>
/// Exists as a MonoBehaviour only for Awake, Start and OnDestroy; all data and the other methods
/// are static, so every script reads the same values through the class name.
/// </summary>
public class CSSaveDataScript : MonoBehaviour {

	/// <summary>
	/// Audio and tilt-control toggles; SettingLoad fills them and OptionSave writes them as 1 or 0
	/// ints.
	/// </summary>
	[System.Serializable]
	public class CSOptionSaveData {
		public bool m_MusicOn;
		public bool m_SoundOn;
		public bool m_UseAccelerometer;
	}
	
	/// <summary>
	/// Per-scene progress. Awake sizes every array to SCENE_LEVEL_TYPE.MAX, and the arrays are
	/// indexed by level starting at 0.
	/// </summary>
	[System.Serializable]
	public class CSThemeSceneSaveData {
		public bool m_IsBuy;
		public bool[] m_LevelUnLock;
		/// <summary>
		/// Lower enum values count as better: the re-upload merge replaces the stored rank only
		/// when it is greater than the new one. The starting value is RANK_MAX, so any rank below
		/// RANK_MAX replaces it.
		/// </summary>
		public CSGlobalDefineScript.STARRNAK_TYPE[] m_BestRank;
		public bool[] m_IsFinishFirst;
		public int[] m_BestScore;
		/// <summary>
		/// A value of 0 means no time has been recorded; the merge treats 0 or less as empty and
		/// otherwise keeps the smaller time.
		/// </summary>
		public float[] m_BestTime;
		public int[] m_BestCombo;
		public int[] m_BestCoin;
	}
	
	/// <summary>
	/// Bikini, swimring, angel and item counts all share this shape. A count of -1 marks an entry
	/// as unlimited, and the loaders and reset code force it onto the first bikini, swimring and
	/// angel.
	/// </summary>
	[System.Serializable]
	public class CSBikiniSaveData {
		public int m_Count;
	}
	
	[System.Serializable]
	public class CSSwimringSaveData {
		public int m_Count;
	}
	
	[System.Serializable]
	public class CSAngelSaveData {
		public int m_Count;
	}
	
	[System.Serializable]
	public class CSItemSaveData {
		public int m_Count;
	}
	
	/// <summary>
	/// Holds one pair of claimed flags for each angel and bikini combination; SaveCollect stores
	/// them only in PlayerPrefs, and nothing here sends them to the server.
	/// </summary>
	[System.Serializable]
	public class CSCollectRewardSaveData {
		public bool m_SilverRewardGet;
		public bool m_GoldRewardGet;
	}
	
	/// <summary>
	/// Numeric values are saved under "TutorialStep" and sent to the server as "tu", so renumbering
	/// members would change how saved and server progress is read back. END marks a finished
	/// tutorial, and several loaders zero the inventory for every other step.
	/// </summary>
	public enum TUTORIALSTEP_TYPE {
		PRESS_PLAY_FIRST = 0,
		SELECT_TUTORIAL_THEME = 1,
		VIEW_REFEREE = 2,
		SELECT_TUTORIAL_SCENELV1 = 3,
		PRESS_BIKINISTORE = 4,
		RENT_BIKINI = 5,
		SELECT_BIKINI = 6,
		PRESS_PLAY_BUTTON = 7,
		TUTORIAL_LV1_RUN = 8,
		SELECT_PHOTO = 9,
		PRESS_HOME_BUTTON = 10,
		PRESS_PLAY_SECOND = 11,
		PRESS_MISSION_BUTTON = 12,
		GET_MISSIONREWARD = 13,
		TASK_COLSE = 14,
		SELECT_TUTORIAL_THEME2 = 15,
		TUTORIAL_LV2 = 16,
		BUY_TUTORIALSCENELV2 = 17,
		SELECT_TUTORIALSCENELV2 = 18,
		PRESS_BIKINISTORE2 = 19,
		SELECT_BIKINIFROMTASK = 20,
		PRESS_ITEMSTORE = 21,
		BUY_SPEEDWING = 22,
		PLAY_LV2 = 23,
		TUTORIAL_OVER = 24,
		END = 25,
	}
	
	/// <summary>
	/// Indexed by SCENE_TYPE; it is allocated in Awake, so it is null before then.
	/// </summary>
	public static CSSaveDataScript.CSThemeSceneSaveData[]			m_ThemeSceneSaveData;
	public static CSSaveDataScript.CSItemSaveData[]					m_ItemSaveArray;
	public static CSSaveDataScript.CSBikiniSaveData[]				m_BikiniSaveArray;
	public static CSSaveDataScript.CSSwimringSaveData[]				m_SwimringSaveArray;
	public static CSSaveDataScript.CSAngelSaveData[]				m_AngelSaveArray;
	/// <summary>
	/// Two-dimensional array, indexed [angel, bikini].
	/// </summary>
	public static CSSaveDataScript.CSCollectRewardSaveData[,]		m_CollectBikiniRewardArray;
	
	public static CSGlobalDefineScript.LANGUAGE_TYPE	m_Language = CSGlobalDefineScript.LANGUAGE_TYPE.CHINESE;
	public static int m_TotalChildhoodCoins = 0;
	public static int m_TotalCoins = 0;
	public static int m_TotalDistance = 0;
	public static float m_TotalTime = 0.0f;
	public static int m_TotalCount = 0;
	/// <summary>
	/// Results of the latest run, filled by other scripts. When m_ReUploadData is set,
	/// OnReceiveData reads the time, max combo, score, reward and rank from these fields.
	/// </summary>
	public static int m_GameplayCoins = 0;
	public static int m_GameplayCombo = 0;
	public static int m_GameplayMaxCombo = 0;
	public static int m_GameplayFever = 0;
	public static int m_GameplayScore = 0;
	public static int m_GameplayDistance = 0;
	public static float m_GameplayTime = 0.0f;
	public static int m_GameplayPhotoPluse = 0;
	public static int m_GameplaySceneTotalCoins = 0;
	public static bool m_GameplayUseItem = false;
	public static int m_GameplayReward = 0;
	public static CSGlobalDefineScript.STARRNAK_TYPE m_GameplayRank = CSGlobalDefineScript.STARRNAK_TYPE.RANK_1STAR;
	/// <summary>
	/// When this is true as the next "login" reply arrives, the last run's result is merged into
	/// the selected scene and saved, and the flag is cleared.
	/// </summary>
	public static bool m_ReUploadData = false;
	public static CSSaveDataScript.CSOptionSaveData		m_OptionSaveData = new CSSaveDataScript.CSOptionSaveData();

	
	//Tutorial
	public static CSSaveDataScript.TUTORIALSTEP_TYPE	m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST;
	/// <summary>
	/// Integer copy of m_TutorialStep that SaveTutorialCompleted sends as "tu".
	/// </summary>
	public static int m_tutorialCompleted = 0;
	/// <summary>
	/// Mirrors the "Tutorial" PlayerPrefs key: true only when that key holds 1.
	/// </summary>
	public static bool m_IsTutorialOver = false;
	
	//Login Reward
	public static int m_RewardGroupIndex = 0;
	public static int m_RewardIndex = 0;
	/// <summary>
	/// Holds DateTime ticks as text once SaveLoginReward has run; empty when nothing was saved.
	/// </summary>
	public static string m_RewardDate = string.Empty;
	
	/// <summary>
	/// One rank per track. The getRank reply fills it from "rnk01" onward, and getTKRank updates
	/// one slot at a time.
	/// </summary>
	public static int[] m_ScoreRank = new int[CSGlobalDefineScript.TRACK_COUNT];
	public static int m_AnnounceCount = 0;
	/// <summary>
	/// Built from the getAN reply with "1" appended.
	/// </summary>
	public static string m_AnnounceUrl = string.Empty;
	/// <summary>
	/// The server's base URL with the device's unique identifier appended.
	/// </summary>
	public static string m_CouponUrl = string.Empty;
	public static bool m_fbHasPermission = false;
	/// <summary>
	/// Three mission status strings. SaveMissionRecord joins them with tabs, and the login reply's
	/// "msn" value is split the same way.
	/// </summary>
	public static string m_dailyMissionStatus = string.Empty;
	public static string m_tutorialMissionStatus = string.Empty;
	public static string m_challengeMissionStatus = string.Empty;
	public static bool m_newCoupon = false;
	
	/// <summary>
	/// Stays at DateTime.Today until a login reply carrying both "msn" and "date" replaces it.
	/// </summary>
	public static DateTime m_serverDate = DateTime.Today;

	/// <summary>
	/// Raised after a getTKRank reply, and raised straight away by GetSingleRank when no request
	/// can be sent.
	/// </summary>
	public static event Action m_OnSingleRankBack;
	
	void Awake() {
		Debug.Log("tutorial:"+PlayerPrefs.GetInt("Tutorial")+" step:"+PlayerPrefs.GetInt("TutorialStep"));
		// A stored "Tutorial" value of 1 overrides any saved step and marks the tutorial as
		// finished. Otherwise the saved step is used, defaulting to PRESS_PLAY_FIRST.
		if(PlayerPrefs.GetInt("Tutorial", 0) == 1) {
			m_TutorialStep = TUTORIALSTEP_TYPE.END;
		}
		else {
			m_TutorialStep = (TUTORIALSTEP_TYPE)PlayerPrefs.GetInt("TutorialStep",(int)TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST);
		}

		m_tutorialCompleted = (int)m_TutorialStep;
		
		//Init Data when Game start first time
		////Bikini
		m_BikiniSaveArray = new CSSaveDataScript.CSBikiniSaveData[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX];
		// Every owned count starts at 0; these defaults stand until Start's loaders run.
		for(int i = 0; i < (int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX; i++) {
			m_BikiniSaveArray[i] = new CSSaveDataScript.CSBikiniSaveData();
			m_BikiniSaveArray[i].m_Count = 0;
		}
		
		////Swimring
		m_SwimringSaveArray = new CSSaveDataScript.CSSwimringSaveData[(int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_MAX];
		for(int i = 0; i < (int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_MAX; i++) {
			m_SwimringSaveArray[i] = new CSSaveDataScript.CSSwimringSaveData();
			m_SwimringSaveArray[i].m_Count = 0;
		}
		
		////Angel
		m_AngelSaveArray = new CSSaveDataScript.CSAngelSaveData[(int)CSGlobalDefineScript.ANGEL_TYPE.AMGEL_MAX];
		for(int i = 0; i < (int)CSGlobalDefineScript.ANGEL_TYPE.AMGEL_MAX; i++) {
			m_AngelSaveArray[i] = new CSSaveDataScript.CSAngelSaveData();
			m_AngelSaveArray[i].m_Count = 0;
		}
		
		////Item
		m_ItemSaveArray = new CSSaveDataScript.CSItemSaveData[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_MAX];
		for(int i = 0; i < (int)CSGlobalDefineScript.ITEM_TYPE.ITEM_MAX; i++) {
			m_ItemSaveArray[i] = new CSSaveDataScript.CSItemSaveData();
			m_ItemSaveArray[i].m_Count = 0;
		}
		
		////Theme scene
		m_ThemeSceneSaveData = new CSSaveDataScript.CSThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_MAX];
		// Each scene gets its own level arrays. Rank starts at RANK_MAX so that later merges treat
		// it as unset.
		for(int i = 0; i < (int)CSGlobalDefineScript.SCENE_TYPE.SCENE_MAX; i++) {
			m_ThemeSceneSaveData[i] = new CSSaveDataScript.CSThemeSceneSaveData();
			m_ThemeSceneSaveData[i].m_IsBuy = false;
			m_ThemeSceneSaveData[i].m_LevelUnLock = new bool[(int)CSGlobalDefineScript.SCENE_LEVEL_TYPE.MAX];
			m_ThemeSceneSaveData[i].m_BestRank = new CSGlobalDefineScript.STARRNAK_TYPE[(int)CSGlobalDefineScript.SCENE_LEVEL_TYPE.MAX];
			m_ThemeSceneSaveData[i].m_BestScore = new int[(int)CSGlobalDefineScript.SCENE_LEVEL_TYPE.MAX];
			m_ThemeSceneSaveData[i].m_BestTime = new float[(int)CSGlobalDefineScript.SCENE_LEVEL_TYPE.MAX];
			m_ThemeSceneSaveData[i].m_BestCombo = new int[(int)CSGlobalDefineScript.SCENE_LEVEL_TYPE.MAX];
			m_ThemeSceneSaveData[i].m_BestCoin = new int[(int)CSGlobalDefineScript.SCENE_LEVEL_TYPE.MAX];
			m_ThemeSceneSaveData[i].m_IsFinishFirst = new bool[(int)CSGlobalDefineScript.SCENE_LEVEL_TYPE.MAX];
			for(int j = 0; j < (int)CSGlobalDefineScript.SCENE_LEVEL_TYPE.MAX; j++) {
				m_ThemeSceneSaveData[i].m_LevelUnLock[j] = false;
				m_ThemeSceneSaveData[i].m_BestRank[j] = CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX;
				m_ThemeSceneSaveData[i].m_BestScore[j] = 0;
				m_ThemeSceneSaveData[i].m_IsFinishFirst[j] = false;
				m_ThemeSceneSaveData[i].m_BestTime[j] = 0;
				m_ThemeSceneSaveData[i].m_BestCombo[j] = 0;
				m_ThemeSceneSaveData[i].m_BestCoin[j] = 0;
			}
		}
		////Captive and Holiday Beach are open
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_IsBuy = true;
		// The same two scenes are forced open again in LoadScene, in ClearAllData and after the
		// server's level flags are applied, so they stay open after each of those steps.
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_LevelUnLock[0] = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_IsBuy = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_LevelUnLock[0] = true;
		
		////Bikini collect
		m_CollectBikiniRewardArray = new CSSaveDataScript.CSCollectRewardSaveData[(int)CSGlobalDefineScript.ANGEL_TYPE.AMGEL_MAX,(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX];
		for(int i = 0; i < (int)CSGlobalDefineScript.ANGEL_TYPE.AMGEL_MAX; i++) {
			for(int j = 0; j < (int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX; j++) {
				m_CollectBikiniRewardArray[i,j] = new CSSaveDataScript.CSCollectRewardSaveData();
				m_CollectBikiniRewardArray[i,j].m_GoldRewardGet = false;
				m_CollectBikiniRewardArray[i,j].m_SilverRewardGet = false;
			}
		}
		
		// Static handlers are attached to the socket client's singleton; OnDestroy removes the
		// same three handlers.
		CSSocketClient.Instance.OnError += OnError;
		CSSocketClient.Instance.OnConnected += OnConnected;
		CSSocketClient.Instance.OnReceiveData += OnReceiveData;
	}
	
	void OnDestroy() {
		CSSocketClient.Instance.OnError -= OnError;
		CSSocketClient.Instance.OnConnected -= OnConnected;
		CSSocketClient.Instance.OnReceiveData -= OnReceiveData;
	}
	
	// Use this for initialization
	void Start () {
		// LoadItem, LoadBikini and LoadCoins read m_TutorialStep, which Awake has already set.
		// Every loader also needs the arrays Awake allocated.
		SettingLoad();
		LoadScene();
		LoadAngel();
		LoadItem();
		LoadBikini();
		LoadSwimring();
		LoadCoins();
		LoadTutorial();
		LoadLoginReward();
		LoadCollect();
	}
	
	/// <summary>
	/// Logs every error and routes it to the UI by code; OTHER_ERROR gets no UI reaction beyond the
	/// log.
	/// </summary>
	static void OnError(CSSocketClient.CSSocketErrorCode code, string message) {
		Debug.Log("error message:"+message);
		GameObject obj = null;
		switch(code) {
		case CSSocketClient.CSSocketErrorCode.NETWORK_NOT_AVAILABLE:
		case CSSocketClient.CSSocketErrorCode.CONNECTED_REFUSED:
			// Both connection failures are reported to the object tagged ConnectServerPanel; if no
			// such object exists, nothing is shown.
			obj = GameObject.FindGameObjectWithTag("ConnectServerPanel");
			if(obj != null) {
				obj.SendMessage("ConnectFail", SendMessageOptions.DontRequireReceiver);
			}
			break;
		case CSSocketClient.CSSocketErrorCode.SOCKET_BROKEN:
			//Show reconnect Notification
			obj = CSPanelControllerScript.ShowNotification();
			// ShowNotification may return null, in which case the broken-socket message is
			// skipped.
			if(obj != null) {
				obj.SendMessage("Show", CSStringTableManagerScript.GetString(400), SendMessageOptions.DontRequireReceiver);
			}
			break;
		case CSSocketClient.CSSocketErrorCode.OTHER_ERROR:
			break;
		}
	}
	
	/// <summary>
	/// Runs on each successful connection. It logs in with the device's unique identifier, the
	/// client version and the Android OS code, then tells the connect panel the connection
	/// succeeded. The reply arrives in OnReceiveData under "login".
	/// </summary>
	static void OnConnected(){
		Hashtable cmdData = new Hashtable();
		cmdData.Add("uid", SystemInfo.deviceUniqueIdentifier);
		cmdData.Add("ver", CSGlobalDefineScript.CLIENT_VERSION);
		cmdData.Add("os", (int)CSSocketClient.CSSocketOS.ANDROID);
		CSSocketClient.Instance.SendData("login", MiniJSON.jsonEncode(cmdData));
		
		GameObject obj = GameObject.FindGameObjectWithTag("ConnectServerPanel");
		if(obj != null) {
			obj.SendMessage("ConnectSucceed", SendMessageOptions.DontRequireReceiver);
			Debug.Log("close connect server panel");
		}
	}
	
	/// <summary>
	/// Every server reply arrives here as a method name plus a payload that is cast to Hashtable.
	/// Each branch reads only the keys that are present. Numbers are read through ToString and
	/// int.Parse, so a non-numeric value throws.
	/// </summary>
	static void OnReceiveData(string methodName, object paramObj) {
		Hashtable dataObj = (Hashtable)paramObj;
		Debug.Log("method:"+methodName);
		if(dataObj.ContainsKey("ret")) {
			Debug.Log("ret:"+dataObj["ret"].ToString());
		}
		
		if(methodName.Equals("login")) {
			// The server's step is taken only while the local step is still PRESS_PLAY_FIRST, so
			// local progress past that step is not replaced by this branch. A server step of 0
			// changes nothing.
			if(dataObj.ContainsKey("tu") && m_TutorialStep == TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST) { //if we get data from server
				int step = int.Parse(dataObj["tu"].ToString());
				if( step != 0) {
					m_tutorialCompleted = step;
					m_TutorialStep = (TUTORIALSTEP_TYPE)step;
					
					// When the server reports the tutorial as over, the tutorial panel is removed
					// at once.
					if(m_TutorialStep == TUTORIALSTEP_TYPE.END) {
						CSPanelControllerScript.DestroyTutorialPanel();
					}
				}
			}
			if(dataObj.ContainsKey("fid")) {
				string _fbid = dataObj["fid"].ToString();
				if(_fbid != null && _fbid.Length > 0) {
					CSFacebookEventHandler.Instance.m_FbID = _fbid;
				}
			}
			if(dataObj.ContainsKey("cc")) {
				m_TotalChildhoodCoins = int.Parse(dataObj["cc"].ToString());
			}
			if(dataObj.ContainsKey("gc")) {
				m_TotalCoins = int.Parse(dataObj["gc"].ToString());
			}
			// Tutorial start points override the server's coins: PRESS_PLAY_FIRST sets 10 and 500,
			// PRESS_PLAY_SECOND sets 10 and 300, matching LoadCoins. In both cases the tutorial
			// missions are reset.
			if(m_TutorialStep == TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST) {
				m_TotalChildhoodCoins = 10;
				m_TotalCoins = 500;
				CSMissionScript.Instance.ResetTutorialMission();
			}
			else if(m_TutorialStep == TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND) {
				m_TotalChildhoodCoins = 10;
				m_TotalCoins = 300;
				CSMissionScript.Instance.ResetTutorialMission();
			}
			// Coins are written to PlayerPrefs on every login reply, whether they came from the
			// server or from the tutorial overrides.
			PlayerPrefs.SetInt("Childhood Coin", m_TotalChildhoodCoins);
			PlayerPrefs.SetInt("Game Coin", m_TotalCoins);

			// The presence of "ncou" is enough to flag a new coupon.
			if(dataObj.ContainsKey("ncou")) {
				int _newCoupon = int.Parse(dataObj["ncou"].ToString());
				m_newCoupon = true;
			}
			if(dataObj.ContainsKey("ver")) {
				//Check version
				int ver = int.Parse(dataObj["ver"].ToString());
				// A mismatch between the server's version and CLIENT_VERSION shows a message box;
				// login handling then continues.
				if(ver != CSGlobalDefineScript.CLIENT_VERSION) {
					MessageBox.Show(CSStringTableManagerScript.GetString(384),
					                CSStringTableManagerScript.GetString(385),
					                CSStringTableManagerScript.GetString(382));
				}
			}
			
			if(dataObj.ContainsKey("cul")) {
				m_CouponUrl =  dataObj["cul"].ToString() + SystemInfo.deviceUniqueIdentifier;
			}

			// Server item counts apply only once the tutorial has reached END; at every other step
			// all three counts are set to 0.
			if(m_TutorialStep == TUTORIALSTEP_TYPE.END)	{
				if(dataObj.ContainsKey("rk")) {
					m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_WING].m_Count = int.Parse(dataObj["rk"].ToString());
				}
				if(dataObj.ContainsKey("bu")) {
					m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE].m_Count = int.Parse(dataObj["bu"].ToString());
				}
				if(dataObj.ContainsKey("ma")) {
					m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE].m_Count = int.Parse(dataObj["ma"].ToString());
				}
			}
			else {
				m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_WING].m_Count = 0;
				m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE].m_Count = 0;
				m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE].m_Count = 0;
			}
			// Whichever branch ran, the three counts are saved under the enum member names that
			// LoadItem reads.
			PlayerPrefs.SetInt(CSGlobalDefineScript.ITEM_TYPE.ITEM_WING.ToString(), m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_WING].m_Count);
			PlayerPrefs.SetInt(CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE.ToString(), m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE].m_Count);
			PlayerPrefs.SetInt(CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE.ToString(), m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE].m_Count);
			
			// Keys are "cl" plus the 1-based index padded to two digits: index 0 reads "cl01" and
			// index 11 reads "cl12". Before the tutorial ends, each count is zeroed after the
			// server value is read. The first-bikini entry is reset to -1 on every pass, so it is
			// saved as -1 when its index comes up.
			for(int i = 0; i < (int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX; i++) {
				CSGlobalDefineScript.BIKINI_TYPE type = (CSGlobalDefineScript.BIKINI_TYPE) i;
				string bikiniName = string.Format("cl{0:00}", i+1);
				if(dataObj.ContainsKey(bikiniName)) {
					m_BikiniSaveArray[i].m_Count = int.Parse(dataObj[bikiniName].ToString());
				}
				if(m_TutorialStep != TUTORIALSTEP_TYPE.END) {
					m_BikiniSaveArray[i].m_Count = 0;
				}
				//one bikini is unlimited in this version
				m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01].m_Count = -1;
				PlayerPrefs.SetInt(type.ToString(), m_BikiniSaveArray[i].m_Count);
			}
			
			// Swimring counts use keys from "sr01" onward and, unlike bikinis, are taken from the
			// server at every tutorial step. A missing key keeps the current value.
			for(int i = 0; i < (int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_MAX; i++) {
				CSGlobalDefineScript.SWIMRING_TYPE type = (CSGlobalDefineScript.SWIMRING_TYPE) i;
				string swimringName = string.Format("sr{0:00}", i+1);
				if(dataObj.ContainsKey(swimringName)) {
					m_SwimringSaveArray[i].m_Count = int.Parse(dataObj[swimringName].ToString());
				}
				PlayerPrefs.SetInt(type.ToString(), m_SwimringSaveArray[i].m_Count);
			}
			
			// "en" and "fi" are strings of '0'/'1' flags covering four scenes of four levels each,
			// indexed i*4+j in the order SEA, TITANIC, SKYPARK, SPACE; both strings need at least
			// 16 characters. For example, SKYPARK (i = 2) level 1 (j = 1) reads character 9 and
			// the best-score key "sc10".
			if(dataObj.ContainsKey("en") && dataObj.ContainsKey("fi")) {
				char[] enableData = dataObj["en"].ToString().ToCharArray();
				char[] finishData = dataObj["fi"].ToString().ToCharArray();
				int[] scenetype = {(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA,
					(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC,
					(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK,
					(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE
				};
				for(int i = 0; i < 4; i++) {
					for(int j = 0; j < 4; j++) {
						string sceneName = string.Format("sc{0:00}", (i*4 + j +1));
						bool _enable = (enableData[i*4+j] == '1') ? true : false;
						bool _finish = (finishData[i*4+j] == '1') ? true : false;
						// Any character other than '1' counts as locked or unfinished.
						m_ThemeSceneSaveData[scenetype[i]].m_LevelUnLock[j] =  (enableData[i*4+j] == '1') ? true : false;
						m_ThemeSceneSaveData[scenetype[i]].m_IsFinishFirst[j] = (finishData[i*4+j] == '1') ? true : false;
						if(dataObj.ContainsKey(sceneName)) {
							int best = int.Parse(dataObj[sceneName].ToString());
							m_ThemeSceneSaveData[scenetype[i]].m_BestScore[j] = best;
						}
					}
				}
				
				//a beach whose first level is unlocked counts as bought
				if(m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC].m_LevelUnLock[0]) {
					m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC].m_IsBuy = true;
				}
				if(m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK].m_LevelUnLock[0]) {
					m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK].m_IsBuy = true;
				}
				if(m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE].m_LevelUnLock[0]) {
					m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE].m_IsBuy = true;
				}
				// SEA's first level was just set from the server string; it is forced back open
				// here, and TUTORIAL is set open with it.
				m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_IsBuy = true;
				m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_LevelUnLock[0] = true;
				m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_IsBuy = true;
				m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_LevelUnLock[0] = true;
			}
			
			// Angel counts come from keys "ro01" onward. A missing key keeps the value already
			// loaded, including the -1 that LoadAngel set.
			for(int i = 0; i < (int)CSGlobalDefineScript.ANGEL_TYPE.AMGEL_MAX; i++) {
				CSGlobalDefineScript.ANGEL_TYPE type = (CSGlobalDefineScript.ANGEL_TYPE) i;
				string angelName = string.Format("ro{0:00}", i+1);
				if(dataObj.ContainsKey(angelName)) {
					m_AngelSaveArray[i].m_Count = int.Parse(dataObj[angelName].ToString());
				}
				PlayerPrefs.SetInt(type.ToString(), m_AngelSaveArray[i].m_Count);
			}
			
			// Merges the last run into the selected scene once the login reply has arrived.
			// m_SceneLevel is 1-based, so level 2 writes index 1. Time keeps the smaller positive
			// value: a stored 0 or 42.5 against a run of 38.0 both become 38.0. Combo, score and
			// coin keep the larger value, and rank keeps the smaller enum value. The reward is
			// then added to the coin total, and coins and scenes are saved, which also sends
			// updates while connected.
			if(m_ReUploadData) {
				m_ReUploadData = false;
				CSSaveDataScript.CSThemeSceneSaveData sceneData = m_ThemeSceneSaveData[(int)CSSelectScript.m_SelectScene.m_SceneType];
				int level = CSSelectScript.m_SelectScene.m_SceneLevel - 1;
				sceneData.m_IsFinishFirst[level] = true;
				if(sceneData.m_BestTime[level] <= 0.0f || sceneData.m_BestTime[level] > CSSaveDataScript.m_GameplayTime) {
					sceneData.m_BestTime[level] = CSSaveDataScript.m_GameplayTime;
				}
				if(sceneData.m_BestCombo[level] < CSSaveDataScript.m_GameplayMaxCombo) {
					sceneData.m_BestCombo[level] = CSSaveDataScript.m_GameplayMaxCombo;
				}
				if(sceneData.m_BestScore[level] < CSSaveDataScript.m_GameplayScore) {
					sceneData.m_BestScore[level] = CSSaveDataScript.m_GameplayScore;
				}
				if(sceneData.m_BestCoin[level] < CSSaveDataScript.m_GameplayReward) {
					sceneData.m_BestCoin[level] = CSSaveDataScript.m_GameplayReward;
				}
				if(sceneData.m_BestRank[level] > CSSaveDataScript.m_GameplayRank) {
					sceneData.m_BestRank[level] = CSSaveDataScript.m_GameplayRank;
				}
				CSSaveDataScript.m_TotalCoins += CSSaveDataScript.m_GameplayReward;
				CSSaveDataScript.SaveCoins();
				CSSaveDataScript.SaveScene();
			}
			
			// Mission status is taken from the server only after the tutorial has ended. The value
			// is split on tabs and read as daily, tutorial and challenge parts, matching the way
			// SaveMissionRecord joins them, so it needs at least three parts.
			if(dataObj.ContainsKey("msn")) {
				if(m_TutorialStep == TUTORIALSTEP_TYPE.END) {
					string msn = dataObj["msn"].ToString();
					if(!string.IsNullOrEmpty(msn) && msn != string.Empty) {
						char[] delimiterTab = {'\t'};
						string[] missionStatusArray = msn.Split(delimiterTab);
						
						if(missionStatusArray != null) {
							m_dailyMissionStatus = missionStatusArray[0];
							m_tutorialMissionStatus = missionStatusArray[1];
							m_challengeMissionStatus = missionStatusArray[2];
							CSMissionScript.Instance.LoadMissionRecordFromServer();
						}
					}
				}
				else {
					// At the first or second tutorial start point the tutorial missions are reset
					// instead; other steps ignore the value.
					switch(m_TutorialStep) {
					case CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST:
					case CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND:
						CSMissionScript.Instance.ResetTutorialMission();
						break;
					}
				}

				// The server date is read only when "msn" is also present, and setting it triggers
				// loading of remote data. Convert.ToDateTime throws on text it cannot parse.
				if(dataObj.ContainsKey("date")) {
					string strDateTime = dataObj["date"].ToString();
					m_serverDate = Convert.ToDateTime(strDateTime);
					CSDataBaseScript.GetInstance().LoadRemoteData();
				}
			}

			// Every login reply is followed by a weekly mission request, which is answered in the
			// getWeekMission branch.
			CSSocketClient.Instance.SendData("getWeekMission", MiniJSON.jsonEncode(new Hashtable()));
		}
		else if(methodName.Equals("iapVerify")) {
			// Coins from a purchase check are applied only when "iapvalid" is 1; otherwise nothing
			// changes and no message is shown.
			if(dataObj.ContainsKey("iapvalid") && int.Parse(dataObj["iapvalid"].ToString()) == 1) {
				if(dataObj.ContainsKey("cc")) {
					m_TotalChildhoodCoins = int.Parse(dataObj["cc"].ToString());
					PlayerPrefs.SetInt("Childhood Coin", m_TotalChildhoodCoins);
				}
				if(dataObj.ContainsKey("gc")) {
					m_TotalCoins = int.Parse(dataObj["gc"].ToString());
					PlayerPrefs.SetInt("Game Coin", m_TotalCoins);
				}
				MessageBox.Show(CSStringTableManagerScript.GetString(361),string.Empty,"Okay");
			}
		}
		else if(methodName.Equals("getWeekMission")) {
			// Each weekly mission value is copied only when its key is present; otherwise the
			// earlier value stays.
			if(dataObj.ContainsKey("rwdtype")) {
				CSMissionScript.Instance.WeekMissionRewardType = int.Parse(dataObj["rwdtype"].ToString());
			}
			
			if(dataObj.ContainsKey("rwdcount")) {
				CSMissionScript.Instance.WeekMissionRewardCount = int.Parse(dataObj["rwdcount"].ToString());
			}
			
			if(dataObj.ContainsKey("pre_rwdtype")) {
				CSMissionScript.Instance.PreWeekMissionRewardType = int.Parse(dataObj["pre_rwdtype"].ToString());
			}
			
			if(dataObj.ContainsKey("pre_rwdcount")) {
				CSMissionScript.Instance.PreWeekMissionRewardCount = int.Parse(dataObj["pre_rwdcount"].ToString());
			}
			
			if(dataObj.ContainsKey("rwdobtain")) {
				CSMissionScript.Instance.RwdObtain = int.Parse(dataObj["rwdobtain"].ToString());
			}
		}
		else if(methodName.Equals("acceptReward")) {
			// The reply is handled only when it has "ret". A result of 1 applies the new coins and
			// items and shows the reward. Any result clears the previous-week reward and refreshes
			// the task list.
			if(dataObj.ContainsKey("ret")) {
				//show notification panel and refresh mission
				int result = int.Parse(dataObj["ret"].ToString());
				if(result == 1) {

					if(dataObj.ContainsKey("cc")) {
						m_TotalChildhoodCoins = int.Parse(dataObj["cc"].ToString());
						PlayerPrefs.SetInt("Childhood Coin", m_TotalChildhoodCoins);
					}

					if(dataObj.ContainsKey("gc")) {
						m_TotalCoins = int.Parse(dataObj["gc"].ToString());
						PlayerPrefs.SetInt("Game Coin", m_TotalCoins);
					}

					if(dataObj.ContainsKey("rk")) {
						m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_WING].m_Count = int.Parse(dataObj["rk"].ToString());
						PlayerPrefs.SetInt(CSGlobalDefineScript.ITEM_TYPE.ITEM_WING.ToString(), m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_WING].m_Count);
					}
					if(dataObj.ContainsKey("bu")) {
						m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE].m_Count = int.Parse(dataObj["bu"].ToString());
						PlayerPrefs.SetInt(CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE.ToString(), m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE].m_Count);
					}
					if(dataObj.ContainsKey("ma")) {
						m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE].m_Count = int.Parse(dataObj["ma"].ToString());
						PlayerPrefs.SetInt(CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE.ToString(), m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE].m_Count);
					}

					// The reward icon depends on the reward class. For any other class the name
					// stays null, and the notification still receives it.
					CSMissionInfo missionInfo = CSMissionScript.Instance.GetWeeklyMissionInfo(true);
					if(missionInfo != null) {
						GameObject prefab = Resources.Load("UI/RewardNotification") as GameObject;
						if (prefab != null) {	
							// The notification is placed under the object tagged UIAnchor at z -15
							// with unit scale.
							GameObject instance = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
							instance.transform.parent = GameObject.FindGameObjectWithTag("UIAnchor").transform;
							instance.transform.localPosition = new Vector3(0, 0, -15.0f);
							instance.transform.localScale = Vector3.one;
							
							string spriteImageName = null;
							if(missionInfo.m_rewardClass == MISSION_REWARD.BIKINI) {
								CSDataBaseScript.CSBikiniData bikiniData = CSDataBaseScript.GetInstance().GetBikiniData((CSGlobalDefineScript.BIKINI_TYPE)missionInfo.m_rewardEnum);
								spriteImageName = bikiniData.m_BikiniIconName;
							}
							else if(missionInfo.m_rewardClass == MISSION_REWARD.COIN) {
								spriteImageName = "UICOIN";
							}
							else if(missionInfo.m_rewardClass == MISSION_REWARD.CHILDHOODCOIN) {
								spriteImageName = "UICHCoin";
							}
							else if(missionInfo.m_rewardClass == MISSION_REWARD.ITEM) {
								// Item rewards map to the item-store entry at three times the
								// reward enum: reward 2 looks up store entry 6.
								int _id = missionInfo.m_rewardEnum * 3;
								CSDataBaseScript.CSItemStoreData itemStoreData = CSDataBaseScript.GetInstance().GetItemStoreData((CSGlobalDefineScript.ITEMSTORE_TYPE)_id);
								spriteImageName = itemStoreData.m_ItemIconName;
							}
							else if(missionInfo.m_rewardClass == MISSION_REWARD.SWIMRING) {
								CSDataBaseScript.CSSwimringData itemswimringData = CSDataBaseScript.GetInstance().GetSwimringData((CSGlobalDefineScript.SWIMRING_TYPE)missionInfo.m_rewardEnum);
								spriteImageName = itemswimringData.m_SwimringIconName;
							}
							
							// Show receives the icon name first and the reward count second.
							ArrayList args = new ArrayList();
							args.Add(spriteImageName);
							args.Add(missionInfo.m_rewardCount);
							instance.SendMessage("Show", args, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				
				CSMissionScript.Instance.PreWeekMissionRewardType = -1;
				CSMissionScript.Instance.PreWeekMissionRewardCount = 0;
				
				if(CSTaskContentManagerScript.m_Instance) {
					CSTaskContentManagerScript.m_Instance.Refresh();
				}
			}
		}
		else if(methodName.Equals("update")) {
		}
		else if(methodName.Equals("getAN")) {
			// The announcement count and URL are each stored only when present; the URL gets "1"
			// appended.
			if(dataObj.ContainsKey("cnt")) {
				int cnt = int.Parse(dataObj["cnt"].ToString());
				m_AnnounceCount = cnt;
			}
			if(dataObj.ContainsKey("url")) {
				string url = dataObj["url"].ToString();
				m_AnnounceUrl = url + "1";
			}
		}
		else if(methodName.Equals("getFS")) {
			// The cached friend score list is replaced wholesale, one ArrayList per entry.
			// ChangeWork runs even when "sc" is absent.
			if(dataObj.ContainsKey("sc")) {
				CSFacebookEventHandler.Instance.m_FriendScoreList.Clear();
				
				ArrayList array = (ArrayList)dataObj["sc"];
				for(int i = 0; i < array.Count; i++) {
					ArrayList rankData = (ArrayList)array[i];
					CSFacebookEventHandler.Instance.m_FriendScoreList.Add(rankData);
				}
			}
			CSFacebookEventHandler.Instance.ChangeWork();
		}
		else if(methodName.Equals("getRank")) {
			// Tracks use keys from "rnk01" up to TRACK_COUNT; a missing key keeps the old rank.
			for(int i = 0; i < CSGlobalDefineScript.TRACK_COUNT; i++) {
				string rankName = string.Format("rnk{0:00}", i+1);
				if(dataObj.ContainsKey(rankName)) {
					m_ScoreRank[i] = int.Parse(dataObj[rankName].ToString());
				}
			}
		}
		else if(methodName.Equals("getTKRank")) {
			// All three keys must be present for any update. The cached list for the track is
			// cleared and refilled in place, and each write is skipped when trackIndex is past the
			// end of its array. The event fires either way.
			if(dataObj.ContainsKey("sc") && dataObj.ContainsKey("tk") && dataObj.ContainsKey("rnk")) {
				ArrayList scoreList = (ArrayList)dataObj["sc"];
				int trackIndex = int.Parse(dataObj["tk"].ToString());
				int trackRank = int.Parse(dataObj["rnk"].ToString());
				
				if(CSFacebookEventHandler.Instance.m_FriendScoreList.Count > trackIndex) {
					ArrayList list = CSFacebookEventHandler.Instance.m_FriendScoreList[trackIndex] as ArrayList;
					list.Clear();
					for(int i = 0; i < scoreList.Count; i++) {
						list.Add(scoreList[i]);
					}
				}
				if(m_ScoreRank.Length > trackIndex) {
					m_ScoreRank[trackIndex] = trackRank;
				}
			}
			if(m_OnSingleRankBack != null) {
				m_OnSingleRankBack();
			}
		}
		else if(methodName.Equals("getCoin")) {
			// Unlike the other coin updates, these values are kept in memory only and are not
			// written to PlayerPrefs.
			if(dataObj.ContainsKey("cc")) {
				m_TotalChildhoodCoins = int.Parse(dataObj["cc"].ToString());
			}
			if(dataObj.ContainsKey("gc")) {
				m_TotalCoins = int.Parse(dataObj["gc"].ToString());
			}
		}
		
		return;
	}
	
	/// <summary>
	/// Requests all track ranks only when a non-empty fid is known; the reply fills m_ScoreRank.
	/// </summary>
	public static void GetRank() {
		if(CSFacebookEventHandler.Instance.m_FbID == null || CSFacebookEventHandler.Instance.m_FbID.Length == 0)
			return;
		
		string accessToken = FacebookAndroid.getAccessToken();
		Hashtable cmdData = new Hashtable();
		cmdData.Add("fid", CSFacebookEventHandler.Instance.m_FbID);
		cmdData.Add("actk", accessToken);
		string encodedStringData = MiniJSON.jsonEncode(cmdData);
		CSSocketClient.Instance.SendData("getRank", encodedStringData);
	}
	
	/// <summary>
	/// Sends a single-track rank request when connected and an access token exists. Otherwise it
	/// raises m_OnSingleRankBack at once, so listeners hear back even though nothing was sent.
	/// </summary>
	public static void GetSingleRank(int trackIndex) {
		if(CSSocketClient.Instance.Connected()) {
			string accessToken = FacebookAndroid.getAccessToken();
			if(accessToken != null && accessToken.Length > 0) {
				Hashtable cmdData = new Hashtable();
				cmdData.Add("tk", trackIndex);
				cmdData.Add("fid", CSFacebookEventHandler.Instance.m_FbID);
				cmdData.Add("actk", accessToken);
				string encodedStringData = MiniJSON.jsonEncode(cmdData);
				CSSocketClient.Instance.SendData("getTKRank", encodedStringData);
				return;
			}
		}
		
		if(m_OnSingleRankBack != null) {
			m_OnSingleRankBack();
		}
	}
	
	/// <summary>
	/// Asks for announcements with a fixed "gid" of "1"; the reply sets m_AnnounceCount and
	/// m_AnnounceUrl.
	/// </summary>
	public static void GetAnnounce() {
		Hashtable cmdData = new Hashtable();
		cmdData.Add("gid", "1");
		string jsonstr = MiniJSON.jsonEncode(cmdData);
		CSSocketClient.Instance.SendData("getAN", jsonstr);
	}
	
	public static void SettingLoad() {
		// When no value is saved, music and sound default to on (1) and the accelerometer to off
		// (0). Audio state is passed to CSAudioManager as it is read.
		int tmp = PlayerPrefs.GetInt("Music Enable", 1);
		if(tmp == 1) {
			CSAudioManager.EnableMusic(true);
			m_OptionSaveData.m_MusicOn = true;
		}
		else {
			CSAudioManager.EnableMusic(false);
			m_OptionSaveData.m_MusicOn = false;
		}
		
		tmp = PlayerPrefs.GetInt("Sound Enable", 1);
		if(tmp == 1) {
			CSAudioManager.EnableSound(true);
			m_OptionSaveData.m_SoundOn = true;
		}
		else {
			CSAudioManager.EnableSound(false);
			m_OptionSaveData.m_SoundOn = false;
		}
		
		tmp = PlayerPrefs.GetInt("Accelerometer Enable", 0);
		if(tmp == 1) {
			m_OptionSaveData.m_UseAccelerometer = true;
		}
		else {
			m_OptionSaveData.m_UseAccelerometer = false;
		}
		
		m_Language = (CSGlobalDefineScript.LANGUAGE_TYPE)PlayerPrefs.GetInt("Language", (int)m_Language);
		m_Language = CSGlobalDefineScript.LANGUAGE_TYPE.CHINESE; //only Chinese for now
		
		// Inside the editor the accelerometer flag is forced on, whatever the saved value.
		if(Application.isEditor) {
			m_OptionSaveData.m_UseAccelerometer = true;
		}
	}
	
	/// <summary>
	/// Writes each toggle as 1 or 0 under the keys SettingLoad reads, plus the language as its
	/// integer value; nothing is sent to the server.
	/// </summary>
	public static void OptionSave() {
		if(m_OptionSaveData.m_MusicOn) {
			PlayerPrefs.SetInt("Music Enable", 1);
		}
		else {
			PlayerPrefs.SetInt("Music Enable", 0);
		}
		if(m_OptionSaveData.m_SoundOn) {
			PlayerPrefs.SetInt("Sound Enable", 1);
		}
		else {
			PlayerPrefs.SetInt("Sound Enable", 0);
		}
		if(m_OptionSaveData.m_UseAccelerometer) {
			PlayerPrefs.SetInt("Accelerometer Enable", 1);
		}
		else {
			PlayerPrefs.SetInt("Accelerometer Enable", 0);
		}
		
		PlayerPrefs.SetInt("Language", (int)m_Language);
	}
	
	public static void SceneLoad() {
	}
	
	public static void SceneSave(CSGlobalDefineScript.SCENE_TYPE type, bool unlock, int level) {
	}
	
	public static bool IsSceneUnlock(CSGlobalDefineScript.SCENE_TYPE type) {
		return false;
	}
	
	public static int GetSceneLevel(CSGlobalDefineScript.SCENE_TYPE type) {
		return 0;
	}
	
	public static string GetSceneDesc(CSGlobalDefineScript.SCENE_TYPE type) {
		return string.Empty;
	}
	
	public static float GetSceneBestTime(CSGlobalDefineScript.SCENE_TYPE type) {
		return 0.0f;
	}
	
	/// <summary>
	/// Local keys are the ITEM_TYPE member names for every item. The server update carries only
	/// wing, bubble and magnet, under "rk", "bu" and "ma", the same keys the login reply reads.
	/// </summary>
	public static void SaveItem() {
		
		for(int i = 0; i < (int)CSGlobalDefineScript.ITEM_TYPE.ITEM_MAX; i++) {
			CSGlobalDefineScript.ITEM_TYPE type = (CSGlobalDefineScript.ITEM_TYPE) i;
			PlayerPrefs.SetInt(type.ToString(), m_ItemSaveArray[i].m_Count);
		}
		
		if(CSSocketClient.Instance.Connected()) {
			Hashtable cmdData = new Hashtable();
			cmdData.Add("rk", m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_WING].m_Count);
			cmdData.Add("bu", m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE].m_Count);
			cmdData.Add("ma", m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE].m_Count);
			string jsonstr = MiniJSON.jsonEncode(cmdData);
			CSSocketClient.Instance.SendData("update", jsonstr);
		}
	}
	
	/// <summary>
	/// Before the tutorial ends every item count is 0, whatever PlayerPrefs holds; after that, a
	/// missing key gives 0.
	/// </summary>
	public static void LoadItem() {
		for(int i = 0; i < (int)CSGlobalDefineScript.ITEM_TYPE.ITEM_MAX; i++) {
			if(m_TutorialStep != TUTORIALSTEP_TYPE.END) {
				m_ItemSaveArray[i].m_Count = 0;
			}
			else {
				CSGlobalDefineScript.ITEM_TYPE type = (CSGlobalDefineScript.ITEM_TYPE) i;
				m_ItemSaveArray[i].m_Count = PlayerPrefs.GetInt(type.ToString(), 0);
			}
		}
	}
	
	/// <summary>
	/// Sends purchase details for server checking only when connected; the iapVerify reply applies
	/// the resulting coins.
	/// </summary>
	public static void VerifyIAP(int type, string pid, int qua, string tid, string receipt, int cc, int gc) {
		if(CSSocketClient.Instance.Connected()) {
			Hashtable cmdData = new Hashtable();
			cmdData.Add("type", type);
			cmdData.Add("pid", pid);
			cmdData.Add("qua", qua);
			cmdData.Add("tid", tid);
			cmdData.Add("receipt", receipt);
			cmdData.Add("cc", cc);
			cmdData.Add("gc", gc);
			string jsonstr = MiniJSON.jsonEncode(cmdData);
			CSSocketClient.Instance.SendData("iapVerify", jsonstr);
		}
	}
	
	/// <summary>
	/// Writes both coin totals locally and, when connected, sends them as "cc" and "gc", the keys
	/// that login and getCoin read back.
	/// </summary>
	public static void SaveCoins() {
		PlayerPrefs.SetInt("Childhood Coin", m_TotalChildhoodCoins);
		PlayerPrefs.SetInt("Game Coin", m_TotalCoins);
		
		if(CSSocketClient.Instance.Connected()) {
			Hashtable cmdData = new Hashtable();
			cmdData.Add("cc", m_TotalChildhoodCoins);
			cmdData.Add("gc", m_TotalCoins);
			string jsonstr = MiniJSON.jsonEncode(cmdData);
			CSSocketClient.Instance.SendData("update", jsonstr);
		}
	}
	
	/// <summary>
	/// On a first run the defaults are 10 childhood coins and 500 coins. The two tutorial start
	/// steps override saved values, just as the login reply does.
	/// </summary>
	public static void LoadCoins() {
		m_TotalChildhoodCoins = PlayerPrefs.GetInt("Childhood Coin", 10);
		m_TotalCoins = PlayerPrefs.GetInt("Game Coin", 500);
		if(m_TutorialStep == TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST) {
			m_TotalChildhoodCoins = 10;
			m_TotalCoins = 500;
		}
		else if(m_TutorialStep == TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND) {
			m_TotalChildhoodCoins = 10;
			m_TotalCoins = 300;
		}
	}
	
	/// <summary>
	/// Server keys run from "cl01" onward, one per bikini, matching what the login reply reads.
	/// </summary>
	public static void SaveBikini() {
		for(int i = 0; i < (int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX; i++) {
			CSGlobalDefineScript.BIKINI_TYPE type = (CSGlobalDefineScript.BIKINI_TYPE) i;
			PlayerPrefs.SetInt(type.ToString(), m_BikiniSaveArray[i].m_Count);
		}
		
		if(CSSocketClient.Instance.Connected()) {
			Hashtable cmdData = new Hashtable();
			for(int i = 0; i < (int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX; i++) {
				cmdData.Add(string.Format("cl{0:00}", i+1), m_BikiniSaveArray[i].m_Count);
			}
			string jsonstr = MiniJSON.jsonEncode(cmdData);
			CSSocketClient.Instance.SendData("update", jsonstr);
		}
	}
	
	/// <summary>
	/// Saved counts load only after the tutorial has ended. The first bikini is then forced to -1
	/// in every case.
	/// </summary>
	public static void LoadBikini() {
		for(int i = 0; i < (int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX; i++) {
			if(m_TutorialStep != TUTORIALSTEP_TYPE.END) {
				m_BikiniSaveArray[i].m_Count = 0;
			}
			else {
				CSGlobalDefineScript.BIKINI_TYPE type = (CSGlobalDefineScript.BIKINI_TYPE) i;
				m_BikiniSaveArray[i].m_Count = PlayerPrefs.GetInt(type.ToString(), 0);
			}
		}
		//One bikini is unlimited in this version.
		m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01].m_Count = -1;
	}
	
	/// <summary>
	/// Works like SaveBikini, using "sr" keys.
	/// </summary>
	public static void SaveSwimring() {
		for(int i = 0; i < (int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_MAX; i++) {
			CSGlobalDefineScript.SWIMRING_TYPE type = (CSGlobalDefineScript.SWIMRING_TYPE) i;
			PlayerPrefs.SetInt(type.ToString(), m_SwimringSaveArray[i].m_Count);
		}
		
		if(CSSocketClient.Instance.Connected()) {
			Hashtable cmdData = new Hashtable();
			for(int i = 0; i < (int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_MAX; i++) {
				cmdData.Add(string.Format("sr{0:00}", i+1), m_SwimringSaveArray[i].m_Count);
			}
			string jsonstr = MiniJSON.jsonEncode(cmdData);
			CSSocketClient.Instance.SendData("update", jsonstr);
		}
	}
	
	/// <summary>
	/// Swimring counts load at every tutorial step, unlike bikinis and items.
	/// </summary>
	public static void LoadSwimring() {
		for(int i = 0; i < (int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_MAX; i++) {
			CSGlobalDefineScript.SWIMRING_TYPE type = (CSGlobalDefineScript.SWIMRING_TYPE) i;
			m_SwimringSaveArray[i].m_Count = PlayerPrefs.GetInt(type.ToString(), 0);
		}
		//One swimring is unlimited in this version.
		m_SwimringSaveArray[(int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_01].m_Count = -1;
	}
	
	/// <summary>
	/// Works like SaveBikini, using "ro" keys.
	/// </summary>
	public static void SaveAngel() {
		for(int i = 0; i < (int)CSGlobalDefineScript.ANGEL_TYPE.AMGEL_MAX; i++) {
			CSGlobalDefineScript.ANGEL_TYPE type = (CSGlobalDefineScript.ANGEL_TYPE) i;
			PlayerPrefs.SetInt(type.ToString(), m_AngelSaveArray[i].m_Count);
		}
		
		if(CSSocketClient.Instance.Connected()) {
			Hashtable cmdData = new Hashtable();
			for(int i = 0; i < (int)CSGlobalDefineScript.ANGEL_TYPE.AMGEL_MAX; i++) {
				cmdData.Add(string.Format("ro{0:00}", i+1), m_AngelSaveArray[i].m_Count);
			}
			string jsonstr = MiniJSON.jsonEncode(cmdData);
			CSSocketClient.Instance.SendData("update", jsonstr);
		}
	}
	
	public static void LoadAngel() {
		for(int i = 0; i < (int)CSGlobalDefineScript.ANGEL_TYPE.AMGEL_MAX; i++) {
			CSGlobalDefineScript.ANGEL_TYPE type = (CSGlobalDefineScript.ANGEL_TYPE) i;
			m_AngelSaveArray[i].m_Count = PlayerPrefs.GetInt(type.ToString(), 0);
		}
		//One angel is unlimited in this version.
		m_AngelSaveArray[(int)CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01].m_Count = -1;
	}
	
	/// <summary>
	/// Every scene and level is stored locally under the scene's enum name plus a field tag and the
	/// level index; SCENE_SEA level 0's score, for example, goes to "SCENE_SEAScore0". Only SEA,
	/// TITANIC, SKYPARK and SPACE reach the server, and only their unlock flags, finish flags and
	/// best scores.
	/// </summary>
	public static void SaveScene() {
		for(int i = 0; i < (int)CSGlobalDefineScript.SCENE_TYPE.SCENE_MAX; i++) {
			CSGlobalDefineScript.SCENE_TYPE type = (CSGlobalDefineScript.SCENE_TYPE) i;
			if(m_ThemeSceneSaveData[i].m_IsBuy) {
				PlayerPrefs.SetInt(type.ToString(), 1);
			}
			else {
				PlayerPrefs.SetInt(type.ToString(), 0);
			}
			for(int j = 0; j < (int)CSGlobalDefineScript.SCENE_LEVEL_TYPE.MAX; j++) {
				PlayerPrefs.SetInt(type.ToString()+"Rank"+j.ToString(), (int)m_ThemeSceneSaveData[i].m_BestRank[j]);
				PlayerPrefs.SetInt(type.ToString()+"Score"+j.ToString(), m_ThemeSceneSaveData[i].m_BestScore[j]);
				PlayerPrefs.SetFloat(type.ToString()+"Time"+j.ToString(), m_ThemeSceneSaveData[i].m_BestTime[j]);
				PlayerPrefs.SetInt(type.ToString()+"Coin"+j.ToString(), m_ThemeSceneSaveData[i].m_BestCoin[j]);
				PlayerPrefs.SetInt(type.ToString()+"Combo"+j.ToString(), m_ThemeSceneSaveData[i].m_BestCombo[j]);
				if(m_ThemeSceneSaveData[i].m_IsFinishFirst[j]) {
					PlayerPrefs.SetInt(type.ToString()+"Finish"+j.ToString(), 1);
				}
				else {
					PlayerPrefs.SetInt(type.ToString()+"Finish"+j.ToString(), 0);
				}
				if(m_ThemeSceneSaveData[i].m_LevelUnLock[j]) {
					PlayerPrefs.SetInt(type.ToString()+"LevelUnlock"+j.ToString(), 1);
				}
				else {
					PlayerPrefs.SetInt(type.ToString()+"LevelUnlock"+j.ToString(), 0);
				}
			}
		}
		
		if(CSSocketClient.Instance.Connected()) {
			Hashtable cmdData = new Hashtable();
			int[] scenetype = {(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA,
				(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC,
				(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK,
				(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE
			};
			// Builds the same 16-character layout that the login reply parses. If only SEA level 0
			// is unlocked, the string is "1000" followed by twelve zeros.
			string enableString = string.Empty;
			for(int i = 0; i < 4; i++) {
				for(int j = 0; j < 4; j++) {
					string _e = m_ThemeSceneSaveData[scenetype[i]].m_LevelUnLock[j] ? "1" : "0";
					enableString += _e;
				}
			}
			cmdData.Add("en", enableString);
			
			string finishString = string.Empty;
			for(int i = 0; i < 4; i++) {
				for(int j = 0; j < 4; j++) {
					string _f = m_ThemeSceneSaveData[scenetype[i]].m_IsFinishFirst[j] ? "1" : "0";
					finishString += _f;
				}
			}
			cmdData.Add("fi", finishString);
			
			// Best scores go out as "sc01" to "sc16" in the same scene-major order.
			for(int i = 0; i < 4; i++) {
				for(int j = 0; j < 4; j++) {
					int bestscore = m_ThemeSceneSaveData[scenetype[i]].m_BestScore[j];
					string sceneName = string.Format("sc{0:00}", (i*4 + j +1));
					cmdData.Add(sceneName, bestscore);
				}
			}
			string jsonstr = MiniJSON.jsonEncode(cmdData);
			CSSocketClient.Instance.SendData("update", jsonstr);
		}
	}
	
	/// <summary>
	/// Reads back the keys SaveScene writes. A missing rank defaults to RANK_MAX and the other
	/// fields to 0 or false; SEA and TUTORIAL are then forced open.
	/// </summary>
	public static void LoadScene() {
		for(int i = 0; i < (int)CSGlobalDefineScript.SCENE_TYPE.SCENE_MAX; i++) {
			CSGlobalDefineScript.SCENE_TYPE type = (CSGlobalDefineScript.SCENE_TYPE) i;
			int _value = PlayerPrefs.GetInt(type.ToString(), 0);
			if(_value == 1) {
				m_ThemeSceneSaveData[i].m_IsBuy = true;
			}
			else {
				m_ThemeSceneSaveData[i].m_IsBuy = false;
			}
			for(int j = 0; j < (int)CSGlobalDefineScript.SCENE_LEVEL_TYPE.MAX; j++) {
				m_ThemeSceneSaveData[i].m_BestRank[j] = (CSGlobalDefineScript.STARRNAK_TYPE)PlayerPrefs.GetInt(type.ToString()+"Rank"+j.ToString(), (int)CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX);
				m_ThemeSceneSaveData[i].m_BestScore[j] = PlayerPrefs.GetInt(type.ToString()+"Score"+j.ToString(), 0);
				m_ThemeSceneSaveData[i].m_BestTime[j] = PlayerPrefs.GetFloat(type.ToString()+"Time"+j.ToString(), 0.0f);
				m_ThemeSceneSaveData[i].m_BestCoin[j] = PlayerPrefs.GetInt(type.ToString()+"Coin"+j.ToString(), 0);
				m_ThemeSceneSaveData[i].m_BestCombo[j] = PlayerPrefs.GetInt(type.ToString()+"Combo"+j.ToString(), 0);
				_value = PlayerPrefs.GetInt(type.ToString()+"Finish"+j.ToString(), 0);
				if(_value == 1) {
					m_ThemeSceneSaveData[i].m_IsFinishFirst[j] = true;
				}
				else {
					m_ThemeSceneSaveData[i].m_IsFinishFirst[j] = false;
				}
				_value = PlayerPrefs.GetInt(type.ToString()+"LevelUnlock"+j.ToString(), 0);
				if(_value == 1) {
					m_ThemeSceneSaveData[i].m_LevelUnLock[j] = true;
				}
				else {
					m_ThemeSceneSaveData[i].m_LevelUnLock[j] = false;
				}
			}
		}
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_IsBuy = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_LevelUnLock[0] = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_IsBuy = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_LevelUnLock[0] = true;
	}
	
	/// <summary>
	/// Keeps the three status strings locally under separate keys, but sends them to the server
	/// tab-joined as "msn", the form the login reply splits.
	/// </summary>
	public static void SaveMissionRecord() {
		PlayerPrefs.SetString("CompletedDailyMission", m_dailyMissionStatus);
		PlayerPrefs.SetString("CompletedTutorialMission", m_tutorialMissionStatus);
		PlayerPrefs.SetString("CompletedChallengeMission", m_challengeMissionStatus);
		
		if(CSSocketClient.Instance.Connected()) {
			Hashtable cmdData = new Hashtable();
			cmdData.Add("msn", m_dailyMissionStatus + "\t" +
			                   m_tutorialMissionStatus + "\t" +
			                   m_challengeMissionStatus);
			string jsonstr = MiniJSON.jsonEncode(cmdData);
			CSSocketClient.Instance.SendData("update", jsonstr);
		}
	}
	
	//reset
	public static void ClearAllData() {
		//bakini
		for(int i = 0; i < (int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX; i++) {
			// Counts are zeroed, then the first bikini, swimring and angel get -1 again, as in the
			// loaders.
			m_BikiniSaveArray[i].m_Count = 0;
		}
		m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01].m_Count = -1;
		//swimring
		for(int i = 0; i < (int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_MAX; i++) {
			m_SwimringSaveArray[i].m_Count = 0;
		}
		m_SwimringSaveArray[(int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_01].m_Count = -1;
		//angel
		for(int i = 0; i < (int)CSGlobalDefineScript.ANGEL_TYPE.AMGEL_MAX; i++) {
			m_AngelSaveArray[i].m_Count = 0;
		}
		m_AngelSaveArray[(int)CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01].m_Count = -1;
		//item
		for(int i = 0; i < (int)CSGlobalDefineScript.ITEM_TYPE.ITEM_MAX; i++) {
			m_ItemSaveArray[i].m_Count = 0;
		}
		//scene
		for(int i = 0; i < (int)CSGlobalDefineScript.SCENE_TYPE.SCENE_MAX; i++) {
			m_ThemeSceneSaveData[i].m_IsBuy = false;
			for(int j = 0; j < (int)CSGlobalDefineScript.SCENE_LEVEL_TYPE.MAX; j++) {
				m_ThemeSceneSaveData[i].m_LevelUnLock[j] = false;
				m_ThemeSceneSaveData[i].m_BestRank[j] = CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX;
				m_ThemeSceneSaveData[i].m_BestScore[j] = 0;
				m_ThemeSceneSaveData[i].m_IsFinishFirst[j] = false;
				m_ThemeSceneSaveData[i].m_BestTime[j] = 0;
				m_ThemeSceneSaveData[i].m_BestCombo[j] = 0;
				m_ThemeSceneSaveData[i].m_BestCoin[j] = 0;
			}
		}
		
		//Captive and Holiday Beach are open
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_IsBuy = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_LevelUnLock[0] = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_IsBuy = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_LevelUnLock[0] = true;
		
		//Option Data
		m_OptionSaveData.m_MusicOn = true;
		m_OptionSaveData.m_SoundOn = true;
		m_OptionSaveData.m_UseAccelerometer = false;
		m_Language = CSGlobalDefineScript.LANGUAGE_TYPE.CHINESE;
		
		//Tutorial
		
		m_TutorialStep = TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST;
		m_tutorialCompleted = (int)m_TutorialStep;
		//Angel/Bikini collect
		for(int i = 0; i < (int)CSGlobalDefineScript.ANGEL_TYPE.AMGEL_MAX; i++) {
			for(int j = 0; j < (int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX; j++) {
				m_CollectBikiniRewardArray[i,j].m_GoldRewardGet = false;
				m_CollectBikiniRewardArray[i,j].m_SilverRewardGet = false;
			}
		}
		
		//Tutorial Step
		////Step 1 play first
		m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST;
		m_tutorialCompleted = 0;		

		// Each Save call writes PlayerPrefs and, where it has a server part, sends an update while
		// connected. The tutorial step is already back at PRESS_PLAY_FIRST, so "TutorialStep" is
		// saved and sent as 0.
		SaveScene();
		SaveBikini();
		SaveAngel();
		SaveSwimring();
		SaveItem();
		OptionSave();
		SaveStepTutorial();
		SaveCollect();
		m_IsTutorialOver = false;
		// Clearing "Tutorial" makes Awake fall back to the saved step on the next launch.
		PlayerPrefs.SetInt("Tutorial",0);
	}
	
	/// <summary>
	/// Only the finished flag is read here; Awake reads the step itself.
	/// </summary>
	public static void LoadTutorial() {
		int _tutorial = PlayerPrefs.GetInt("Tutorial", 0);
		if(_tutorial == 1) {
			m_IsTutorialOver = true;
		}
		else {
			m_IsTutorialOver = false;
		}
	}
	
	/// <summary>
	/// Marks the tutorial as finished; from the next launch, Awake treats the step as END whatever
	/// "TutorialStep" holds.
	/// </summary>
	public static void SaveTutorial() {
		m_IsTutorialOver = true;
		PlayerPrefs.SetInt("Tutorial", 1);
	}
	
	/// <summary>
	/// Defaults are group 0, index 0 and an empty date.
	/// </summary>
	public static void LoadLoginReward() {
		m_RewardGroupIndex = PlayerPrefs.GetInt("LoginRewardGroup", 0);
		m_RewardIndex = PlayerPrefs.GetInt("LoginReward", 0);
		m_RewardDate = PlayerPrefs.GetString("LoginRewardDate",string.Empty);
	}
	
	public static void SaveLoginReward() {
		// The date is the current local time in ticks, stored as a decimal string.
		m_RewardDate = System.DateTime.Now.Ticks.ToString();
		PlayerPrefs.SetInt("LoginRewardGroup", m_RewardGroupIndex);
		PlayerPrefs.SetInt("LoginReward", m_RewardIndex);
		PlayerPrefs.SetString("LoginRewardDate", m_RewardDate);
	}
	
	/// <summary>
	/// Saves the step locally; SaveTutorialCompleted then copies it to m_tutorialCompleted and
	/// sends it as "tu" when connected.
	/// </summary>
	public static void SaveStepTutorial() {
		PlayerPrefs.SetInt("TutorialStep",(int)m_TutorialStep);
		SaveTutorialCompleted();
	}
	
	public static void SaveTutorialCompleted() {
		m_tutorialCompleted = (int)m_TutorialStep;
		if(CSSocketClient.Instance.Connected()) {
			Hashtable cmdData = new Hashtable();
			cmdData.Add("tu", m_tutorialCompleted);
			string jsonstr = MiniJSON.jsonEncode(cmdData);
			CSSocketClient.Instance.SendData("update", jsonstr);
		}
	}
	
	/// <summary>
	/// Keys join the angel name, bikini name and reward tag; for example, ANGEL_01 with BIKINI_01
	/// gold gives "ANGEL_01BIKINI_01CollectGoldReward".
	/// </summary>
	public static void SaveCollect() {
		for(int i = 0; i < (int)CSGlobalDefineScript.ANGEL_TYPE.AMGEL_MAX; i++) {
			for(int j = 0; j < (int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX; j++) {
				CSGlobalDefineScript.ANGEL_TYPE angelType = (CSGlobalDefineScript.ANGEL_TYPE) i;
				CSGlobalDefineScript.BIKINI_TYPE bikiniType = (CSGlobalDefineScript.BIKINI_TYPE) j;
				if(m_CollectBikiniRewardArray[i,j].m_GoldRewardGet) {
					PlayerPrefs.SetInt(angelType.ToString()+bikiniType.ToString()+"CollectGoldReward", 1);
				}
				else {
					PlayerPrefs.SetInt(angelType.ToString()+bikiniType.ToString()+"CollectGoldReward", 0);
				}
				if(m_CollectBikiniRewardArray[i,j].m_SilverRewardGet) {
					PlayerPrefs.SetInt(angelType.ToString()+bikiniType.ToString()+"CollectSilverReward", 1);
				}
				else {
					PlayerPrefs.SetInt(angelType.ToString()+bikiniType.ToString()+"CollectSilverReward", 0);
				}
			}
		}
	}
	
	/// <summary>
	/// Only a stored 1 sets a flag; any other value or a missing key clears it.
	/// </summary>
	public static void LoadCollect() {
		for(int i = 0; i < (int)CSGlobalDefineScript.ANGEL_TYPE.AMGEL_MAX; i++) {
			for(int j = 0; j < (int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX; j++) {
				CSGlobalDefineScript.ANGEL_TYPE angelType = (CSGlobalDefineScript.ANGEL_TYPE) i;
				CSGlobalDefineScript.BIKINI_TYPE bikiniType = (CSGlobalDefineScript.BIKINI_TYPE) j;
				int _value = PlayerPrefs.GetInt(angelType.ToString()+bikiniType.ToString()+"CollectGoldReward", 0);
				if(_value == 1) {
					m_CollectBikiniRewardArray[i,j].m_GoldRewardGet = true;
				}
				else {
					m_CollectBikiniRewardArray[i,j].m_GoldRewardGet = false;
				}
				_value = PlayerPrefs.GetInt(angelType.ToString()+bikiniType.ToString()+"CollectSilverReward", 0);
				if(_value == 1) {
					m_CollectBikiniRewardArray[i,j].m_SilverRewardGet = true;
				}
				else {
					m_CollectBikiniRewardArray[i,j].m_SilverRewardGet = false;
				}
			}
		}
	}

	/// <summary>
	/// Applies each download reward by type code. Codes 1 and 2 add childhood coins or coins and
	/// save them at once. Codes 3 and 4 add to a bikini or swimring count: a negative amount makes
	/// the entry unlimited (-1), and an entry already at -1 is left alone. Code 5 adds to an item
	/// count. Codes 3 to 5 change memory only. Example: a bikini at 2 receiving 3 becomes 5.
	/// </summary>
	public static void AddDownloadReward() {
		foreach(CSDataBaseScript.CSDownloadReward item in CSDataBaseScript.GetInstance().m_downloadReward) {
			switch(item.m_type) {
			case 1:
				m_TotalChildhoodCoins += item.m_count;
				SaveCoins();
				break;
			case 2:
				m_TotalCoins += item.m_count;
				SaveCoins();
				break;
			case 3:
				if(m_BikiniSaveArray[item.m_id].m_Count != -1) {
					if(item.m_count < 0) {
						m_BikiniSaveArray[item.m_id].m_Count = -1;
					}
					else {
						m_BikiniSaveArray[item.m_id].m_Count += item.m_count;
					}
				}
				break;
			case 4:
				if(m_SwimringSaveArray[item.m_id].m_Count != -1) {
					if(item.m_count < 0) {
						m_SwimringSaveArray[item.m_id].m_Count = -1;
					}
					else {
						m_SwimringSaveArray[item.m_id].m_Count += item.m_count;
					}
				}
				break;
			case 5:
				m_ItemSaveArray[item.m_id].m_Count += item.m_count;
				break;
			}
		}
	}
}
