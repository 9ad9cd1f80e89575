/*
 * Runs one tween configured in Start: after m_DelayTime it moves by m_JumpDir and/or scales by
 * m_Scalefactor over m_Time. With m_Loop it yoyos m_LoopCount times.
 */
using UnityEngine;
using Holoville.HOTween;

///<summary>
/// Jump 처리 스크립트
/// </summary>
public class CSUIJumpJumpScript : MonoBehaviour
{
	public bool m_IsScale;
	public bool m_Loop;
	public float m_DelayTime;
	public Vector3 m_JumpDir = new Vector3( 0f, 1f, 0f );
	public float m_Scalefactor = 1.0f;
	public bool m_IsOffset = true;
	
	public int m_LoopCount = -1; // infinite when it's negative
	public float m_Time = 0.5f;
	 
	private void Start()
	{
		TweenParms parms = new TweenParms();
		parms.AutoKill( true );
		if( m_IsOffset )
		{
			parms.Prop( "localPosition", m_JumpDir + transform.localPosition );
		}
		if( m_IsScale )
		{
			parms.Prop( "localScale", transform.localScale*m_Scalefactor );
		}
		if( m_Loop )
		{
			// Without m_Loop the tween plays once and the object stays at the target.
			parms.Loops( m_LoopCount, LoopType.Yoyo );
		}
		parms.Delay( m_DelayTime );
		parms.Ease( EaseType.EaseOutSine );
		HOTween.To( transform, m_Time, parms );
	}
}
