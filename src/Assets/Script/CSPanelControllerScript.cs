/*
 * Creates, places, fades and destroys the game's UI panels under one attach root, loading each
 * prefab from Resources as "UI/" plus a configured name. The static entry points forward to the
 * instance stored in m_This, so a controller must have run Awake before any of them is called. Sub
 * panels go through LoadPanelCallFadeIn, which keeps one current panel in a static field and lets
 * Update fade the new panel in after the old one's fade-out delay. Fixed panels go through
 * LoadPanel and DestroyPanel, with one field per panel type. Backgrounds, accessory buttons,
 * notifications and the reconnect panel have their own helpers and depth offsets.
 */
using UnityEngine;

public class CSPanelControllerScript : MonoBehaviour {

    /// <summary>
    /// 選單種類
    /// </summary>
	public enum MENU_TYPE
    {
        /// <summary>
        /// Only stored and returned through MenuType; no method in this class branches on it.
        /// </summary>
        NONE = 0,   //無
        MAIN_MENU,  //主選單
        CREDIT_MENU,//授權選單
        THEME_MENU, //場景選單
        LEVEL_MENU, //人物選單
        SELECT_MENU,//選擇人物選單 
        STORE_MENU, //商城選單

    }

    /// <summary>
    /// Parent for every panel created here. Awake and Start zero its local position. Each panel's
    /// local z offset is measured from it: 0 for sub panels, 50 for fixed panels, 70 for the logo
    /// background, 100 for the menu background, 10 for accessory buttons, and -20 for notifications
    /// and the reconnect panel.
    /// </summary>
    public GameObject m_AttachRoot;     //上級物件

    //各面板名稱
    public string m_MainMenuPanelName;              //主選單面板名稱
    /// <summary>
    /// Each name is a prefab path under Resources/UI. If the name doesn't match a prefab,
    /// Resources.Load returns null and Unity's Instantiate then throws on the null prefab.
    /// </summary>
    public string m_LogoPanelName;                  //遊戲LOGO面板名稱
    public string m_HUDName;                        //HUD面板名稱
    public string m_UICapturePanelName;             //拍完照面板名稱
    public string m_ResultPanelName;                //結果面板名稱
    public string m_FailPanelName;                  //失敗面板名稱
    public string m_SettingPanelName;               //設定面板名稱
    public string m_MissionPanelName;               //訂閱面板名稱
    public string m_CreditPanelName;                //感謝面板名稱
    public string m_BikiniStorePanelName;           //商城面板名稱
    public string m_SwimringStorePanelName;         //泳圈建立面板名稱
    public string m_ItemStorePanelName;             //道具商店面板名稱
    public string m_RefereePanelName;               //徵人面板名稱
    public string m_ConnectServerPanelName;         //伺服器連結面板名稱
    public string m_IAPPanelName;                   //IAP面板名稱
    public string m_TutorialName;                   //遊戲教學面板名稱
    public string m_TutorialHintName;               //遊戲教學面板名稱
    public string m_LoginRewardName;                //登入獎勵面板名
    public string m_CollectPanelName;               //集點卡名稱
    public string m_NotificationName;               //提示訊息名稱
    public string m_FacebookPanelName;              //分享特效面板名稱
    public string m_TakePictureTutorialPanelName;   //拍張照教學面板名稱
    public string m_IAPCoinPanelName;               //IAP金幣面板名稱
    public string m_ItemOverPanelName;              //遊戲結束主面板名稱

