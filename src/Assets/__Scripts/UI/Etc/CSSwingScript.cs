/*
 * Swings the object about z between -m_Angle and m_Angle. Start places it at -m_Angle and tweens
 * the Angel property to m_Angle in an endless yoyo over m_Time seconds, and Update applies the
 * current angle every frame.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 좌우로 흔들거리는 스크립트
/// </summary>
public class CSSwingScript : MonoBehaviour 
{
	public float m_Angle;
	public float m_Time;
	
	protected float m_CurrentAngle;
	public float Angel
	{
		get
		{
			return m_CurrentAngle;
		}
		set
		{
			m_CurrentAngle = value;
		}
	}

	private void Start()
	{
		m_CurrentAngle = -m_Angle;
		
		//Animation
		HOTween.Kill( this );
		TweenParms parms = new TweenParms();
		parms.AutoKill( true );
		
		// HOTween finds the property by the string "Angel", so renaming the property means
		// changing this string too.
		parms.Prop("Angel", m_Angle);
		parms.Ease( EaseType.EaseInOutSine );
		
		parms.Loops( -1, LoopType.Yoyo);
		
		HOTween.To( this, m_Time, parms );
	}
	
	private void Update()
	{
        transform.localRotation = Quaternion.Euler( 0f, 0f, Angel );
	}
	
	private void FirstFinish()
	{
		m_Angle = -m_Angle;
		HOTween.Kill( this );
		TweenParms parms = new TweenParms();
		parms.AutoKill( true );
		
		parms.Prop("Angel", m_Angle);
		parms.Ease( EaseType.EaseOutQuad );
	
		parms.OnComplete( FirstFinish );
	
		HOTween.To( this, m_Time*2f, parms );
	}
}
