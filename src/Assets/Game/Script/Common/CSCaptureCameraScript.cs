/*
 * Moves this camera smoothly after a follow transform while aiming at a look transform, and
 * captures up to three frames from its render texture when TakePicture is called. Two hidden proxy
 * objects carry the smoothed positions: Update eases them toward the real targets each frame and
 * copies them onto the camera. Capture works like the shot camera: a static request flag, shared
 * by all instances, is consumed in OnPostRender. Reset switches targets, snaps the proxies onto
 * them and rewinds the photo count.
 */
using UnityEngine;
using System;

public class CSCaptureCameraScript : MonoBehaviour {
	protected static bool m_IsTakePicture;
	protected static Int32 PHOTOARRAY = 3;
	
	public Transform m_FollowCamera;
	public Transform m_LookTarget;
	protected GameObject m_CurrentFollowCamera;
	protected GameObject m_CurrentLookTarget;
	
	protected Int32 m_CurrentPhotoIndex;
	protected Texture2D[] m_SaveTextureArray = new Texture2D[PHOTOARRAY];
	
	private void Awake() {
		// The proxies are separate scene objects, not children, so OnDestroy has to destroy them
		// explicitly.
		m_CurrentFollowCamera = new GameObject("CurrentFollowCamera");
		m_CurrentLookTarget = new GameObject("CurrentLookTarget");
		m_CurrentFollowCamera.transform.position = Vector3.zero;
		m_CurrentFollowCamera.transform.rotation = Quaternion.identity;
		m_CurrentLookTarget.transform.position = Vector3.zero;
		m_CurrentLookTarget.transform.rotation = Quaternion.identity;
	}
	
	private void OnDestroy() {
		GameObject.Destroy(m_CurrentFollowCamera);
		GameObject.Destroy(m_CurrentLookTarget);
	}

	// Use this for initialization
	void Start () {
		// The render texture is sized to the full screen before the save textures are made, since
		// they copy its size.
		camera.targetTexture.width = Screen.width;
		camera.targetTexture.height = Screen.height;
		for(Int32 i = 0; i < PHOTOARRAY; i++) {
			m_SaveTextureArray[i] = new Texture2D(camera.targetTexture.width, camera.targetTexture.height, TextureFormat.RGB24, false, true);
		}
		m_CurrentPhotoIndex = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Without both targets the camera stays where it is.
		if(m_FollowCamera == null || m_LookTarget == null) {
			return;
		}
		
		// Time.deltaTime is used as the blend factor, so at 60 fps each frame closes roughly 1.7%
		// of the remaining gap, which makes the motion ease out.
		m_CurrentFollowCamera.transform.position = Vector3.Slerp(m_CurrentFollowCamera.transform.position, m_FollowCamera.position, Time.deltaTime);
		m_CurrentLookTarget.transform.position = Vector3.Slerp(m_CurrentLookTarget.transform.position, m_LookTarget.position, Time.deltaTime);
		
		transform.position = m_CurrentFollowCamera.transform.position;
		// The follow target's up vector keeps the camera's roll matched to it.
		transform.LookAt(m_CurrentLookTarget.transform.position, m_FollowCamera.up);
	}
	
	private void OnPostRender() {
		// After three photos this returns before the flag is cleared, so a request stays pending.
		if(m_CurrentPhotoIndex >= PHOTOARRAY) {
			return;
		}
		
		if(m_IsTakePicture) {
			Texture2D texture = CSScreenShotScript.CaptureScreenFromRenderTexture(camera.targetTexture, m_SaveTextureArray[m_CurrentPhotoIndex]) as Texture2D;
			if(texture) {
				CSScreenShotDataInterface.Instance.StoreTexture(texture);
				GameObject capturePanel = CSPanelControllerScript.GetPanel(CSGlobalDefineScript.PANEL_TYPE.CAPTURE_PANEL);
				if(capturePanel) {
					Transform cameraButton = CSFunctionScript.GetChildByContains(capturePanel.transform, "CameraButton");
					if(cameraButton) {
						cameraButton.gameObject.SendMessage("Capture", texture);
					}
				}
				m_CurrentPhotoIndex++;
			}
			m_IsTakePicture = false;
		}
	}
	
	public static void TakePicture() {
		m_IsTakePicture = true;
	}

	// 重置跟隨者，由哪個跟隨者與目標開始動作
	// 過場時使用
	public void Reset(Transform follow, Transform look) {
		// Snapping the proxies onto the new targets stops the camera from easing across a cut; the
		// capture flag is left as it is.
		if(follow == null || look == null) {
			return;
		}
		
		m_FollowCamera = follow;
		m_LookTarget = look;
		m_CurrentFollowCamera.transform.position = follow.position;
		m_CurrentLookTarget.transform.position = look.position;
		m_CurrentPhotoIndex = 0;
	}
}