    /// <summary>
    /// Set by LoadPanel and read by DestroyPanel and ReturnPanel; each field holds only the latest
    /// instance of its type.
    /// </summary>
    protected GameObject m_MainMenuPanelInstance = null;            //主選單實體
    protected GameObject m_LogoPanelInstance = null;                //GameLogo實體
    protected GameObject m_HUDInstance = null;                      //HUD實體
    protected GameObject m_UICapturePanelInstance = null;           //拍完照面板實體
    protected GameObject m_ResultPanelInstance = null;              //結果面板實體
    protected GameObject m_FailPanelInstance = null;                //失敗面板實體
    protected GameObject m_GameLogoBGInstance = null;               //GameLogo的背景實體
    protected GameObject m_GameMenuBGInstance = null;               //主選單的背景實體
    protected GameObject m_AccessoryButtonPanelInstance = null;     //飾品按鈕面板實體
    protected GameObject m_ConnectServerPanelInstance = null;       //伺服器面板實體
    protected GameObject m_NotificationPanelInstance = null;        //提示訊息面板實體
    protected GameObject m_TakePictureTutorialPanelInstance = null; //拍張照教學面板實體
    protected GameObject m_ItemOverPanelInstance = null;            //遊戲結束主面板

    /// <summary>
    /// A public field assigned from outside this class; DestroyTutorialPanel destroys it and clears
    /// it.
    /// </summary>
    public GameObject m_TutorialPanel;                              //教學面板實體

    /// <summary>
    /// Static, so every caller of the static API sees the same sub panel; LoadPanelCallFadeIn
    /// replaces it and CallFadeOut clears it.
    /// </summary>
    protected static GameObject m_CurrentPanel = null;          //當前面板
    /// <summary>
    /// Only stored and returned through IsMenuFading; no method here reads it.
    /// </summary>
    protected static bool m_IsMenuFading = false;               //是否淡出
    protected static MENU_TYPE m_MenuType = MENU_TYPE.NONE;     //選單種類

    /// <summary>
    /// Set when the old sub panel is told to fade out while a new one replaces it; Update clears it
    /// once the wait has passed.
    /// </summary>
    protected bool m_IsSubPanelFadeOut = false; //子面板是否淡出
    protected float m_Timer = 0f;   //計時器
    /// <summary>
    /// Seconds between the old sub panel's FadeOut and the new one's FadeIn, measured against
    /// Time.time from m_Timer.
    /// </summary>
    protected float m_DeltaTime = 0.25f;    //延遲時間

    /// <summary>
    /// 當前子面板
    /// </summary>
    /// <value>The current panel.</value>
    public static GameObject CurrentPanel
    {
        get {

            return m_CurrentPanel;
        }
    }

    /// <summary>
    /// 選單面板是否淡出
    /// </summary>
    /// <value><c>true</c> if this instance is menu fading; otherwise, <c>false</c>.</value>
    public static bool IsMenuFading
    {
        set {

            m_IsMenuFading = value;
        }

        get {

            return m_IsMenuFading;
        }
    }

    /// <summary>
    /// 選單種類
    /// </summary>
    /// <value>The type of the menu.</value>
    public static MENU_TYPE MenuType
    {
        set {

            m_MenuType = value;
        }

        get {

            return m_MenuType;
        }
    }

    /// <summary>
    /// The m_this.
    /// </summary>
    protected static CSPanelControllerScript m_This = null;

