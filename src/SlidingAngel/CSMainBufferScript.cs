/*
 * Sizes the camera's render texture to the screen with a 24-bit depth buffer and shows it on an
 * NGUI quad, deactivating the quad around the texture swap; nothing happens without a render
 * texture.
 */
using UnityEngine;

public class CSMainBufferScript : MonoBehaviour {
	public UITexture m_MainBufferScreenQuad; 

	void Start () {
		if(camera.targetTexture == null)
			return;
		camera.targetTexture.width = Screen.width;
		camera.targetTexture.height = Screen.height;
		camera.targetTexture.depth = 24;
		
		if(m_MainBufferScreenQuad)
		{
			NGUITools.SetActive(m_MainBufferScreenQuad.gameObject, false);
			m_MainBufferScreenQuad.material.SetTexture("_MainTex", camera.targetTexture);
			m_MainBufferScreenQuad.MarkAsChanged();
			NGUITools.SetActive(m_MainBufferScreenQuad.gameObject, true);
			
		}
	}

}
