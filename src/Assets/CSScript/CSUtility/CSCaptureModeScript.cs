/*
 * Moves the game from the end of a slide into the photo shoot. StartFlyToStage gathers the angel,
 * the object that carries it, the fly path and the camera's stand point, and puts the follow
 * camera into fly mode. Update then moves the carrier along the path for m_FlyTime seconds and
 * hands the stand point to the camera when the flight ends. After m_LookStageTime more seconds it
 * calls StartScreenShot once. Update does nothing until StartFlyToStage has set m_IsFlying.
 */
using UnityEngine;

/// <summary>
/// 攝影模式: the angel flies along the end stage's path to the photo stage, the camera turns to the stage,
/// then the SCREENSHOT module and the capture panel's poses
/// </summary>
public class CSCaptureModeScript : MonoBehaviour
{
	public float m_FlyTime = 3.0f;			//沿著飛行路徑飛的秒數
	public float m_LookStageTime = 1.0f;	//飛到後看舞台的秒數

	protected CSAngelScript m_AngelScript;
	protected Transform m_Player;			//帶著天使飛的物件 (攝影機跟著它)
	protected UniSplineComponent m_FlyPath;
	protected Transform m_StandPoint;		//攝影機站定的位置
	protected float m_Timer;
	protected bool m_IsFlying = false;

	/// <summary>
	/// 滑完後飛往攝影棚
	/// </summary>
	public void StartFlyToStage()
	{
		m_AngelScript = GetComponent<CSAngelScript>();
		// The angel's parent is moved when it has one, so the camera that follows that object
		// comes along; otherwise the angel itself is moved.
		m_Player = (transform.parent != null) ? transform.parent : transform;
		m_FlyPath = CSSceneManagerScript.Instance.GetFlyPath();
		m_StandPoint = CSSceneManagerScript.Instance.GetEndStageCameraStandPoint();

		m_AngelScript.ReadyToFly();
		m_AngelScript.PlayFlyPose();

		if (m_FlyPath != null)
		{
			m_Player.position = m_FlyPath.GetPosition(0.0f);
		}

		Camera.mainCamera.GetComponent<CSFollowCameraScript>().SwitchToFly();

		m_Timer = 0.0f;
		m_IsFlying = true;
	}

	private void Update()
	{
		if (!m_IsFlying)
			return;

		m_Timer += Time.deltaTime;

		//沿著路徑飛，面向前進的方向
		if (m_FlyPath != null && m_Timer <= m_FlyTime)
		{
			// t runs from 0 to 1 over the flight; for example, with m_FlyTime 3 and m_Timer 1.5, t
			// is 0.5.
			float t = m_Timer / m_FlyTime;
			Vector3 position = m_FlyPath.GetPosition(t);
			// A point 0.05 further along the path gives the heading to face.
			Vector3 ahead = m_FlyPath.GetPosition(t + 0.05f) - position;
			m_Player.position = position;
			// A very short step is skipped so that a near-zero vector is never normalized into a
			// facing.
			if (ahead.sqrMagnitude > 0.0001f)
			{
				m_Player.forward = ahead.normalized;
			}
		}

		CSFollowCameraScript followCamera = Camera.mainCamera.GetComponent<CSFollowCameraScript>();

		//飛到了，攝影機轉向舞台
		if (m_Timer >= m_FlyTime && followCamera.Mode == CSFollowCameraScript.MODE.FLYTOSTAGE && m_StandPoint != null)
		{
			// This runs only while the camera is still in FLYTOSTAGE, so switching it to
			// LOOKATSTAGE makes the hand-over happen once.
			followCamera.m_StandPoint = m_StandPoint;
			followCamera.Mode = CSFollowCameraScript.MODE.LOOKATSTAGE;
		}

		if (m_Timer >= m_FlyTime + m_LookStageTime)
		{
			// The flag is cleared before StartScreenShot, so the shoot starts only once.
			m_IsFlying = false;
			StartScreenShot();
		}
	}

	/// <summary>
	/// 進入拍照: SCREENSHOT 模組把天使放到拍照點，攝影機從站位看著天使，拍照面板開始換姿勢
	/// </summary>
	protected void StartScreenShot()
	{
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.SCREENSHOT_MODULE);

		Camera.mainCamera.GetComponent<CSFollowCameraScript>().ResetForCameraShot(m_StandPoint, transform);

		GameObject capturePanel = CSPanelControllerScript.GetPanel(CSGlobalDefineScript.PANEL_TYPE.CAPTURE_PANEL);
		if (capturePanel != null)
		{
			capturePanel.GetComponent<CSCapturePanelControlScript>().ShowUI();
		}
	}
}