    /// <summary>
    /// 啟動時初始化設定
    /// </summary>
    void Awake()
    {
        // Every static method dereferences m_This, so calling one before any controller has run
        // Awake throws a NullReferenceException. With several controllers, the last one to run
        // Awake or Start wins.
        m_This = this;
        m_CurrentPanel = null;

        //attach root正規化
        m_AttachRoot.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 開始時初始化設定
    /// </summary>
	void Start () {

        // Start repeats the Awake reset, so a sub panel registered between this object's Awake and
        // Start stops being tracked here.
        m_This = this;
        m_CurrentPanel = null;

        //attach root正規化
        m_AttachRoot.transform.localPosition = Vector3.zero;
	}

    /// <summary>
    /// 子面板淡出後通知新面板淡入
    /// </summary>
    void Update()
    {
        // Example: the old panel gets FadeOut at Time.time 3.00, so m_Timer is 3.00. Frames at
        // 3.10 and 3.20 do nothing, and the first frame at or after 3.25 sends FadeIn to the panel
        // that replaced it.
        if (m_IsSubPanelFadeOut == true) {

            if ((Time.time - m_Timer) >= m_DeltaTime) {

                //子面板淡入
                if (m_CurrentPanel != null) {

                    // The current panel may have been cleared by CallFadeOut during the wait. In
                    // that case nothing fades in, but the flag is still reset below.
                    m_CurrentPanel.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
                }
                m_IsSubPanelFadeOut = false;
            }
        }
    }

    /// <summary>
    /// 載入面板並通知淡入
    /// </summary>
    void LoadPanelCallFadeIn(CSGlobalDefineScript.PANEL_TYPE type)
    {
        string panelName = string.Empty;    //面板名稱
        string resourceReference = string.Empty;    //資料來源路徑
        GameObject resource = null;                 //暫存資料來源

        // Only the sub panel types listed here map to a name; fixed panel types go through
        // LoadPanel. ITEMOVER_PANEL is the one type mapped both here and in LoadPanel.
        switch (type) {

            case CSGlobalDefineScript.PANEL_TYPE.SETTING_PANEL:
                panelName = m_SettingPanelName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.MISSION_PANEL:
                panelName = m_MissionPanelName;
            break;
            
            case CSGlobalDefineScript.PANEL_TYPE.CREDIT_PANEL:
                panelName = m_CreditPanelName;
            break;
            
            case CSGlobalDefineScript.PANEL_TYPE.BIKINISTORE_PANEL:
                panelName = m_BikiniStorePanelName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.SWIMRINGSTORE_PANEL:
                panelName = m_SwimringStorePanelName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.ITEMSTORE_PANEL:
                panelName = m_ItemStorePanelName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.REFEREE_PANEL:
                panelName = m_RefereePanelName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.IAP_PANEL:
                panelName = m_IAPPanelName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.TUTORIAL_PANEL:
                panelName = m_TutorialName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.TUTORIALHINT_PANEL:
                panelName = m_TutorialHintName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.LOGINREWARD_PANEL:
                panelName = m_LoginRewardName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.COLLECT_PANEL:
                panelName = m_CollectPanelName;
                break;
            
            case CSGlobalDefineScript.PANEL_TYPE.FACEBOOK_PANEL:
                panelName = m_FacebookPanelName;
                break;

            case CSGlobalDefineScript.PANEL_TYPE.IAPCOIN_PANEL:
                panelName = m_IAPCoinPanelName;
                break;

            case CSGlobalDefineScript.PANEL_TYPE.ITEMOVER_PANEL:
                panelName = m_ItemOverPanelName;
                break;

        }

        //檢查要更換的面板是否為同一個
        if (m_CurrentPanel != null && m_CurrentPanel.name.Contains(panelName) == true) {

            // Instantiated objects are named after their prefab with "(Clone)" appended, so a
            // prefab named P gives P(Clone). The substring test therefore finds an open panel of
            // the same prefab and returns without reloading or fading anything.
            return;
        }

        resourceReference = "UI/" + panelName;

        if (m_CurrentPanel != null) {

            //子面板淡出
            m_CurrentPanel.SendMessage("FadeOut", SendMessageOptions.DontRequireReceiver);
            // The old panel is only told to fade out, not destroyed, and no reference to it
            // remains after the assignment below. The flag and timer let Update fade the new panel
            // in m_DeltaTime later.
            m_IsSubPanelFadeOut = true;
            m_Timer = Time.time;
        }

        resource = Resources.Load(resourceReference, typeof(GameObject)) as GameObject;

        // Instantiate places the panel at the world origin; the parent and local values set next
        // move it to the attach root's origin with unit scale.
        GameObject panelInstance = Instantiate(resource, Vector3.zero, Quaternion.identity) as GameObject;

        if (panelInstance != null) {

            panelInstance.transform.parent = m_AttachRoot.transform;
            panelInstance.transform.localPosition = Vector3.zero;
            panelInstance.transform.localScale = Vector3.one;

            //檢查當前面板是否為空
            //若為空直接通知淡入
            if (m_CurrentPanel == null) {

                // With no previous panel there is nothing to wait for, so the new panel fades in
                // at once. Otherwise Update sends FadeIn after the delay.
                panelInstance.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
            }

            m_CurrentPanel = panelInstance;
        }

        else {

            // When no instance was produced, no current panel is kept, so the next ShowSubPanel
            // fades its panel in immediately.
            m_CurrentPanel = null;
        }

        resource = null;
    }

    /// <summary>
    /// 載入面板
    /// </summary>
    void LoadPanel(CSGlobalDefineScript.PANEL_TYPE type)
    {
        // Without an attach root nothing is loaded, and the stored instance for the type is left
        // as it was.
        if (m_AttachRoot == null) {

            return;
        }

        string reference = string.Empty;

        switch (type) {

            case CSGlobalDefineScript.PANEL_TYPE.MAINMENU_PANEL:
                reference = "UI/" + m_MainMenuPanelName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.LOGO_PANEL:
                reference = "UI/" + m_LogoPanelName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.HUD:
                reference = "UI/" + m_HUDName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.CAPTURE_PANEL:
                reference = "UI/" + m_UICapturePanelName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.RESULT_PANEL:
                reference = "UI/" + m_ResultPanelName;
            break;
            
            case CSGlobalDefineScript.PANEL_TYPE.FAIL_PANEL:
                reference = "UI/" + m_FailPanelName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.CONNECTSERVER_PANEL:
                reference = "UI/" + m_ConnectServerPanelName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.TAKEPICTURETUTORIAL_PANEL:
                reference = "UI/" + m_TakePictureTutorialPanelName;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.ITEMOVER_PANEL:
                reference = "UI/" + m_ItemOverPanelName;
            break;

        }

        GameObject resource = Resources.Load(reference, typeof(GameObject)) as GameObject;

        GameObject panelInstance = Instantiate(
                resource, Vector3.zero, Quaternion.identity) as GameObject;

        if (panelInstance != null) {

            panelInstance.transform.parent = m_AttachRoot.transform;
            // Fixed panels sit 50 units along the root's local z, apart from sub panels at 0 and
            // the backgrounds at 70 and 100.
            panelInstance.transform.localPosition = Vector3.forward * 50f;
            panelInstance.transform.localScale = Vector3.one;
            
        }

        resource = null;

        // Storing the instance per type is what lets DestroyPanel find it later. A second Show of
        // the same type overwrites the field, so only the newest instance can then be destroyed
        // through it.
        switch (type) {
            
            case CSGlobalDefineScript.PANEL_TYPE.MAINMENU_PANEL:
                m_MainMenuPanelInstance = panelInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.LOGO_PANEL:
                m_LogoPanelInstance = panelInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.HUD:
                m_HUDInstance = panelInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.CAPTURE_PANEL:
                m_UICapturePanelInstance = panelInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.RESULT_PANEL:
                m_ResultPanelInstance = panelInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.FAIL_PANEL:
                m_FailPanelInstance = panelInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.CONNECTSERVER_PANEL:
                m_ConnectServerPanelInstance = panelInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.TAKEPICTURETUTORIAL_PANEL:
                m_TakePictureTutorialPanelInstance = panelInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.ITEMOVER_PANEL:
                m_ItemOverPanelInstance = panelInstance;
            break;
        }
    }

    /// <summary>
    /// 刪除面板
    /// </summary>
    void DestroyPanel(CSGlobalDefineScript.PANEL_TYPE type)
    {

        GameObject panel = null;

        // Maps the same types as LoadPanel. Any type with no case leaves panel null, and the
        // method returns at the check below.
        switch (type) {

            case CSGlobalDefineScript.PANEL_TYPE.MAINMENU_PANEL:
                panel = m_MainMenuPanelInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.LOGO_PANEL:
                panel = m_LogoPanelInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.HUD:
                panel = m_HUDInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.CAPTURE_PANEL:
                panel = m_UICapturePanelInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.RESULT_PANEL:
                panel = m_ResultPanelInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.FAIL_PANEL:
                panel = m_FailPanelInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.CONNECTSERVER_PANEL:
                panel = m_ConnectServerPanelInstance;
            break;

            case CSGlobalDefineScript.PANEL_TYPE.ITEMOVER_PANEL:
                panel = m_ItemOverPanelInstance;
                break;

            case CSGlobalDefineScript.PANEL_TYPE.TAKEPICTURETUTORIAL_PANEL:
                panel = m_TakePictureTutorialPanelInstance;
                break;
        }

        if (panel == null) {

            return;
        }

        // The field is not cleared. Once Unity has carried out the destroy, its overloaded ==
        // makes the field compare equal to null, so a later Hide of the same type returns at the
        // check above.
        Destroy(panel);
        // Runs after every successful destroy, so each Hide call also pays for an unused-asset
        // unload pass and a full garbage collection.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// 子面板淡出
    /// </summary>
    void CallFadeOut()
    {
        if (m_CurrentPanel != null) {

            m_CurrentPanel.SendMessage("FadeOut", SendMessageOptions.DontRequireReceiver);
            // Clearing the panel without setting m_IsSubPanelFadeOut means the next ShowSubPanel
            // sees no current panel and fades its panel in at once, while this one is still fading
            // out.
            m_CurrentPanel = null;
        } 
    }

    /// <summary>
    /// The return panel.
    /// </summary>
    GameObject ReturnPanel(CSGlobalDefineScript.PANEL_TYPE type)
    {

        // Only the capture and fail panels can be fetched; every other type returns null even when
        // that panel is open.
        switch (type) {

            case CSGlobalDefineScript.PANEL_TYPE.CAPTURE_PANEL:

                return m_UICapturePanelInstance;

            case CSGlobalDefineScript.PANEL_TYPE.FAIL_PANEL:

                return m_FailPanelInstance;

        }

        return null;
    }

    /// <summary>
    /// 顯示GameLogo的背景
    /// </summary>
    void ShowGameLogoBG2()
    {
        if (m_GameLogoBGInstance != null) {

            // A previous background is destroyed outright, even one still fading in. After
            // HideGameLogoBG2 the field is null, so a background that is fading out is left alone.
            Destroy(m_GameLogoBGInstance);
        }

        GameObject resource = Resources.Load("UI/GameLogoBG", typeof(GameObject)) as GameObject;

        m_GameLogoBGInstance = Instantiate(
            resource, Vector3.zero, Quaternion.identity) as GameObject;

        if (m_GameLogoBGInstance != null) {

            m_GameLogoBGInstance.transform.parent = m_AttachRoot.transform;
            m_GameLogoBGInstance.transform.localPosition = Vector3.forward * 70f;
            m_GameLogoBGInstance.transform.localScale = Vector3.one;
        }

        // Sent without DontRequireReceiver, so the GameLogoBG prefab needs a FadeIn receiver or
        // Unity logs an error.
        m_GameLogoBGInstance.SendMessage("FadeIn");
    }

    /// <summary>
    /// 隱藏GameLogo的背景
    /// </summary>
    void HideGameLogoBG2()
    {
        if (m_GameLogoBGInstance != null) {

            m_GameLogoBGInstance.SendMessage("FadeOut");
            // The reference is dropped without Destroy, so removing the faded object is left to
            // its FadeOut handler, and the next Show will not touch it.
            m_GameLogoBGInstance = null;
        }
    }

    /// <summary>
    /// 顯示飾品按鈕面板
    /// </summary>
    void ShowAccessoryButtonPanel2()
    {
        if (m_AccessoryButtonPanelInstance != null) {

            Destroy(m_AccessoryButtonPanelInstance);
        }

        GameObject resource = Resources.Load(
            "UI/AccessoryButtonPanel", typeof(GameObject)) as GameObject;

        m_AccessoryButtonPanelInstance = Instantiate(
            resource, Vector3.zero, Quaternion.identity) as GameObject;

        if (m_AccessoryButtonPanelInstance != null) {

            m_AccessoryButtonPanelInstance.transform.parent = m_AttachRoot.transform;
            // Depth 10, between sub panels at 0 and fixed panels at 50.
            m_AccessoryButtonPanelInstance.transform.localPosition = Vector3.forward * 10f;
            m_AccessoryButtonPanelInstance.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 隱藏飾品按鈕面板
    /// </summary>
    void HideAccessoryButtonPanel2()
    {
        if (m_AccessoryButtonPanelInstance != null) {

            Destroy(m_AccessoryButtonPanelInstance);
            m_AccessoryButtonPanelInstance = null;
        }
    }

    /// <summary>
    /// 顯示提示訊息
    /// </summary>
    GameObject ShowNotificationPanel2()
    {
        //讀取資源
        GameObject resource = Resources.Load("UI/NotificationPanel", typeof(GameObject)) as GameObject;

        // Each call creates a new, untracked instance at depth -20. The caller receives it and
        // sends it Show with the message, as CheckCoinEnoughToBuySomething does.
        GameObject notificationPanel = Instantiate(
                resource, Vector3.zero, Quaternion.identity) as GameObject;

        if (notificationPanel != null) {

            notificationPanel.transform.parent = m_AttachRoot.transform;
            notificationPanel.transform.localPosition = Vector3.forward * -20f;
            notificationPanel.transform.localScale = Vector3.one;
        }

        return notificationPanel;
    }

    /// <summary>
    /// 顯示背景面板2
    /// </summary>
    void ShowGameMenuBG2()
    {
        if (m_GameMenuBGInstance != null) {

            Destroy(m_GameMenuBGInstance);
        }

        //讀取資源
        GameObject resource = Resources.Load("UI/GameMenuBG", typeof(GameObject)) as GameObject;

        m_GameMenuBGInstance = Instantiate(
                resource, Vector3.zero, Quaternion.identity) as GameObject;

        if (m_GameMenuBGInstance != null) {

            m_GameMenuBGInstance.transform.parent = m_AttachRoot.transform;
            // Depth 100, the largest offset set by this class.
            m_GameMenuBGInstance.transform.localPosition = Vector3.forward * 100f;
            m_GameMenuBGInstance.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 隱藏背景面板
    /// </summary>
    void HideGameMenuBG2()
    {
        if (m_GameMenuBGInstance != null) {

            Destroy(m_GameMenuBGInstance);
            m_GameMenuBGInstance = null;
        }
    }

    /// <summary>
    /// 顯示重新連接伺服器面板
    /// </summary>
    CSReConnectServerScript ShowReConnentServerPanel2()
    {
        //讀取資源
        GameObject resource = Resources.Load("UI/ReConnectServerPanel", typeof(GameObject)) as GameObject;

        GameObject obj = Instantiate(
                resource, Vector3.zero, Quaternion.identity) as GameObject;

        if (obj != null) {

            obj.transform.parent = m_AttachRoot.transform;
            obj.transform.localPosition = Vector3.forward * -20f;
            obj.transform.localScale = Vector3.one;
            // Returns the reconnect script on the new panel, or null if the prefab has none; as
            // with notifications, the instance is not tracked here.
            return obj.GetComponent<CSReConnectServerScript>();
        }

        return null;
    }

    /// <summary>
    /// 取得目前的面板
    /// </summary>
    /// <returns>The current panel.</returns>
    public static GameObject GetCurrentPanel ()
    {
        return CurrentPanel;
    }

    /// <summary>
    /// 顯示子面板
    /// </summary>
    public static void ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE type)
    {
        // This and the static entry points below all forward through m_This, so they need a
        // controller that has run Awake.
        m_This.LoadPanelCallFadeIn(type);
    }

    /// <summary>
    /// 隱藏子面板
    /// </summary>
    public static void HideSubPanel()
    {
        // Fades out the current sub panel and forgets it without destroying it; see CallFadeOut.
        m_This.CallFadeOut();
    }

    /// <summary>
    /// 顯示主選單
    /// </summary>
    public static void ShowMainMenu()
    {
        m_This.LoadPanel(CSGlobalDefineScript.PANEL_TYPE.MAINMENU_PANEL);
    }

    /// <summary>
    /// 隱藏主選單
    /// </summary>
    public static void HideMainMenu()
    {
        m_This.DestroyPanel(CSGlobalDefineScript.PANEL_TYPE.MAINMENU_PANEL);
    }

    /// <summary>
    /// 顯示GameLogo
    /// </summary>
    public static void ShowLogo()
    {
        m_This.LoadPanel(CSGlobalDefineScript.PANEL_TYPE.LOGO_PANEL);
    }

    /// <summary>
    /// 隱藏GameLogo
    /// </summary>
    public static void HideLogo()
    {
        m_This.DestroyPanel(CSGlobalDefineScript.PANEL_TYPE.LOGO_PANEL);
    }

    /// <summary>
    /// 顯示HUD
    /// </summary>
    public static void ShowHUD()
    {
        m_This.LoadPanel(CSGlobalDefineScript.PANEL_TYPE.HUD);
    }

    /// <summary>
    /// 隱藏HUD
    /// </summary>
    public static void HideHUD()
    {
        m_This.DestroyPanel(CSGlobalDefineScript.PANEL_TYPE.HUD);
    }

    /// <summary>
    /// 顯示拍照面板(拍完照後)
    /// </summary>
    public static void ShowCapture()
    {
        m_This.LoadPanel(CSGlobalDefineScript.PANEL_TYPE.CAPTURE_PANEL);
    }

    /// <summary>
    /// 隱藏拍照面板
    /// </summary>
    public static void HideCapture()
    {
        m_This.DestroyPanel(CSGlobalDefineScript.PANEL_TYPE.CAPTURE_PANEL);
    }

    /// <summary>
    /// 顯示結果面板
    /// </summary>
    public static void ShowResult()
    {
        m_This.LoadPanel(CSGlobalDefineScript.PANEL_TYPE.RESULT_PANEL);
    }
    
    /// <summary>
    /// 隱藏結果面板
    /// </summary>
    public static void HideResult()
    {
        m_This.DestroyPanel(CSGlobalDefineScript.PANEL_TYPE.RESULT_PANEL);
    }

    /// <summary>
    /// 顯示失敗面板
    /// </summary>
    public static void ShowFail()
    {
        m_This.LoadPanel(CSGlobalDefineScript.PANEL_TYPE.FAIL_PANEL);
    }

    /// <summary>
    /// 隱藏失敗面板
    /// </summary>
    public static void HideFail()
    {
        m_This.DestroyPanel(CSGlobalDefineScript.PANEL_TYPE.FAIL_PANEL);
    }
    
    /// <summary>
    /// 顯示伺服器面板
    /// </summary>
    public static void ShowConnectServer()
    {
        m_This.LoadPanel(CSGlobalDefineScript.PANEL_TYPE.CONNECTSERVER_PANEL);
    }
    
    /// <summary>
    /// 隱藏伺服器面板
    /// </summary>
    public static void HideConnectServer()
    {
        m_This.DestroyPanel(CSGlobalDefineScript.PANEL_TYPE.CONNECTSERVER_PANEL);
    }

    /// <summary>
    /// ITEMOVER_PANEL is also a sub panel type in LoadPanelCallFadeIn. This path instead keeps it
    /// in m_ItemOverPanelInstance at depth 50, and HideItemOver destroys only the instance made by
    /// this path.
    /// </summary>
    public static void ShowItemOver()
    {
        m_This.LoadPanel(CSGlobalDefineScript.PANEL_TYPE.ITEMOVER_PANEL);
    }

    public static void HideItemOver()
    {
        m_This.DestroyPanel(CSGlobalDefineScript.PANEL_TYPE.ITEMOVER_PANEL);
    }

    /// <summary>
    /// 取得面板
    /// </summary>
    public static GameObject GetPanel(CSGlobalDefineScript.PANEL_TYPE type)
    {
        // Only capture and fail panels are returned; see ReturnPanel.
        return m_This.ReturnPanel(type);
    }

    /// <summary>
    /// 顯示GameLogo的背景
    /// </summary>
    public static void ShowGameLogoBG()
    {
        m_This.ShowGameLogoBG2();
    }

    /// <summary>
    /// 隱藏GameLogo的背景
    /// </summary>
    public static void HideGameLogoBG()
    {
        m_This.HideGameLogoBG2();
    }

    /// <summary>
    /// 顯示背景面板
    /// </summary>
    public static void ShowGameMenuBG()
    {
        m_This.ShowGameMenuBG2();
    }

    /// <summary>
    /// 隱藏背景面板
    /// </summary>
    public static void HideGameMenuBG()
    {
        m_This.HideGameMenuBG2();
    }

    /// <summary>
    /// 顯示飾品按鈕面板
    /// </summary>
    public static void ShowAccessoryButtonPanel()
    {
        m_This.ShowAccessoryButtonPanel2();
    }

    /// <summary>
    /// 隱藏飾品按鈕面板
    /// </summary>
    public static void HideAccessoryButtonPanel()
    {
        m_This.HideAccessoryButtonPanel2();
    }

    /// <summary>
    /// 顯示訊息
    /// </summary>
    public static GameObject ShowNotification()
    {
        // Returns the new notification so the caller can send it a message; each call adds another
        // instance under the attach root.
        return m_This.ShowNotificationPanel2();
    }

    /// <summary>
    /// 顯示拍照教學面板
    /// </summary>
    public static void ShowTakePictureTutorial()
    {
        m_This.LoadPanel(CSGlobalDefineScript.PANEL_TYPE.TAKEPICTURETUTORIAL_PANEL);
    }

    /// <summary>
    /// 隱藏拍照教學面板
    /// </summary>
    public static void HideTakePictureTutorial()
    {
        m_This.DestroyPanel(CSGlobalDefineScript.PANEL_TYPE.TAKEPICTURETUTORIAL_PANEL);
    }

    /// <summary>
    /// 顯示重新連接伺服器面板
    /// </summary>
    public static CSReConnectServerScript ShowReConnentServerPanel()
    {
        return m_This.ShowReConnentServerPanel2();
    }

    /// <summary>
    /// 檢查金幣不夠的情況
    /// </summary>
    public static bool CheckCoinEnoughToBuySomething(int price, bool ischildhood)
    {
        if (ischildhood == true) {

            // The check is strict, so a balance equal to the price passes. Example: a price of 100
            // with 80 childhood coins opens the IAP panel, shows string 491 and returns false;
            // with 100 coins it returns true.
            if (CSSaveDataScript.m_TotalChildhoodCoins < price) {

                //跳轉商店
                ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.IAP_PANEL);

                //顯示提示
                GameObject notification = ShowNotification();
                notification.SendMessage("Show", CSStringTableManagerScript.GetString(491), SendMessageOptions.DontRequireReceiver);

                return false;
            }
        }

        else {

            // Regular coins lead to the coin store panel and string 490 instead. Neither branch
            // deducts coins; a true result only means the balance covers the price.
            if (CSSaveDataScript.m_TotalCoins < price) {
                
                //跳轉商店
                ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.IAPCOIN_PANEL);

                //顯示提示
                GameObject notification = ShowNotification();
                notification.SendMessage("Show", CSStringTableManagerScript.GetString(490), SendMessageOptions.DontRequireReceiver);

                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 刪除教學面板
    /// </summary>
    public static void DestroyTutorialPanel()
    {
        // Reached through m_This because this method is static; the field is cleared so a second
        // call does nothing.
        if (m_This.m_TutorialPanel != null) {
            
            Destroy(m_This.m_TutorialPanel);
            m_This.m_TutorialPanel = null;
        }
    }
}
