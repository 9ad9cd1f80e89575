/*
 * Gives an enabled button an endless squash-and-stretch loop by swapping its x and y scale growth
 * back and forth. While the button is disabled, the loop stops and the original scale comes back;
 * re-enabling restarts it.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 버튼 BomBom 연출 스크립트
/// </summary>
public class CSButtonSoftScript : MonoBehaviour 
{
	public Vector3 m_SoftMeter = new Vector3(1.02f, 1.02f, 1.1f);
	public float m_BlendingTime = 0.45f;
	
	protected UnityEngine.Vector3 m_InitialScale;
	protected UIButton m_Button;
	protected bool m_IsSoft = false;
	
	private void Start()
	{
		m_Button = GetComponent<UIButton>();
		m_InitialScale = transform.localScale;
		SoftStart();
	}
	
	private void OnDestroy()
	{
		// Kills the looping tween on this transform when the object goes away.
		HOTween.Kill( transform );
	}
	
	private void Update()
	{
		if( m_Button == null )
			return;
		
		if( m_Button.isEnabled && !m_IsSoft )
		{
			SoftStart();
		}
		else if( !m_Button.isEnabled && m_IsSoft )
		{
			HOTween.Kill( transform );
			transform.localScale = m_InitialScale;
			m_IsSoft = false;
		}
	}
	
	private void SoftStart()
	{
		// With scale (1,1) and factors 1.02, the button starts at (1, 1.02) and yoyos to (1.02,
		// 1); z is forced to 1.
		Vector3 target = new Vector3( m_InitialScale.x*m_SoftMeter.x, m_InitialScale.y*m_SoftMeter.y, 1f );
		
		transform.localScale = new Vector3( m_InitialScale.x, target.y, 1f );
		
		TweenParms parms = new TweenParms();
		parms.AutoKill( true );
		parms.Prop("localScale", new Vector3( target.x, m_InitialScale.y, 1f ));
		parms.Ease( EaseType.EaseOutQuad );
		parms.Loops( -1, LoopType.Yoyo);
		
		HOTween.To( transform, m_BlendingTime, parms );
		
		m_IsSoft = true;
	}
}
