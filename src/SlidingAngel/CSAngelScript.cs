using UnityEngine;

/// <summary>
/// 天使: model, bikini, swimring and poses (behaviour: issue "Menus")
/// </summary>
public class CSAngelScript : MonoBehaviour
{
	public enum SLIDING_POSE
	{
		FORWARD = 0,
		LEFT,
		RIGHT,
		SWIM_RING_FORWARD,
		SWIM_RING_LEFT,
		SWIM_RING_RIGHT,
		SWIM_RING_SPEED,
		SPEED,
		ROCKET,
		FAIL,
		HIT_CROCODILE,
		HIT_CROCODILE_N,
	}

	public GameObject[] m_Swimring;		//by (int)CSGlobalDefineScript.SWIMRING_TYPE

	protected GameObject m_CurrentSwimring;
	protected GameObject m_Body;
	protected int m_PoseIndex;
	protected int m_PoseLevelIndex;

	public GameObject Swimring
	{
		get
		{
			return m_CurrentSwimring;
		}
	}

	public GameObject Body
	{
		get
		{
			return m_Body;
		}
	}

	public int PoseIndex
	{
		get
		{
			return m_PoseIndex;
		}
	}

	public int PoseLevelIndex
	{
		get
		{
			return m_PoseLevelIndex;
		}
	}

	public static void PlayAngelSound(CSGlobalDefineScript.SOUND sound)
	{
	}

	public static void PlayAngelGoodItemSound()
	{
	}

	public void SwitchAngel(CSGlobalDefineScript.ANGEL_TYPE type, bool isBuy = false)
	{
	}

	public void SwitchAngelInEditor(CSGlobalDefineScript.ANGEL_TYPE type, CSGlobalDefineScript.BIKINI_TYPE bikini)
	{
	}

	public void SwitchSwimring(CSGlobalDefineScript.SWIMRING_TYPE type, bool show)
	{
	}

	public void CheckWearOnSelect()
	{
	}

	public void StartSliding(bool playPose = true)
	{
	}

	public void ReadyToFly()
	{
	}

	public void ReadyToScreanShot(Transform capturePoint)
	{
	}

	public void PlaySelectPose()
	{
	}

	public void PlayFlyPose()
	{
	}

	public void PlayRunPose()
	{
	}

	public void PlayArtShowPose(CSGlobalDefineScript.ARTPOSE_TYPE pose)
	{
	}

	public void PlayCreaviveShowPose(CSGlobalDefineScript.CREAVIVEPOSE_TYPE pose)
	{
	}

	public void PlayMoeShowPose(CSGlobalDefineScript.MOEPOSE_TYPE pose)
	{
	}

	public void PlaySexyShowPose(CSGlobalDefineScript.SEXYPOSE_TYPE pose)
	{
	}

	public void PlaySlidingPose(SLIDING_POSE pose, bool force)
	{
	}

	public void PlayQueuedSlidingPose(SLIDING_POSE pose)
	{
	}
}
