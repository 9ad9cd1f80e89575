/*
 * Holds the game's configured tables for referees, scenes, angels, swimrings, bikinis, store items
 * and score ranks, plus collections fetched as CSV files from a server. The first instance to wake
 * becomes the shared instance returned by GetInstance and starts coroutines that download
 * enabled-content lists, bargain prices and download rewards, each filtered against
 * CSSaveDataScript.m_serverDate. Start replaces the CHT string fields with their
 * CSStringTableManagerScript lookups and gives every non-tutorial level a random referee. Update
 * re-rolls those referees once an hour. The Get methods are linear scans over the arrays that skip
 * null entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CSDataBaseScript : MonoBehaviour {
    /// <summary>
    /// The constructor sets five empty slots, and Start later passes each slot through
    /// CSStringTableManagerScript.GetString, so the stored values act as string-table keys until
    /// then.
    /// </summary>
    [System.Serializable]
    public class CSRefereeAppreciate
    {
        public string[] m_AppreciateDesc;

        public CSRefereeAppreciate()
        {
            m_AppreciateDesc = new string[5];
        }
    }
    /// <summary>
    /// Found by m_RefereeType in GetRefereeData; Start rewrites the CHT name, description and
    /// appreciate strings in place with their looked-up text.
    /// </summary>
    [System.Serializable]
    public class CSRefereeData
    {
        public CSGlobalDefineScript.REFEREE_TYPE m_RefereeType;
        public string m_RefereeNameENG;
        public string m_RefereeNameCHT;
        public string m_RefereeDescENG;
        public string m_RefereeDescCHT;

        public CSDataBaseScript.CSRefereeAppreciate[] m_RefereeAppreciateArray;
        public CSGlobalDefineScript.ATTRIBUTE_TYPE m_Prefer;
        public string m_RefereePhotoName;
    }
    /// <summary>
    /// Per-level settings; for scenes other than the tutorial, m_RefereeType is replaced by a
    /// random referee in Start and again every hour in Update, so an Inspector value does not last
    /// at run time.
    /// </summary>
    [System.Serializable]
    public class CSSceneLevelData
    {
        public int m_Price;
        public CSGlobalDefineScript.ITEMBUY_TYPE m_BuyType;
        public CSGlobalDefineScript.SCENE_TYPE m_PreSceneType;
        public int m_PreSceneLevel;
        public CSGlobalDefineScript.REFEREE_TYPE m_RefereeType;
        public int m_LevelRewardBaseValue;
        public int m_PhotoBonusBaseValue;
    }

    /// <summary>
    /// Found by m_SceneType in GetSceneData; levels of a SCENE_TUTORIAL scene keep their configured
    /// referee.
    /// </summary>
    [System.Serializable]
    public class CSSceneData
    {
        public string m_SceneNameENG;
        public string m_SceneNameCHT;
        public string m_SceneDescENG;
        public string m_SceneDescCHT;
        public string m_SceneIconName;
        public CSGlobalDefineScript.SCENE_TYPE m_SceneType;
        public CSDataBaseScript.CSSceneLevelData[] m_LevelDataArray;
        public CSGlobalDefineScript.SCENE_TYPE m_NextSceneType;
        public int m_Price;
    }

    /// <summary>
    /// Found by m_AngelType in GetAngelData; unlike the other records, none of its strings go
    /// through the string table in Start.
    /// </summary>
    [System.Serializable]
    public class CSAngelData
    {
        public string m_AngelName;
        public string m_AngelInfo;
        public int m_AngelHeight;
        public int m_AngelWeight;
        public string m_AngelBloodType;
        public string m_AngelBirthday;
        public string m_AngelIconName;
        public CSGlobalDefineScript.ANGEL_TYPE m_AngelType;
        public int m_AngelMoeValue;
        public int m_AngelSexyValue;
        public CSGlobalDefineScript.ITEMBUY_TYPE m_BuyType;
        public int m_RentPrice;
        public int m_BuyPrice;
    }

    /// <summary>
    /// Found by type through GetSwimringData, or by array position through GetSwimringDataIndex;
    /// Start resolves only its CHT name and description.
    /// </summary>
    [System.Serializable]
    public class CSSwimringData
    {
        public int m_SwimringMoeValue;
        public int m_SwimringSexyValue;
        public int m_SwimringArtValue;
        public int m_SwimringCreativeValue;
        public string m_SwimringIconName;
        public CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType;
        public int m_SwimringDurable;
        public string m_SwimringNameENG;
        public string m_SwimringDescENG;
        public string m_SwimringNameCHT;
        public string m_SwimringDescCHT;
        public CSGlobalDefineScript.ITEMBUY_TYPE m_BuyType;
        public int m_RentPrice;
        public int m_BuyPrice;
    }

    [System.Serializable]
    public class CSBikiniPoseData
    {
        public CSGlobalDefineScript.ATTRIBUTE_TYPE m_AttributeType;
        public int m_Index;
    }

    [System.Serializable]
    public class CSRewardData
    {
        public CSGlobalDefineScript.REWARD_TYPE m_RewardType;
        public CSGlobalDefineScript.BIKINI_TYPE m_RewrdBikiniType;
        public CSGlobalDefineScript.SWIMRING_TYPE m_RewardSwimringType;
        public CSGlobalDefineScript.ITEM_TYPE m_RewrdItemType;
        public int m_RewardCount;
    }
    /// <summary>
    /// Found by type through GetBikiniData or GetBikiniDataIndex; Start resolves only its CHT name
    /// and description through the string table.
    /// </summary>
    [System.Serializable]
    public class CSBikiniData
    {
        public int m_BikiniMoeValue;
        public int m_BikiniSexyValue;
        public int m_BikiniArtValue;
        public int m_BikiniCreativeValue;
        public string m_BikiniIconName;
        public CSGlobalDefineScript.BIKINI_TYPE m_BikiniType;
        public string m_BikiniNameCHT;
        public string m_BikiniDescCHT;
        public CSGlobalDefineScript.ITEMBUY_TYPE m_BuyType;
        public int m_RentPrice;
        public int m_BuyPrice;
        public CSDataBaseScript.CSBikiniPoseData[] m_BikiniPoseData;
        public CSDataBaseScript.CSRewardData m_CollectSilverRewardData;
        public CSDataBaseScript.CSRewardData m_CollectGlodRewardType;
    };

    /// <summary>
    /// Found by m_ItemType in GetItemStoreData; Start resolves its CHT name and description.
    /// </summary>
    [System.Serializable]
    public class CSItemStoreData
    {
        public int m_ItemCount;
        public int m_CHCoinCount;
        public float m_Discount;
        public string m_ItemIconName;
        public CSGlobalDefineScript.ITEMSTORE_TYPE m_ItemType;
        public string m_ItemNameENG;
        public string m_ItemDescENG;
        public string m_ItemNameCHT;
        public string m_ItemDescCHT;
    }
    /// <summary>
    /// One score band read by GetRank: an upper limit of -1 marks the open top band (3 stars), a
    /// lower limit of 0 the bottom band (1 star), and any other pair the middle band (2 stars).
    /// </summary>
    [System.Serializable]
    public class CSScoreRankRange
    {
        public int m_LowerLimit;
        public int m_UpperLimit;
    }
    /// <summary>
    /// Score bands for one coin range; GetRank uses a table when coinmax is at least m_CoinCountMin
    /// and below m_CoinCountMax.
    /// </summary>
    [System.Serializable]
    public class CSScoreRankTable
    {
        public int m_CoinCountMin;
        public int m_CoinCountMax;
        public CSScoreRankRange[] m_RankTable;
    }

    /// <summary>
    /// Discounted prices for one type, built by LoadBargain from a CSV row whose end date is still
    /// at least a full day away.
    /// </summary>
    [System.Serializable]
    public class CSBargain
    {
        public int m_Type;
        public int m_BuyPrice;
        public int m_RentPrice;
    }

    /// <summary>
    /// One reward row from the download-reward CSV that was active on the server date; m_id is
    /// stored zero-based.
    /// </summary>
    [System.Serializable]
    public class CSDownloadReward
    {
        public int m_type;
        public int m_id;
        public int m_count;
    }
    public CSRefereeData[] m_RefereeData;
    public CSSceneData[] m_SceneDataArray;
    public CSAngelData[] m_AngelDataArray;
    public CSSwimringData[] m_SwimringDataArray;
    public CSBikiniData[] m_BikiniDataArray;
    public CSItemStoreData[] m_ItemStoreDataArray;
    public CSScoreRankTable[] m_RankTableArray;

    public int m_BaseLoveValue = 10;
    public int m_FeverMax = 1000;
    public string m_ServerUrl = "http://203.0.113.10:8080";
    /// <summary>
    /// Bargain dictionaries are keyed by the CSV type plus the offset given to LoadBargain: -1 for
    /// bikinis and swimrings, 0 for items.
    /// </summary>
    public Dictionary<int, CSBargain> m_BargainBikinis = new Dictionary<int, CSBargain>();
    public Dictionary<int, CSBargain> m_BargainSwimrings = new Dictionary<int, CSBargain>();
    public Dictionary<int, CSBargain> m_BargainItems = new Dictionary<int, CSBargain>();
    /// <summary>
    /// Zero-based type numbers whose enable date has been reached, filled by LoadEnabledContent;
    /// empty until its download finishes, and left empty if it fails.
    /// </summary>
    public List<int> m_enabledAngel = new List<int>();
    public List<int> m_enabledBikini = new List<int>();
    public List<int> m_enabledSwimring = new List<int>();

    public List<CSDownloadReward> m_downloadReward = new List<CSDownloadReward>();

    /// <summary>
    /// Set by the first Awake only; later instances neither replace it nor start the downloads
    /// again.
    /// </summary>
    protected static CSDataBaseScript m_DataBaseInstance;

    /// <summary>
    /// Time of the last referee shuffle; Update compares it against a 3600-second interval.
    /// </summary>
    protected float m_Timer;

    void Awake()
    {
        if( m_DataBaseInstance != null )
            return;

        m_DataBaseInstance = this;
        LoadRemoteData();
    }

    /// <summary>
    /// Starts seven independent downloads; each coroutine clears its target collection at once,
    /// before its first yield, so readers see empty data until that request finishes and keep empty
    /// data if the request fails.
    /// </summary>
    public void LoadRemoteData()
    {
        StartCoroutine(LoadEnabledContent(m_ServerUrl + "/CSGameServer/css/EnabledAngel.csv", m_enabledAngel));
        StartCoroutine(LoadEnabledContent(m_ServerUrl + "/CSGameServer/css/EnabledBikini.csv", m_enabledBikini));
        StartCoroutine(LoadEnabledContent(m_ServerUrl + "/CSGameServer/css/EnabledSwimring.csv", m_enabledSwimring));

        StartCoroutine(LoadBargain(m_ServerUrl + "/CSGameServer/css/BargainBikini.csv", m_BargainBikinis, -1));
        StartCoroutine(LoadBargain(m_ServerUrl + "/CSGameServer/css/BargainSwimring.csv", m_BargainSwimrings, -1));
        StartCoroutine(LoadBargain(m_ServerUrl + "/CSGameServer/css/BargainItem.csv", m_BargainItems, 0));

        StartCoroutine(LoadDownloadReward(m_ServerUrl + "/CSGameServer/css/DownloadReward.csv", m_downloadReward));
    }

    /// <summary>
    /// Rows are type,id,count,begin,end. A row is kept when the begin date is not after the server
    /// date and the end date not before it, counted in whole days: a begin 3 days earlier and an
    /// end 2 days later give spans of -3 and 2, so the reward is added.
    /// </summary>
    private IEnumerator LoadDownloadReward(string url, List<CSDownloadReward> list)
    {
        list.Clear();
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            string[] lines = www.text.Split(new char[] { '\n' });
            foreach (string line in lines)
            {
                string[] tokens = line.Split(new char[] { ',' });
                // Header lines and malformed rows fall out through the column count and the digit
                // check on the first field.
                if (tokens.Length == 5 && CSStringTableManagerScript.IsDigits(tokens[0]))
                {
                    int type = int.Parse(tokens[0]);
                    // The file's id is one-based; subtracting one stores it zero-based.
                    int id = int.Parse(tokens[1]) - 1;
                    int count = int.Parse(tokens[2]);
                    string beginDate = tokens[3];
                    string endDate = tokens[4];

                    DateTime dt1 = Convert.ToDateTime(beginDate);
                    DateTime dt2 = Convert.ToDateTime(endDate);

                    TimeSpan span = dt1.Subtract(CSSaveDataScript.m_serverDate);

                    // TimeSpan.Days truncates toward zero, so a begin date less than a full day
                    // after the server date still counts as started.
                    if (span.Days <= 0)
                    {
                        TimeSpan span2 = dt2.Subtract(CSSaveDataScript.m_serverDate);
                        if (span2.Days >= 0)
                        {
                            list.Add(new CSDownloadReward { m_type = type, m_id = id, m_count = count });
                        }
                    }

                }
            }
        }
        www.Dispose();
    }

    /// <summary>
    /// Rows are type,date; the type, shifted to zero-based, is added once the server date has
    /// reached the date. Because Days truncates, a date just under a day ahead also passes: 12
    /// hours ahead gives a span of -12 hours and Days of 0.
    /// </summary>
    private IEnumerator LoadEnabledContent(string url, List<int> list)
    {
        list.Clear();
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            string[] lines = www.text.Split(new char[] { '\n' });
            foreach (string line in lines)
            {
                string[] tokens = line.Split(new char[] { ',' });
                if (tokens.Length == 2 && CSStringTableManagerScript.IsDigits(tokens[0]))
                {
                    int type = int.Parse(tokens[0]);
                    string date = tokens[1];

                    DateTime dt1 = Convert.ToDateTime(date);
                    DateTime dt2 = CSSaveDataScript.m_serverDate;

                    TimeSpan span = dt2.Subtract(dt1);

                    type -= 1;
                    if (span.Days >= 0)
                    {
                        list.Add(type);
                    }
                }
            }
        }
        www.Dispose();
    }


    /// <summary>
    /// Rows are type,buyPrice,rentPrice,endDate; a bargain is kept only while the end date is at
    /// least one full day after the server date, and a later row with the same key overwrites an
    /// earlier one.
    /// </summary>
    private IEnumerator LoadBargain(string url, Dictionary<int, CSBargain> dict, int offset)
    {
        dict.Clear();
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            string[] lines = www.text.Split(new char[] { '\n' });
            foreach (string line in lines)
            {
                string[] tokens = line.Split(new char[] { ',' });
                if (tokens.Length == 4 && CSStringTableManagerScript.IsDigits(tokens[0]))
                {
                    // With offset -1 a file type of 1 lands under key 0; items use offset 0 and
                    // keep the file's number.
                    int type = int.Parse(tokens[0]) + offset;
                    int buyPrice = int.Parse(tokens[1]);
                    int rentPrice = int.Parse(tokens[2]);
                    string date = tokens[3];

                    DateTime dt1 = Convert.ToDateTime(date);
                    DateTime dt2 = CSSaveDataScript.m_serverDate;

                    TimeSpan span = dt1.Subtract(dt2);

                    if (span.Days > 0)
                    {
                        dict[type] = new CSBargain()
                        {
                            m_Type = type,
                            m_BuyPrice = buyPrice,
                            m_RentPrice = rentPrice
                        };
                    }
                }
            }
        }
        www.Dispose();
    }


    /// <summary>
    /// Runs after Awake, so the downloads are already under way; each CHT string field is replaced
    /// in place by its string-table lookup, meaning the configured values serve as lookup keys.
    /// </summary>
    void Start()
    {
        foreach (CSDataBaseScript.CSRefereeData Data in m_RefereeData)
        {
            Data.m_RefereeNameCHT = CSStringTableManagerScript.GetString(Data.m_RefereeNameCHT);
            Data.m_RefereeDescCHT = CSStringTableManagerScript.GetString(Data.m_RefereeDescCHT);


            // Each appreciate entry's description slots are resolved the same way, one by one.
            foreach (CSRefereeAppreciate appreciate in Data.m_RefereeAppreciateArray)
            {
                for (int i = 0; i < appreciate.m_AppreciateDesc.Length; ++i)
                {
                    appreciate.m_AppreciateDesc[i] = CSStringTableManagerScript.GetString(appreciate.m_AppreciateDesc[i]);
                }
            }

        }


        foreach (CSDataBaseScript.CSSceneData Data in m_SceneDataArray)
        {
            Data.m_SceneNameCHT = CSStringTableManagerScript.GetString(Data.m_SceneNameCHT);
            Data.m_SceneDescCHT = CSStringTableManagerScript.GetString(Data.m_SceneDescCHT);

        }
        foreach (CSDataBaseScript.CSSwimringData Data in m_SwimringDataArray)
        {

            Data.m_SwimringNameCHT = CSStringTableManagerScript.GetString(Data.m_SwimringNameCHT);
            Data.m_SwimringDescCHT = CSStringTableManagerScript.GetString(Data.m_SwimringDescCHT);

        }
        foreach (CSDataBaseScript.CSBikiniData Data in m_BikiniDataArray)
        {

            Data.m_BikiniNameCHT = CSStringTableManagerScript.GetString(Data.m_BikiniNameCHT);
            Data.m_BikiniDescCHT = CSStringTableManagerScript.GetString(Data.m_BikiniDescCHT);



        }

        foreach (CSDataBaseScript.CSItemStoreData Data in m_ItemStoreDataArray)
        {

            Data.m_ItemNameCHT = CSStringTableManagerScript.GetString(Data.m_ItemNameCHT);
            Data.m_ItemDescCHT = CSStringTableManagerScript.GetString(Data.m_ItemDescCHT);


        }

        // Each level of every non-null, non-tutorial scene gets a referee drawn from REFEREE_TYPE
        // values 0 to 3, because the integer Random.Range excludes its upper bound of 4.
        foreach (CSDataBaseScript.CSSceneData Data in m_SceneDataArray)
        {
            if (Data == null)
                continue;

            if (Data.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL)
                continue;

            foreach (CSDataBaseScript.CSSceneLevelData levelData in Data.m_LevelDataArray)
            {
                int val = UnityEngine.Random.Range(0, 4);
                levelData.m_RefereeType = (CSGlobalDefineScript.REFEREE_TYPE)(val);

            }

        }
        m_Timer = Time.time;

    }
    /// <summary>
    /// Once 3600 seconds have passed since the last shuffle, every eligible level's referee is
    /// re-rolled exactly as in Start and the timer restarts.
    /// </summary>
    void Update()
    {
        if (Time.time - m_Timer >= 3600)
        {
            foreach (CSDataBaseScript.CSSceneData Data in m_SceneDataArray)
            {
                if (Data == null)
                    continue;
                if (Data.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL)
                    continue;
                foreach (CSDataBaseScript.CSSceneLevelData levelData in Data.m_LevelDataArray)
                {
                    int val = UnityEngine.Random.Range(0, 4);
                    levelData.m_RefereeType = (CSGlobalDefineScript.REFEREE_TYPE)(val);

                }

            }
            m_Timer = Time.time;
        }

    }
    /// <summary>
    /// Returns the instance registered by the first Awake, or null before any Awake has run.
    /// </summary>
    public static CSDataBaseScript GetInstance()
    {

        return m_DataBaseInstance;
    }
    public float GetAppreciate(CSGlobalDefineScript.REFEREE_TYPE referee, CSGlobalDefineScript.ATTRIBUTE_TYPE att, int attvalue)
    {
        return 0;
    }

    /// <summary>
    /// Returns the first non-null referee whose type matches, or null when none does; the other
    /// type lookups below follow the same scan.
    /// </summary>
    public CSDataBaseScript.CSRefereeData GetRefereeData(CSGlobalDefineScript.REFEREE_TYPE type)
    {
        foreach (CSDataBaseScript.CSRefereeData Data in m_RefereeData)
        {
            if (Data == null)
                continue;
            if (Data.m_RefereeType == type)
            {

                return Data;
            }

        }
        return null;

    }

    public CSDataBaseScript.CSSceneData GetSceneData(CSGlobalDefineScript.SCENE_TYPE type)
    {
        foreach (CSDataBaseScript.CSSceneData Data in m_SceneDataArray)
        {
            if (Data == null)
                continue;

            if (Data.m_SceneType == type)
            {

                return Data;
            }

        }
        return null;

    }

    public CSDataBaseScript.CSAngelData GetAngelData(CSGlobalDefineScript.ANGEL_TYPE type)
    {
        foreach (CSDataBaseScript.CSAngelData Data in m_AngelDataArray)
        {
            if (Data == null)
                continue;
            if (Data.m_AngelType == type)
            {

                return Data;
            }

        }
        return null;
    }
    /// <summary>
    /// Returns the array position of the first matching swimring, or -1; null slots are skipped but
    /// still count toward the position.
    /// </summary>
    public int GetSwimringDataIndex(CSGlobalDefineScript.SWIMRING_TYPE type)
    {
        for (int i = 0; i < m_SwimringDataArray.Length; ++i)
        {
            if (m_SwimringDataArray[i] == null)
                continue;
            if (m_SwimringDataArray[i].m_SwimringType == type)
            {
                return i;
            }


        }
        return -1;
    }

    public CSDataBaseScript.CSSwimringData GetSwimringData(CSGlobalDefineScript.SWIMRING_TYPE type)
    {

        foreach (CSDataBaseScript.CSSwimringData Data in m_SwimringDataArray)
        {
            if (Data == null)
                continue;

            if (Data.m_SwimringType == type)
            {
                return Data;
            }


        }
        return null;
    }

    /// <summary>
    /// Same rule as GetSwimringDataIndex: the position of the first matching bikini, or -1.
    /// </summary>
    public int GetBikiniDataIndex(CSGlobalDefineScript.BIKINI_TYPE type)
    {

        for (int i = 0; i < m_BikiniDataArray.Length; ++i)
        {
            if (m_BikiniDataArray[i] == null)
                continue;
            if (m_BikiniDataArray[i].m_BikiniType == type)
            {
                return i;
            }

        }
        return -1;
    }

    public CSDataBaseScript.CSBikiniData GetBikiniData(CSGlobalDefineScript.BIKINI_TYPE type)
    {

        foreach (CSDataBaseScript.CSBikiniData Data in m_BikiniDataArray)
        {
            if (Data == null)
                continue;
            if (Data.m_BikiniType == type)
            {
                return Data;
            }

        }
        return null;
    }
    public CSDataBaseScript.CSItemStoreData GetItemStoreData(CSGlobalDefineScript.ITEMSTORE_TYPE type)
    {

        foreach (CSDataBaseScript.CSItemStoreData Data in m_ItemStoreDataArray)
        {
            if (Data == null)
                continue;
            if (Data.m_ItemType == type)
            {
                return Data;
            }

        }
        return null;
    }
    public int GetBaseLoveValue()
    {
        return m_BaseLoveValue;
    }

    public int GetFeverMax()
    {
        return m_FeverMax;
    }

    /// <summary>
    /// Walks the tables whose coin range holds coinmax (lower bound inclusive, upper exclusive),
    /// and within each walks the bands in order, returning on the first band that matches; RANK_MAX
    /// comes back when nothing does. With bands {0,100}, {100,200}, {200,-1}, a score of 150 misses
    /// the first, falls in the second and gives RANK_2STAR.
    /// </summary>
    public CSGlobalDefineScript.STARRNAK_TYPE GetRank(int score, int coinmax)
    {
        CSGlobalDefineScript.STARRNAK_TYPE rank = CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX;
        foreach (CSDataBaseScript.CSScoreRankTable tablelist in m_RankTableArray)
        {
            if (tablelist == null)
                continue;
            if (tablelist.m_CoinCountMin <= coinmax && tablelist.m_CoinCountMax > coinmax)
            {
                foreach (CSDataBaseScript.CSScoreRankRange rankrange in tablelist.m_RankTable)
                {
                    // This check comes first, so a band {0,-1} counts as the top band and gives 3
                    // stars for any score of 0 or more.
                    if (rankrange.m_UpperLimit == -1)
                    {
                        if (score >= rankrange.m_LowerLimit)
                        {
                            rank = CSGlobalDefineScript.STARRNAK_TYPE.RANK_3STAR;
                        }
                    }
                    else if (rankrange.m_LowerLimit == 0)
                    {
                        // Bottom band: scores below the upper limit, such as 99 for {0,100}, give
                        // one star.
                        if (score < rankrange.m_UpperLimit)
                        {
                            rank = CSGlobalDefineScript.STARRNAK_TYPE.RANK_1STAR;
                        }
                    }
                    else
                    {
                        if (score >= rankrange.m_LowerLimit && score < rankrange.m_UpperLimit)
                        {
                            rank = CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR;
                        }
                    }

                    if (rank != CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX)
                    {
                        return rank;
                    }

                }


            }
        }
        return rank;

    }

}
