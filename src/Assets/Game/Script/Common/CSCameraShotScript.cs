/*
 * Captures frames from this camera's render texture into three preallocated textures, one per
 * TakePicture request, and passes each to the screenshot data store and to the capture panel's
 * camera button. TakePicture only sets a static flag, shared by every instance of this class,
 * which OnPostRender consumes after the frame renders. Awake also shows the main camera's render
 * texture on an optional UI quad. Reset rewinds the photo count.
 */
using UnityEngine;
using System;

public class CSCameraShotScript : MonoBehaviour {
	protected static bool m_IsTakePicture;
	protected static Int32 PHOTOARRAY = 3;
	public UITexture m_CameraShotScreenQuad;

	protected Int32 m_CurrentPhotoIndex;
	protected Texture2D[] m_SaveTextureArray = new Texture2D[PHOTOARRAY];

	private void Awake() {
        // The render texture is halved before the save textures are made, because they take its
        // size; a 1920x1080 screen gives 960x540 textures.
        camera.targetTexture.width = (Screen.width / 2);
        camera.targetTexture.height = (Screen.height / 2);

		for(Int32 i = 0; i < PHOTOARRAY; i++) {
			m_SaveTextureArray[i] = new Texture2D(camera.targetTexture.width, camera.targetTexture.height, TextureFormat.RGB24, false, true);
		}
		if (m_CameraShotScreenQuad) {
			NGUITools.SetActive(m_CameraShotScreenQuad.gameObject, false);
			m_CameraShotScreenQuad.material.SetTexture("_MainTex", Camera.mainCamera.targetTexture);
			m_CameraShotScreenQuad.MarkAsChanged();
			NGUITools.SetActive(m_CameraShotScreenQuad.gameObject, true);
		}
		m_CurrentPhotoIndex = 0;
	}

	private void OnPostRender() {
		// After three photos this returns before the flag is cleared, so a pending request stays
		// set until Reset.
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
			// Cleared even when the capture returned nothing, so a failed capture is not retried.
			m_IsTakePicture = false;
		}
	}

	public static void TakePicture() {
		m_IsTakePicture = true;
	}

	public void Reset() {
		m_CurrentPhotoIndex = 0;
		m_IsTakePicture = false;
	}
}
