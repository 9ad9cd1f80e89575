/*
 * Spins the object about z at 180 degrees per second, starting from an angle of 0 set in Start.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSUIRollScript : MonoBehaviour 
{
	public enum ROLL_TYPE
	{
		CLOCKWISE = 0,
		COUNTERCLOCKWISE = 1,	
	};
	
	public ROLL_TYPE m_RollType;
	
	public float m_DelayTime;
	
	public float m_Angle;
	
	public int m_LoopCount = -1; // infinite when it's negative
	public float m_Time = 0.5f;
	
	private void Start()
	{
		m_Angle = 0.0f;
	}
	
	private void Update()
	{
		m_Angle += Time.deltaTime * 180.0f;
		transform.localRotation = Quaternion.Euler( 0f, 0f, m_Angle );
	}
}
