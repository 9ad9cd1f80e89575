/*
 * Switches the game into a photo-capture phase and back out again. DoFirstRun computes a finish
 * score from the coin and time rates and flags the run as having entered capture. It then shows
 * and resets the capture UI, clears the stored screenshots, loads the capture scene, and positions
 * the character and main camera for the shot. DoLastRun hides the UI, returns the follow camera to
 * ready mode, destroys the screenshot camera child and restores the field of view. FadeInFinish
 * hands control to the result module.
 */
using UnityEngine;

/// <summary>
/// 场景截图模块脚本
/// </summary>
public class CSScreenShotModuleScript : CSModuleBaseScript
{
    #region 成员属性
	/// <summary>
	/// Static, so the score from the last DoFirstRun is shared by every instance and readable
	/// without a reference.
	/// </summary>
	public static float m_FinishScore = 0;

	//The multiply rate of (coins, time)
	public Vector2 m_FinishScoreMultiply = new Vector2(0.4f, 0.6f);

    /// <summary>
    /// 截图摄像机
    /// </summary>
    public GameObject m_ScreenShotCamera;

    /// <summary>
    /// 摄像机实例
    /// </summary>
    protected GameObject m_ScreenShotCameraInstance;

    /// <summary>
    /// 截图UIRoot
    /// </summary>
    protected GameObject m_CameraShotUIRoot;

    /// <summary>
    /// 截图UI纹理
    /// </summary>
    protected UITexture m_ScreenShotUITexture;

    /// <summary>
    /// 角色管理脚本
    /// </summary>
    protected CSAngelScript m_AngelScript;

    /// <summary>
    /// 场景管理对象
    /// </summary>
    protected GameObject m_SceneMaanger;

    /// <summary>
    /// 场景管理脚本
    /// </summary>
    protected CSSceneManagerScript m_SceneManagerScript;


    /// <summary>
    /// Child of the scene manager named CapturePoint, where the character is placed for the shot.
    /// </summary>
    protected Transform m_CapturePoint;

    #endregion

    #region 初始化函数
    /// <summary>
    /// 需要时间载入处理
    /// </summary>
	private void Awake()
	{
        // Lookup runs only when the field is empty; an object tagged SceneManager must exist or
        // the GetComponent call fails.
        if (m_SceneMaanger == null)
        {
            m_SceneMaanger = GameObject.FindGameObjectWithTag("SceneManager");
            m_SceneManagerScript = m_SceneMaanger.GetComponent<CSSceneManagerScript>();
        }
	}

    /// <summary>
    /// 初始化操作
    /// </summary>
    public override void Initial()
    {

    }

    /// <summary>
    /// 销毁函数
    /// </summary>
    public override void Destroy()
    {
    }

    /// <summary>
    /// 第一次执行的时候要做的动作
    /// </summary>
    public override void DoFirstRun()
    {
        #region Calculate Mojo
        m_AngelScript = GameObject.FindGameObjectWithTag("Angel").GetComponent<CSAngelScript>();

        float timeRate = CSSceneManagerScript.Instance.GetTimeRate(CSSaveDataScript.m_GameplayTime);
        float coinRate = CSSceneManagerScript.Instance.GetCoinRate(CSSaveDataScript.m_GameplayCoins);

        // Weighted sum using x for coins and y for time, e.g. coinRate 1 and timeRate 0.5 with the
        // default weights give 0.4 + 0.3 = 0.7.
        m_FinishScore = coinRate * m_FinishScoreMultiply.x + timeRate * m_FinishScoreMultiply.y;
        #endregion

        CSHUDScript.m_GameplayFever = true;	//这一局进入了拍照
        if (m_CameraShotUIRoot == null)
        {
            m_CameraShotUIRoot = GameObject.FindGameObjectWithTag("CameraShotUIRoot");
        }

        m_CameraShotUIRoot.SetActiveRecursively(true);
        Transform cameraTransform = CSFunctionScript.GetChildByEquals(m_CameraShotUIRoot.transform, "Camera");
        CSCameraShotScript cameraShot = cameraTransform.GetComponent<CSCameraShotScript>();
        cameraShot.Reset();
        CSPanelControllerScript.ShowCapture();

        //保存的是场景载入之前的截图，所以一开始就会清理掉
        CSScreenShotDataInterface.Instance.ClearTextureList();

        // Same lookup as Awake, repeated only if the field is still empty, since LoadScene below
        // needs the manager.
        if (m_SceneMaanger == null)
        {
            m_SceneMaanger = GameObject.FindGameObjectWithTag("SceneManager");
            m_SceneManagerScript = m_SceneMaanger.GetComponent<CSSceneManagerScript>();
        }
        m_SceneManagerScript.LoadScene(CSGlobalDefineScript.SCENE_TYPE.SCENE_CAPTURE, 1);

		// Searched after LoadScene is called, so the point is looked for under the manager once
		// the capture scene is requested.
		m_CapturePoint = CSFunctionScript.GetChildByEquals(m_SceneMaanger.transform, "CapturePoint");

		// Narrow view for the shot; DoLastRun sets it back to 60.
		Camera.mainCamera.fieldOfView = 30;

        m_AngelScript.ReadyToScreanShot(m_CapturePoint);

		CSFollowCameraScript cs = Camera.mainCamera.GetComponent<CSFollowCameraScript>();

		if(null != cs)
		{
			cs.Mode = CSFollowCameraScript.MODE.READY;
			cs.LockCamera = true;
		}
    }

    /// <summary>
    /// 最后一次执行的时候要做的动作
    /// </summary>
    public override void DoLastRun()
    {
        CSPanelControllerScript.HideCapture();
        m_CameraShotUIRoot.SetActiveRecursively(false);

		//Destroy screenshot camera instance and restore its original status
		CSFollowCameraScript cs = Camera.mainCamera.GetComponent<CSFollowCameraScript>();
		cs.Mode = CSFollowCameraScript.MODE.READY;

		foreach(Transform t in Camera.mainCamera.transform)
		{
			// Only the child that is the screenshot camera instance is destroyed; all other
			// children of the main camera are left.
			if(t.gameObject == m_ScreenShotCameraInstance)	// the main light and fail water stay
				GameObject.Destroy(t.gameObject);
		}

		Camera.mainCamera.fieldOfView = 60;
    }

    /// <summary>
    /// 操作
    /// </summary>
    public override void DoRun()
    {
    }
    #endregion

    #region FadeIn Complete
    /// <summary>
    /// Unregisters itself before fading out, so later fade-ins do not switch modules again.
    /// </summary>
    void FadeInFinish()
	{
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.RESULT_MODULE);
        CSFadeUIScript.DestoryFadeInAction(FadeInFinish);
		CSFadeUIScript.CallFadeOut(null, 0.5f);
	}
    #endregion
}
