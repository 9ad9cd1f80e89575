/*
 * Loads and tears down the level prefab and the start and end stage prefabs, and hands out named
 * points within them. LoadScene must run first: it builds the level from Resources, stops the
 * tracker's animation and sums the level's coins. LoadStartStage aligns the start stage to the
 * level through their LinkPoint children, and LoadEndStage attaches the end stage to the slide
 * pipe's end point. The getters search these instances by child name and return null until the
 * matching prefab is loaded. GetTimeRate and GetCoinRate turn results into 0–1 ratios.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

public class CSSceneManagerScript : MonoBehaviour {
	public enum READY_CAMERA {
		CAMERA_01,
		CAMERA_02,
		CAMERA_03,
	};

	/// <summary>
	/// Set in Awake, so the last manager to wake becomes the instance.
	/// </summary>
	protected static CSSceneManagerScript ms_Instance;

    [Serializable]
    public class CSScenePrefab {
        public String[] m_SceneNameArray;
        public CSGlobalDefineScript.SCENE_TYPE m_SceneType;
    }

    /// <summary>
    /// Matched by scene type in LoadScene; only the first entry of a type is used.
    /// </summary>
    public CSSceneManagerScript.CSScenePrefab[] m_ScenePrefab;

	public static CSSceneManagerScript Instance {
		get { return ms_Instance; }
	}

	protected GameObject m_LoadStartStage;
	protected GameObject m_LoadEndStage;
	protected GameObject m_LoadScene;
	protected Animation m_Animation;

	public float m_CoinFactor = 0.75f;

	protected CSGlobalDefineScript.SCENE_TYPE m_LoadSceneType;

	protected float m_CurrentAverageTime;		// 基礎秒數
	protected float m_CurrentLowerTime;		// 增加的秒數
	protected float m_CurrentUpperTime;		// 減少的秒數
	protected Int32 m_CurrentTotalCoin;

	public Int32 CurrentTotalCoin {
		get { return m_CurrentTotalCoin; }
	}

	private void Awake() {
		ms_Instance = this;
	}

	/// <summary>
	/// level is 1-based: level 1 reads element 0 of the matching entry's name array.
	/// </summary>
	public void LoadScene(CSGlobalDefineScript.SCENE_TYPE type, Int32 level) {
		// 攝影棚就是已載入的終點舞台，場景留著
		if(type == CSGlobalDefineScript.SCENE_TYPE.SCENE_CAPTURE) {
			return;
		}
		// 先刪除原本的場景
		GameObject.Destroy(m_LoadScene);
		// The level is rebuilt below from the first prefab entry whose type matches.
		m_LoadSceneType = type;

		for(Int32 i = 0; i < m_ScenePrefab.Length; i++) {
			if(m_ScenePrefab[i].m_SceneType != type) {
				continue;
			}

			if(type == CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA) {
                // The sea level appends a suffix to the configured name, so the name "A" loads
                // "Scene/Sea/A_Jalviren".
                GameObject prefab = Resources.Load("Scene/Sea/" + m_ScenePrefab[i].m_SceneNameArray[level - 1] + "_Jalviren", typeof(GameObject)) as GameObject;
				m_LoadScene = Instantiate(prefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
			} else if(type == CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC) {
				GameObject prefab = Resources.Load("Scene/Titanic/" + m_ScenePrefab[i].m_SceneNameArray[level - 1], typeof(GameObject)) as GameObject;
				m_LoadScene = Instantiate(prefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
			} else if(type == CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK) {
				GameObject prefab = Resources.Load("Scene/SkyPark/" + m_ScenePrefab[i].m_SceneNameArray[level - 1], typeof(GameObject)) as GameObject;
				m_LoadScene = Instantiate(prefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
			} else if(type == CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE) {
				GameObject prefab = Resources.Load("Scene/Space/" + m_ScenePrefab[i].m_SceneNameArray[level - 1], typeof(GameObject)) as GameObject;
				m_LoadScene = Instantiate(prefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
			} else if(type == CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL) {
				GameObject prefab = Resources.Load("Scene/0.Tutorial/" + m_ScenePrefab[i].m_SceneNameArray[level - 1], typeof(GameObject)) as GameObject;
				m_LoadScene = Instantiate(prefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
			}
			m_LoadScene.transform.parent = transform;

			CSDataBaseScript.CSSceneData sceneData = CSDataBaseScript.GetInstance().GetSceneData(type);
			if(sceneData != null) {
				m_CurrentAverageTime = 0.0f;
				m_CurrentLowerTime = 0.0f;
				m_CurrentUpperTime = 0.0f;
			} else {
				m_CurrentAverageTime = 0.0f;
				m_CurrentLowerTime = 0.0f;
				m_CurrentUpperTime = 0.0f;
			}

			break;
		}

		// 抓取移動用的動畫元件
		Transform tracker = GetTracker();
		// The movement animation sits on the tracker's parent; it is stopped so nothing moves
		// until PlayTracker.
		if(tracker != null) {
			m_Animation = tracker.parent.animation;
			m_Animation.Stop();
		}

		// 計算出總合金幣數
		m_CurrentTotalCoin = 0;
		// This total becomes the denominator of GetCoinRate.
		CSObstacleGroupScript[] obstacleGroups = m_LoadScene.GetComponentsInChildren<CSObstacleGroupScript>();
		foreach(CSObstacleGroupScript obstacleGroup in obstacleGroups) {
			m_CurrentTotalCoin += obstacleGroup.TotalGold;
		}
	}

	// 讀取開始的舞台
	public void LoadStartStage() {
		// This reads m_LoadScene below, so LoadScene has to run first.
		GameObject prefab;
		if(CSSelectScript.m_SelectScene.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA) {
			prefab = Resources.Load("Scene/StartStage_Jalviren", typeof(GameObject)) as GameObject;
		} else {
			prefab = Resources.Load("Scene/StartStage", typeof(GameObject)) as GameObject;
		}
		if(prefab == null) {
			return;
		}
		m_LoadStartStage = Instantiate(prefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		m_LoadStartStage.transform.parent = transform;

		// 利用LinkPoint修正場景
		Transform loadSceneLinkPoint = CSFunctionScript.GetChildByEquals(m_LoadScene.transform, "LinkPoint");
		// The stage copies the level LinkPoint's local rotation before its position is worked out.
		m_LoadStartStage.transform.localRotation = loadSceneLinkPoint.localRotation;

		Transform loadStartStageLinkPoint = CSFunctionScript.GetChildByEquals(m_LoadStartStage.transform, "LinkPoint");
		if(loadSceneLinkPoint == null || loadStartStageLinkPoint == null) {
			return;
		}
		// The gap between the two LinkPoints becomes the stage's local offset, so the points meet
		// as long as the manager sits at the origin unrotated.
		Vector3 linkDast = loadSceneLinkPoint.position - loadStartStageLinkPoint.position;
		m_LoadStartStage.transform.localPosition = linkDast;
	}

	// 讀取結束的舞台
	public void LoadEndStage() {
		GameObject prefab;
		if(CSSelectScript.m_SelectScene.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA) {
			prefab = Resources.Load("Scene/EndStage_Jalviren", typeof(GameObject)) as GameObject;
		} else {
			prefab = Resources.Load("Scene/EndStage", typeof(GameObject)) as GameObject;
		}
		if(prefab == null) {
			return;
		}
		m_LoadEndStage = Instantiate(prefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		m_LoadEndStage.transform.parent = transform;

		// The end point comes from the slide pipe, not from the loaded level.
		Transform endPoint = CSSlidePipeScript.GetEndPoint();
		Transform linkPoint = CSFunctionScript.GetChildByEquals(m_LoadEndStage.transform, "LinkPoint");
		if(endPoint == null || linkPoint == null) {
			return;
		}

		Vector3 linkDast = endPoint.position - linkPoint.position;
		// Under the end point, the negated LinkPoint offset puts that point on the end point; a
		// LinkPoint at local (0,1,-5) places the stage at (0,-1,5).
		m_LoadEndStage.transform.parent = endPoint;
		m_LoadEndStage.transform.localRotation = Quaternion.identity;
		m_LoadEndStage.transform.localPosition = Vector3.zero;
		m_LoadEndStage.transform.localPosition = new Vector3(-linkPoint.localPosition.x, -linkPoint.localPosition.y, -linkPoint.localPosition.z);
	}

	// 刪除場景
	public void DestroyScene() {
		// The animation is stopped before its level is destroyed, and every field is nulled so the
		// getters return null afterward.
		if(m_Animation != null) {
			m_Animation.Stop();
		}
		if(m_LoadScene != null) {
			GameObject.Destroy(m_LoadScene);
		}
		if(m_LoadStartStage != null) {
			GameObject.Destroy(m_LoadStartStage);
		}
		if(m_LoadEndStage != null) {
			GameObject.Destroy(m_LoadEndStage);
		}

		m_Animation = null;
		m_LoadScene = null;
		m_LoadStartStage = null;
		m_LoadEndStage = null;
	}

	// 傳回起始點
	public Transform GetStartPoint() {
		if(m_LoadScene == null) {
			return null;
		}
		return CSFunctionScript.GetChildByContains(m_LoadScene.transform, "StartPoint");
	}

	// 傳回準備點
	public Transform GetReadyPoint() {
		if(m_LoadStartStage == null) {
			return null;
		}
		return CSFunctionScript.GetChildByContains(m_LoadStartStage.transform, "ReadyPoint");
	}
	
	// 傳回截圖點
	public Transform GetCapturePoint() {
		if(m_LoadEndStage == null) {
			return null;
		}
		return CSFunctionScript.GetChildByContains(m_LoadEndStage.transform, "CapturePoint");
	}

	// 開頭舞台用來與舞台聯接的點，曲軌與起始點會以這個點來對應
	public Transform GetLinkPoint() {
		if(m_LoadStartStage == null) {
			return null;
		}
		return CSFunctionScript.GetChildByContains(m_LoadStartStage.transform, "LinkPoint");
	}

	// 傳回準備移動的物件
	public Transform GetTracker() {
		if(m_LoadScene == null) {
			return null;
		}
		// Names are matched by substring, so any child whose name contains "Sphere" wins;
		// "Tracker" is tried only when none does.
		Transform tracker = CSFunctionScript.GetChildByContains(m_LoadScene.transform, "Sphere");
		if(tracker == null) {
			tracker = CSFunctionScript.GetChildByContains(m_LoadScene.transform, "Tracker");
		}
		return tracker;
	}

	// 傳回自訂義假體
	public Transform GetDummy(string dummyname) {
		if(m_LoadScene == null) {
			return null;
		}

		//建立名稱由dummyname傳入
		Transform dummy = CSFunctionScript.GetChildByContains(m_LoadScene.transform, dummyname);
		return dummy;
	}

	// 設置準備移動的物件速率
	public void SetTrackerSpeed(float speed) {
		// Every state in the tracker's animation gets the same speed.
		if(m_Animation) {
			foreach(AnimationState ani in m_Animation) {
				ani.speed = speed;
			}
		}
	}

	// 播放移動的動畫
	public void PlayTracker() {
		if(m_Animation) {
			m_Animation.Play();
		}
	}

	public void HideScene() {
		if(m_LoadScene == null) {
			return;
		}
		m_LoadScene.SetActiveRecursively(false);
	}

	public void ShowScene() {
		if(m_LoadScene == null) {
			return;
		}
		m_LoadScene.SetActiveRecursively(true);
	}

	// 設定ReadyScene中用來拍攝的Camera
	public void SetReadyCamera(CSSceneManagerScript.READY_CAMERA type) {
		// Camera points are found by exact name under the start stage, so LoadStartStage must have
		// run.
		Transform trans = null;
		if(type == CSSceneManagerScript.READY_CAMERA.CAMERA_01) {
			trans = CSFunctionScript.GetChildByEquals(m_LoadStartStage.transform, "Camera1");
		} else if(type == CSSceneManagerScript.READY_CAMERA.CAMERA_02) {
			trans = CSFunctionScript.GetChildByEquals(m_LoadStartStage.transform, "Camera2");
		} else if(type == CSSceneManagerScript.READY_CAMERA.CAMERA_03) {
			trans = CSFunctionScript.GetChildByEquals(m_LoadStartStage.transform, "Camera3");
		}
		Camera.mainCamera.transform.position = trans.position;
		Camera.mainCamera.transform.rotation = trans.rotation;
		// The field of view resets to 60 and then tweens down to 50 over 0.75 s with ease-out, a
		// short zoom-in after each cut.
		Camera.mainCamera.fov = 60.0f;
		
		TweenParms parms = new TweenParms ();
		parms.AutoKill (true);
		parms.Prop ("fov", 50.0f);
		parms.Ease (EaseType.EaseOutSine);
		HOTween.To (Camera.mainCamera, 0.75f, parms);
	}

	// 傳回表現時間比例
	public float GetTimeRate (float time) {
		// time arrives in milliseconds; the bounds are average plus the lower field and average
		// minus the upper field. With average 30, lower 10 and upper 5, the bounds are 25 to 40,
		// and 31000 ms gives (40-31)/15 = 0.6, so faster times score higher.
		float currentTime = time / 1000.0f;
		float currentUpperTime = m_CurrentAverageTime + m_CurrentLowerTime;
		float currentLowerTime = m_CurrentAverageTime - m_CurrentUpperTime;
		// A span of zero or less returns 0 and avoids dividing by zero; LoadScene leaves all three
		// fields at zero, which gives that span.
		if (currentUpperTime - currentLowerTime <= 0) {
			return 0.0f;
		}
		currentTime = Mathf.Clamp(currentTime, currentLowerTime, currentUpperTime);
		float currentTimeRate = (currentUpperTime - currentTime) / (currentUpperTime - currentLowerTime);
		currentTimeRate = Mathf.Clamp01(currentTimeRate);
		return currentTimeRate;
	}
	
	// 傳回表現金幣比例
	public float GetCoinRate(Int32 coins) {
		// With 200 total coins and factor 0.75, reaching 150 coins gives 1; 90 coins gives 0.6.
		if (m_CurrentTotalCoin <= 0) {
			return 0.0f;
		}
		float currentCoinRate = coins;
		currentCoinRate /= m_CurrentTotalCoin * m_CoinFactor;
		currentCoinRate = Mathf.Clamp01(currentCoinRate);
		return currentCoinRate;
	}
	
	// 傳回終點關卡的曲線路徑
	public UniSplineComponent GetFlyPath() {
		// Returns the first spline under the end stage; LoadEndStage must have run.
		return m_LoadEndStage.GetComponentInChildren<UniSplineComponent>();
	}

	// 終點關卡用來與舞台聯接的點，曲軌與終點會以這個點來對應
	public Transform GetEndStageLinkPoint() {
		return CSFunctionScript.GetChildByContains(m_LoadEndStage.transform, "LinkPoint");
	}

	/// <summary>
	/// Like the end-stage link point, this needs LoadEndStage to have run.
	/// </summary>
	public Transform GetEndStageCameraStandPoint() {
		return CSFunctionScript.GetChildByContains(m_LoadEndStage.transform, "CameraStandPoint");
	}
}
