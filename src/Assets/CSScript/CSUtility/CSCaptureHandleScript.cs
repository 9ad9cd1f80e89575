using UnityEngine;

/// <summary>
/// 攝影時拖曳鏡頭: free camera, a drag orbits the camera around the angel
/// </summary>
public class CSCaptureHandleScript : MonoBehaviour
{
	public float m_XSpeed = 250.0f;			//左右拖曳的速度
	public float m_YSpeed = 120.0f;			//上下拖曳的速度
	public float m_YMinLimit = -20.0f;		//最低仰角
	public float m_YMaxLimit = 80.0f;		//最高仰角

	protected Transform m_Look;				//環繞的目標
	protected float m_Distance;
	protected float m_X;
	protected float m_Y;
	protected int m_LastFrame = -1;

	/// <summary>
	/// 以鏡頭目前的位置開始環繞目標
	/// </summary>
	public void Initial(Transform look)
	{
		m_Look = look;
		if (m_Look == null)
			return;

		Vector3 offset = transform.position - m_Look.position;
		m_Distance = offset.magnitude;
		m_X = Mathf.Atan2(-offset.x, -offset.z) * Mathf.Rad2Deg;
		m_Y = (m_Distance > 0) ? Mathf.Asin(offset.y / m_Distance) * Mathf.Rad2Deg : 0;
		m_LastFrame = Time.frameCount;
	}

	/// <summary>
	/// 每個 LateUpdate 由跟隨攝影機呼叫: 拖曳轉動，鏡頭看著目標
	/// </summary>
	public void Apply()
	{
		if (m_Look == null)
			return;

		//中斷過(鎖定鏡頭時)就從目前位置接著轉
		if (Time.frameCount - m_LastFrame > 1)
			Initial(m_Look);
		m_LastFrame = Time.frameCount;

		if (Input.GetMouseButton(0))
		{
			m_X += Input.GetAxis("Mouse X") * m_XSpeed * 0.02f;
			m_Y -= Input.GetAxis("Mouse Y") * m_YSpeed * 0.02f;
		}
		m_Y = CSFunctionScript.ClampAngle(m_Y, m_YMinLimit, m_YMaxLimit);

		Quaternion rotation = Quaternion.Euler(m_Y, m_X, 0);
		transform.rotation = rotation;
		transform.position = rotation * new Vector3(0.0f, 0.0f, -m_Distance) + m_Look.position;
	}
}
