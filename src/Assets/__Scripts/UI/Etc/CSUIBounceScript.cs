/*
 * Moves the object back and forth along m_JumpDir. BounceGo waits m_DelayTime and then eases out
 * over m_BlendingTime, and BounceBack returns it; each completion starts the other leg.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 연출 처리 스크립트
/// </summary>
public class CSUIBounceScript : MonoBehaviour 
{
	public Vector3 m_JumpDir = new Vector3( 0f, 1f, 0f );
	public float m_DelayTime = 3.0f;
	public float m_BlendingTime = 1.0f;
	
	private void Start()
	{
		BounceGo();
	}
	
	private void BounceGo()
	{
		HOTween.Kill( transform );
		TweenParms parms = new TweenParms();
		parms.AutoKill( true );
		// The target is taken from the position at call time, so each leg is relative; the earlier
		// Kill keeps legs from overlapping.
		parms.Prop( "localPosition", transform.localPosition + m_JumpDir );
		parms.Ease( EaseType.EaseInOutSine );
		parms.Delay( m_DelayTime );
		parms.OnComplete( BounceBack );
		
		HOTween.To( transform, m_BlendingTime, parms );
	}
	
	private void BounceBack()
	{
		HOTween.Kill( transform );
		TweenParms parms = new TweenParms();
		parms.AutoKill( true );
		parms.Prop( "localPosition", transform.localPosition - m_JumpDir );
		parms.Ease( EaseType.EaseInOutSine );
		parms.OnComplete( BounceGo );
		HOTween.To( transform, m_BlendingTime, parms );
	}
}
