/*
 * On start, shows the main camera's render texture on the assigned UI quad, deactivating the quad
 * while its material changes and marking it changed.
 */
using UnityEngine;

public class CSRadialBlurScript : MonoBehaviour {
	public UITexture m_RadialBlurScreenQuad;
	// Use this for initialization
	void Start () {
		if (m_RadialBlurScreenQuad) {
			NGUITools.SetActive(m_RadialBlurScreenQuad.gameObject, false);
			m_RadialBlurScreenQuad.material.SetTexture("_MainTex", Camera.mainCamera.targetTexture);
			m_RadialBlurScreenQuad.MarkAsChanged();
			NGUITools.SetActive(m_RadialBlurScreenQuad.gameObject, true);
		}
	}
}
