// Stand-in for Hedgehog Team's HTSpriteSheet (a one-shot sprite-sheet effect; m_LookAtCamera is this game's own
// addition): over `duration` seconds the object scales from sizeStart to sizeEnd, faces m_LookAtCamera unless
// billboarding is Never, then destroys itself. No drawing.
using UnityEngine;

public class HTSpriteSheet : MonoBehaviour
{
	public enum CameraFacingMode { Always, Never }

	public Vector3 sizeStart = Vector3.one, sizeEnd = Vector3.one;
	public CameraFacingMode billboarding = CameraFacingMode.Always;
	public Transform m_LookAtCamera;
	public float duration = 1f;
	float m_Time;

	void Update()
	{
		m_Time += Time.deltaTime;
		transform.localScale = Vector3.Lerp(sizeStart, sizeEnd, Mathf.Clamp01(m_Time / duration));
		if (billboarding != CameraFacingMode.Never && m_LookAtCamera != null)
			transform.rotation = m_LookAtCamera.rotation;
		if (m_Time >= duration)
			Destroy(gameObject);
	}
}
