/*
 * Holds two inspector-tunable values, a distance and a gyro sensitivity.
 */
using UnityEngine;

public class CSCaptureGyroScript : MonoBehaviour {
	public float m_Distance = 10.0f;
	public float m_GyroSensitive = 1.0f;
}
