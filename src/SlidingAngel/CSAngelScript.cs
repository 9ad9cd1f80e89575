/*
 * Builds and animates the angel under this object. The body prefab for the angel type is
 * instantiated as a child, with a bikini texture loaded from Resources, and a swimring prefab is
 * attached beside it. Each switch destroys the previous instance first. CheckWearOnSelect wears
 * the selected bikini and swimring, falling back to the angel's own bikini and the first swimring
 * when the saved count is 0. Poses are clips played by name on this object's Animation. The static
 * sound helpers shift an angel-1 sound to the selected angel's block.
 */
using UnityEngine;

/// <summary>
/// 天使: model, bikini, swimring and poses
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

	public GameObject[] m_AngelBody;	//by (int)CSGlobalDefineScript.ANGEL_TYPE, 泳衣是身體的貼圖 (Angel/Bikini/<BIKINI_TYPE>)

	/// <summary>
	/// CheckWearOnSelect picks the fallback bikini from this, so it must be set before that call.
	/// </summary>
	protected CSGlobalDefineScript.ANGEL_TYPE m_AngelType;
	protected CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType;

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

	//選擇的天使的聲音: SOUND 每個天使一段 (ANGEL01_PLAY ~ ANGEL01_FEVER 共12個)，沒有聲音的天使用第一個的
	public static void PlayAngelSound(CSGlobalDefineScript.SOUND sound)
	{
		// block is the gap between angel 1's and angel 2's sounds. So ANGEL01_PLAY with angel type
		// 1 becomes ANGEL02_PLAY, and with type 2 it moves two blocks.
		int block = (int)CSGlobalDefineScript.SOUND.ANGEL02_PLAY - (int)CSGlobalDefineScript.SOUND.ANGEL01_PLAY;
		int index = (int)sound + block * (int)CSSelectScript.m_SelectAngel.m_AngelType;
		// A result past ANGEL03_FEVER, the last angel-3 sound, falls back to the unshifted angel-1
		// sound.
		if (index > (int)CSGlobalDefineScript.SOUND.ANGEL03_FEVER)
		{
			index = (int)sound;
		}
		CSAudioManager.PlaySound(index);
	}

	//吃到好道具: 四個裡面隨便一個
	public static void PlayAngelGoodItemSound()
	{
		// The integer Random.Range excludes its maximum, so the offset is 0 to 3 before
		// PlayAngelSound shifts it to the selected angel.
		PlayAngelSound((CSGlobalDefineScript.SOUND)((int)CSGlobalDefineScript.SOUND.ANGEL01_GOODITEM + Random.Range(0, 4)));
	}

	//換天使，穿上選擇的泳衣與泳圈
	public void SwitchAngel(CSGlobalDefineScript.ANGEL_TYPE type, bool isBuy = false)
	{
		m_AngelType = type;
		CheckWearOnSelect();

		//剛買的天使打招呼
		if (isBuy)
		{
			PlaySelectPose();
		}
	}

	//換身體與泳衣
	public void SwitchAngelInEditor(CSGlobalDefineScript.ANGEL_TYPE type, CSGlobalDefineScript.BIKINI_TYPE bikini)
	{
		m_AngelType = type;

		if (m_Body != null)
		{
			Destroy(m_Body);
		}
		// The body is rebuilt on every call, so anything holding the old Body now holds a
		// destroyed object.
		m_Body = Attach(m_AngelBody[(int)type]);

		Renderer render = m_Body.GetComponentInChildren<Renderer>();
		if (render != null)
		{
			// Renderer.material gives this renderer its own material copy, so other objects
			// sharing the material keep their texture. The path is Angel/Bikini/ plus the enum
			// name; if no such texture exists, the cast gives null.
			render.material.mainTexture = Resources.Load("Angel/Bikini/" + bikini.ToString(), typeof(Texture2D)) as Texture2D;
		}
	}

	//掛在天使身上
	GameObject Attach(GameObject prefab)
	{
		// Parenting and then zeroing the local pose puts the part exactly on the angel, whatever
		// the prefab's own offset.
		GameObject go = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	//換泳圈
	public void SwitchSwimring(CSGlobalDefineScript.SWIMRING_TYPE type, bool show)
	{
		m_SwimringType = type;

		if (m_CurrentSwimring != null)
		{
			Destroy(m_CurrentSwimring);
		}
		m_CurrentSwimring = Attach(m_Swimring[(int)type]);
		// CheckWearOnSelect passes the old swimring's visibility here, so a rebuild keeps it
		// hidden or shown.
		m_CurrentSwimring.SetActiveRecursively(show);
	}

	//穿上選擇的泳衣與泳圈，沒有的話穿天使自己的泳衣、第一個泳圈
	public void CheckWearOnSelect()
	{
		CSGlobalDefineScript.BIKINI_TYPE bikini = CSSelectScript.m_SelectBikini.m_BikiniType;
		// A count of 0 means not worn; a positive count (rentals left) or -1 (bought) keeps the
		// selection.
		if (CSSaveDataScript.m_BikiniSaveArray[(int)bikini].m_Count == 0)
		{
			// Indexed by angel type, so this fallback covers only angel types 0 to 4.
			CSGlobalDefineScript.BIKINI_TYPE[] own = { CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_02,
				CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_29, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_30 };
			bikini = own[(int)m_AngelType];
		}

		CSGlobalDefineScript.SWIMRING_TYPE swimring = CSSelectScript.m_SelectSwimring.m_SwimringType;
		if (CSSaveDataScript.m_SwimringSaveArray[(int)swimring].m_Count == 0)
		{
			swimring = CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_01;
		}

		SwitchAngelInEditor(m_AngelType, bikini);
		// The old swimring's state is read before SwitchSwimring destroys it. With no swimring
		// yet, the new one starts hidden.
		SwitchSwimring(swimring, m_CurrentSwimring != null && m_CurrentSwimring.active);
	}

	//坐上泳圈開始滑
	public void StartSliding(bool playPose = true)
	{
		// With no swimring yet, one of m_SwimringType is made; either way it ends up shown.
		if (m_CurrentSwimring == null)
		{
			SwitchSwimring(m_SwimringType, true);
		}
		m_CurrentSwimring.SetActiveRecursively(true);

		if (playPose)
		{
			PlaySlidingPose(SLIDING_POSE.SWIM_RING_FORWARD, true);
		}
	}

	//收起泳圈，準備站著或飛
	public void ReadyToFly()
	{
		if (m_CurrentSwimring != null)
		{
			m_CurrentSwimring.SetActiveRecursively(false);
		}
	}

	//到攝影點準備拍照
	public void ReadyToScreanShot(Transform capturePoint)
	{
		// A null capture point leaves the angel where it is, but the select pose still plays.
		ReadyToFly();
		if (capturePoint != null)
		{
			transform.position = capturePoint.position;
			transform.rotation = capturePoint.rotation;
		}
		PlaySelectPose();
	}

	public void PlaySelectPose()
	{
		PlayPose("SELECT");
	}

	public void PlayFlyPose()
	{
		PlayPose("FLY");
	}

	public void PlayRunPose()
	{
		PlayPose("RUN");
	}

	public void PlayArtShowPose(CSGlobalDefineScript.ARTPOSE_TYPE pose)
	{
		PlayShowPose(CSGlobalDefineScript.ATTRIBUTE_TYPE.ART, (int)pose, pose.ToString());
	}

	public void PlayCreaviveShowPose(CSGlobalDefineScript.CREAVIVEPOSE_TYPE pose)
	{
		PlayShowPose(CSGlobalDefineScript.ATTRIBUTE_TYPE.CREATIVE, (int)pose, pose.ToString());
	}

	public void PlayMoeShowPose(CSGlobalDefineScript.MOEPOSE_TYPE pose)
	{
		PlayShowPose(CSGlobalDefineScript.ATTRIBUTE_TYPE.MOE, (int)pose, pose.ToString());
	}

	public void PlaySexyShowPose(CSGlobalDefineScript.SEXYPOSE_TYPE pose)
	{
		PlayShowPose(CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY, (int)pose, pose.ToString());
	}

	//force: 同一個動作也重新播
	public void PlaySlidingPose(SLIDING_POSE pose, bool force)
	{
		// Without force, a clip already playing is not restarted, so calling this every frame
		// keeps the pose running.
		if (!force && animation.IsPlaying(pose.ToString()))
		{
			return;
		}
		// Clips must be named exactly like the SLIDING_POSE members, for example
		// SWIM_RING_FORWARD.
		PlayPose(pose.ToString());
	}

	//目前的動作播完再播
	public void PlayQueuedSlidingPose(SLIDING_POSE pose)
	{
		// Animation.PlayQueued starts the clip after the ones now playing have finished.
		animation.PlayQueued(pose.ToString());
	}

	//展示動作: PoseIndex 是屬性，PoseLevelIndex 是同屬性裡的第幾個乘上屬性數 (兩個相加是動作編號)
	protected void PlayShowPose(CSGlobalDefineScript.ATTRIBUTE_TYPE attribute, int index, string clip)
	{
		m_PoseIndex = (int)attribute;
		// The pose number is attribute + index × MAX, for example pose 2 of CREATIVE gives
		// CREATIVE + 2 × MAX. This stays unique while attribute values are below MAX.
		m_PoseLevelIndex = index * (int)CSGlobalDefineScript.ATTRIBUTE_TYPE.MAX;
		PlayPose(clip);
	}

	protected void PlayPose(string clip)
	{
		// Animation.Play returns false and plays nothing when no clip has that name.
		animation.Play(clip);
	}
}
