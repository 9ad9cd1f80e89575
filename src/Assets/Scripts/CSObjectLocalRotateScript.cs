/*
 * Rotates the object each frame by m_RotateSpeed degrees per second on each axis, scaled by frame
 * time.
 */
using UnityEngine;

public class CSObjectLocalRotateScript : MonoBehaviour {
    public Vector3 m_RotateSpeed = Vector3.zero;

	void Update () 
    {
        transform.Rotate(m_RotateSpeed.x * Time.deltaTime, m_RotateSpeed.y * Time.deltaTime, m_RotateSpeed.z * Time.deltaTime);
	}
}
