/*
 * Briefly highlights a label when Shining runs: it sets m_ShiningColor as the effect colour and
 * scales up to 1.2x. After m_DurationTime seconds, Update restores the colour and scale saved in
 * Start.
 */
using UnityEngine;

/// <summary>
/// 텍스트 색, 사이즈 Shining 연출 처리
/// </summary>
public class CSFontShiningScript : MonoBehaviour 
{
	public UILabel m_Label;
	
	public Color m_ShiningColor;
	public float m_DurationTime;
	
	protected float m_DTime;
	protected float m_STime;
	protected bool m_IsShining = false;
	
	protected Color m_Color;
	protected Vector3 m_Scale;
	protected bool m_Shing = false;
	
	private void Start()
	{
		m_Color = m_Label.effectColor;
		
		m_Scale = transform.localScale;
	}
	
	private void Update()
	{
		if( !m_IsShining )
			return;
		
		if( Time.time-m_DTime >= m_DurationTime )
		{
			m_Label.effectColor = m_Color;
			transform.localScale = m_Scale;	
				
			m_IsShining = false;
		}
	}
	
	private void Shining()
	{
		// Calls made while a highlight is still running are ignored, so the timer is not extended.
		if( m_IsShining )
			return;
		
		m_DTime = Time.time;
		m_STime = Time.time;
		m_IsShining = true;
		m_Shing = true;
		
		m_Label.effectColor = m_ShiningColor;
		transform.localScale = m_Scale*1.2f;
	}
}
