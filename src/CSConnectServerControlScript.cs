/*
 * Runs the server-connect screen. ConnectServer starts the sound, shows the connecting group,
 * resets the timer and flags, and asks the socket client to connect; ConnectSucceed and
 * ConnectFail set the result flags from outside. Update waits at least 3 s. On success it
 * downloads the announcement, then either fades to the Facebook panel when there is no access
 * token, or logs in to Facebook. On failure it shows the fail group. ChangeModule runs a fade, and
 * FadeInFinish switches to the stored module.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSConnectServerControlScript : MonoBehaviour 
{
    /// <summary>
    /// Seconds after ConnectServer before Update forces a failure while the connecting group is
    /// visible.
    /// </summary>
    public float m_CheckTime = 10.0f;

    public GameObject m_Connect;

    public GameObject m_FailGroup;

    //facebook panel
    public UIPanel m_FacebookPanel;

    public UIPanel m_ConnectPanel;

    //timer
    protected float m_Timer;

    /// <summary>
    /// Reset by ConnectServer. m_isConnecting gates the result handling in Update, which clears it
    /// so that handling runs once per attempt.
    /// </summary>
    private bool m_isConnecting;

    private bool m_isConnected;

    private bool m_isConnectFail;

    //呼叫次數(ConnectServerControlScript中定義)
    private static int m_callCount;

    /// <summary>
    /// Static, so a module chosen through ModuleType by other code outlives this object. It
    /// defaults to the main menu.
    /// </summary>
    protected static CSGlobalDefineScript.GAMEMODULE_TYPE m_ModuleType =
    CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE;

    public static CSGlobalDefineScript.GAMEMODULE_TYPE ModuleType
    {
        get { return CSConnectServerControlScript.m_ModuleType; }
        set { m_ModuleType = value; }
    }

    void Start()
    {
        m_FacebookPanel.gameObject.SetActiveRecursively(false);
        //連接server
        ConnectServer();
    }

    void Update()
    {
        // Timeout check. With the default 10 s and a start at Time.time 2.0, ConnectFail fires
        // from 12.0 on, as long as m_Connect is still active.
        if (m_Connect.active == true &&
            (Time.time - m_Timer) >= m_CheckTime)
        {
            ConnectFail();
        }

        // Uses a non-short-circuit &, so both sides are evaluated, with the same result. Even an
        // instant success waits until 3 s have passed.
        if (m_isConnecting == true & (Time.time - m_Timer) >= 3.0f)
        {
            if (m_isConnected == true)
            {
                //下載公告
                CSSaveDataScript.GetAnnounce();
				
				m_isConnecting = false;

                    //判斷access token 是否存在，是則直接登入facebook
                    string AccessToken = FacebookAndroid.getAccessToken();
                    // No stored token: the link type is set to 0, and the connect panel fades out
                    // over 0.5 s before the Facebook panel is shown.
                    if (string.IsNullOrEmpty(AccessToken))
                    {
                        CSFacebookEventHandler.Instance.m_Fblink_type = 0;
                        CSFunctionScript.BlendingToZero(m_ConnectPanel, "alpha", 0.5f, EaseType.EaseOutSine, ConnectFadeOutFinish);
                    }
                    else
                    {
                        Debug.Log("access token exist, login facebook.");
                        // Removing before adding keeps a single subscription. The work queue has
                        // the same order as the link button's.
                        CSFacebookEventHandler.Instance.OnLoginCompleted -= FacebookLoginCompleted;
                        CSFacebookEventHandler.Instance.OnLoginCompleted += FacebookLoginCompleted;
                        FacebookAndroid.init(true);
                        CSFacebookEventHandler.Instance.m_workQueue = new int[] { 
                            (int)CSFacebookEventHandler.FB_METHOD.FB_GETFRIENDSCORE, 
                            (int)CSFacebookEventHandler.FB_METHOD.FB_LOGIN, 
                            (int)CSFacebookEventHandler.FB_METHOD.FB_GETUID   
                        };
                        CSFacebookEventHandler.Instance.RunWorkQueue();
                    }
            }

            // Failure shows the retry group and stops the connecting sound.
            if (m_isConnectFail == true)
            {
                m_isConnecting = false;

                m_Connect.SetActiveRecursively(false);

                m_FailGroup.SetActiveRecursively(true);
				
				this.audio.Stop();
            }
        }	
    }

    /// <summary>
    /// Same handling as the link button: login moves on, and the friend-score result fetches the
    /// picture and rank, then unsubscribes.
    /// </summary>
    private void FacebookLoginCompleted(CSFacebookEventHandler.FB_METHOD currentWork)
    {
        switch (currentWork)
        {
            case CSFacebookEventHandler.FB_METHOD.FB_LOGIN:
                Debug.Log("Facebook Login Completed");
                ChangeModule();
                break;

            case CSFacebookEventHandler.FB_METHOD.FB_GETFRIENDSCORE:
                CSFacebookEventHandler.Instance.GetMePicture();
                CSSaveDataScript.GetRank();
                //facebook登入取得朋友分數後，可進入遊戲中，把接收facebook url的Botton傳訊關閉
                CSFacebookEventHandler.Instance.OnLoginCompleted -= FacebookLoginCompleted;
                break;
        }
    }

    //連接連線我動畫完成
    private void ConnectFadeOutFinish()
    {
        // Swaps panels once the connect panel has faded out, then fades the Facebook panel in from
        // its current alpha.
        m_ConnectPanel.gameObject.SetActiveRecursively(false);
        m_FacebookPanel.gameObject.SetActiveRecursively(true);
        
        CSFunctionScript.BlendingToOne(m_FacebookPanel, "alpha", 0.5f, EaseType.EaseOutSine, null);
    }

    /// <summary>
    /// Called from Start and by the retry button. Resetting m_Timer restarts both the 3 s wait and
    /// the timeout window.
    /// </summary>
    public void ConnectServer()
    {
		this.audio.Play();
		
        m_Connect.SetActiveRecursively(true);

        m_FailGroup.SetActiveRecursively(false);

        m_Timer = Time.time;

        m_isConnecting = true;

        m_isConnected = false;

        m_isConnectFail = false;

        CSSocketClient.Instance.ConnectTo();
    }

    /// <summary>
    /// Ignored while any fade is running, so repeated clicks during a fade change nothing.
    /// m_callCount counts only accepted calls.
    /// </summary>
    public void ChangeModule()
    {
        //如果在淡入淡出的過程中則不能按
        if (CSFadeUIScript.FadeType == CSFadeUIScript.FADE_TYPE.FADE_NONE)
        {
			m_callCount++;

            CSFadeUIScript.Instance.SetActiveRecursively(true);
            //呼叫淡入過程中的進度條
            CSFadeUIScript.CallFadeIn(FadeInFinish, 1.0f);
        }
        
    }

    public void ConnectFail()
    {
        m_isConnectFail = true;
    }

    public void ConnectSucceed()
    {
        m_isConnected = true;
    }

    //淡入動畫結束後
    private void FadeInFinish()
    {
		// m_callCount is static and persists across instances, so every accepted call after the
		// first (count 2, 3, …) also calls SetOpenStageMenu.
		if(m_callCount > 1)
		{
	        CSMainMenuControlScript.SetOpenStageMenu();
		}
        //如果為遊戲室模組
        if (m_ModuleType == CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE)
        {
            //根據是否時光交替了，而有不同的模組切換
            if (CSItemOverControlScript.IsItemOver() == CSItemOverControlScript.ITEMOVER_TYPE.ITEMBOTHHAVE)
            {
                CSModuleSystemInterface.Instance.ChangeModule((int)m_ModuleType);
            }
            else
            {
                CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.ITEMOVER_MODULE);
            }
        }
        else
        {
            CSModuleSystemInterface.Instance.ChangeModule((int)m_ModuleType);
        }

        //刪除讀取畫面事件
        CSFadeUIScript.DestoryFadeInAction(FadeInFinish);

        CSFadeUIScript.CallFadeOut(null, 0.5f);
    }
}
