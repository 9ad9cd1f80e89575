/*
 * After one second, records the current scale and loops forever. Each round waits 3 s, bounces up
 * to m_ScaleValue times that scale over 0.75 s, then eases back over 1 s, with each completion
 * callback starting the other tween.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 크기가 커졌다 작아지는 연출 스크립트
/// </summary>
public class CSUIBomBomScript : MonoBehaviour 
{
	public float m_ScaleValue = 1.1f;
	
	protected Vector3 m_Scale;
	
	protected float m_Timer;
	
	protected bool m_First = true;
	
	private void Start()
	{
		m_Timer = Time.time;
	}
	
	private void Update()
	{
		if( m_First )
		{
			if( Time.time - m_Timer > 1.0f )
			{
				// The base scale is captured here rather than in Start, so size changes during the
				// first second become the resting size.
				m_Scale = transform.localScale;
				Bombom();
				m_First = false;
			}
		}
	}
	
	private void Bombom()
	{
		TweenParms parms = new TweenParms();
		parms.AutoKill( true );
		
		parms.Prop( "localScale", m_Scale*m_ScaleValue );
		parms.Ease( EaseType.EaseOutBounce );
		parms.Delay( 3.0f );
		parms.OnComplete( BombomFinish );
	
		HOTween.To( transform, 0.75f, parms );
	}
	
	private void Reset()
	{
		TweenParms parms = new TweenParms();
		parms.AutoKill( true );
		
		parms.Prop( "localScale", m_Scale );
		parms.Ease( EaseType.EaseInOutSine );
		parms.OnComplete( ResetFinish );

		HOTween.To( transform, 1f, parms );
	}
	
	private void BombomFinish()
	{
		Reset();
	}
	
	private void ResetFinish()
	{
		Bombom();
	}
}
