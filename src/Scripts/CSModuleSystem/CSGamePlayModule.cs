/*
 * Runs one play of the selected scene as a module. DoFirstRun resets the round's counters and uses
 * up one rental of the chosen bikini and swimring. It then loads the scene with its start and end
 * stages and parks the angel at the ready point. DoRun counts 3, 2, 1 a second apart, switching
 * the ready camera at each number, then moves the angel to the start point and starts the slide.
 * While sliding, DoRun adds elapsed milliseconds to m_GameplayTime. SlidingFinish stops the angel,
 * and DoLastRun hides the HUD.
 */
using UnityEngine;

/// <summary>
/// 遊戲模組: 載入場景、倒數、滑行到終點
/// </summary>
public class CSGamePlayModule : CSModuleBaseScript
{
	/// <summary>
	/// READY is the countdown and SLIDING is the run. SLIDING_FINISH is set at the finish line,
	/// after which DoRun does nothing.
	/// </summary>
	public enum PLAY_TYPE
	{
		SLIDING = 0,
		SLIDING_FINISH,
		READY,
	}

	/// <summary>
	/// Public static, so any script can read or set it; DoFirstRun clears it at each round start.
	/// </summary>
	public static bool m_EnterSlidingLine = false;

	protected PLAY_TYPE m_PlayType = PLAY_TYPE.SLIDING;

	public PLAY_TYPE PlayType
	{
		get
		{
			return m_PlayType;
		}
	}

	protected CSSlidingScript m_SlidingScript;
	protected CSFollowCameraScript m_FollowCamera;

	protected int m_CountDown;		//倒數的數字
	protected float m_Timer;		//下一個數字前的秒數

	public override void DoFirstRun()
	{
		//重設這一局的數值
		CSSaveDataScript.m_GameplayCoins = 0;
		CSSaveDataScript.m_GameplayCombo = 0;
		CSSaveDataScript.m_GameplayMaxCombo = 0;
		CSSaveDataScript.m_GameplayFever = 0;
		CSSaveDataScript.m_GameplayScore = 0;
		CSSaveDataScript.m_GameplayDistance = 0;
		CSSaveDataScript.m_GameplayTime = 0.0f;
		CSSaveDataScript.m_GameplayPhotoPluse = 0;
		CSSaveDataScript.m_GameplayUseItem = false;
		CSHUDScript.m_GameplayFever = false;
		CSHUDScript.EnablePause(false);
		m_EnterSlidingLine = false;
		// The countdown uses Time.deltaTime, so a time scale left at 0 would freeze it.
		Time.timeScale = 1.0f;

		//租用的比基尼與泳圈用掉一次 (-1 是買斷的)
		if (CSSaveDataScript.m_BikiniSaveArray[(int)CSSelectScript.m_SelectBikini.m_BikiniType].m_Count > 0)
		{
			// Only positive counts, which are remaining rentals, go down. A rental at 1 becomes 0,
			// while an owned -1 stays.
			CSSaveDataScript.m_BikiniSaveArray[(int)CSSelectScript.m_SelectBikini.m_BikiniType].m_Count--;
			CSSaveDataScript.SaveBikini();
		}
		if (CSSaveDataScript.m_SwimringSaveArray[(int)CSSelectScript.m_SelectSwimring.m_SwimringType].m_Count > 0)
		{
			CSSaveDataScript.m_SwimringSaveArray[(int)CSSelectScript.m_SelectSwimring.m_SwimringType].m_Count--;
			CSSaveDataScript.SaveSwimring();
		}

		//載入場景與開始、結束舞台
		CSSceneManagerScript sceneManager = CSSceneManagerScript.Instance;
		sceneManager.DestroyScene();
		sceneManager.LoadScene(CSSelectScript.m_SelectScene.m_SceneType, CSSelectScript.m_SelectScene.m_SceneLevel);
		sceneManager.LoadStartStage();
		sceneManager.LoadEndStage();
		CSSaveDataScript.m_GameplaySceneTotalCoins = sceneManager.CurrentTotalCoin;

		CSPanelControllerScript.ShowHUD();

		//天使站到準備點
		m_SlidingScript = GameObject.FindGameObjectWithTag("GamePlayer").GetComponent<CSSlidingScript>();
		m_SlidingScript.Stop();
		m_SlidingScript.SetStartPoint(sceneManager.GetReadyPoint());
		m_SlidingScript.m_Angel.GetComponent<CSAngelScript>().StartSliding();

		m_FollowCamera = Camera.mainCamera.GetComponent<CSFollowCameraScript>();
		// The angel waits at the ready point. The start point replaces it only when the countdown
		// ends.
		m_FollowCamera.Mode = CSFollowCameraScript.MODE.READY;

		m_PlayType = PLAY_TYPE.READY;
		m_CountDown = 3;
		m_Timer = 0.0f;
	}

	public override void DoRun()
	{
		if (m_PlayType == PLAY_TYPE.READY)
		{
			//倒數 3、2、1，每個數字換一個鏡頭，然後開始滑
			m_Timer -= Time.deltaTime;
			if (m_Timer > 0.0f)
			{
				return;
			}

			// The timer starts at 0, so 3 shows on the first frame with READY_CAMERA 0. 2 and 1
			// follow a second apart with cameras 1 and 2, and one second after 1 the slide begins.
			if (m_CountDown > 0)
			{
				CSHUDScript.CountDown(m_CountDown);
				CSSceneManagerScript.Instance.SetReadyCamera((CSSceneManagerScript.READY_CAMERA)(3 - m_CountDown));
				m_CountDown--;
				m_Timer = 1.0f;
				return;
			}

			CSHUDScript.CountDown(0);
			m_SlidingScript.SetStartPoint(CSSceneManagerScript.Instance.GetStartPoint());
			m_SlidingScript.Play();
			m_FollowCamera.SwitchToSlide();
			m_PlayType = PLAY_TYPE.SLIDING;
		}
		else if (m_PlayType == PLAY_TYPE.SLIDING)
		{
			//滑行時間 (毫秒)
			if (m_SlidingScript.IsStart)
			{
				// Time counts only once IsStart is true. Seconds times 1000 gives milliseconds,
				// for example 0.016 s adds 16.
				CSSaveDataScript.m_GameplayTime += Time.deltaTime * 1000.0f;
			}
		}
	}

	/// <summary>
	/// 通過終點線 (CSFinishLineScript)
	/// </summary>
	private void SlidingFinish()
	{
		// Leaving SLIDING first stops DoRun from adding more time.
		m_PlayType = PLAY_TYPE.SLIDING_FINISH;
		m_SlidingScript.Stop();
		m_SlidingScript.SlidingFinish();
	}

	public override void DoLastRun()
	{
		CSHUDScript.EnableFail(false);
		CSPanelControllerScript.HideHUD();
	}
}
