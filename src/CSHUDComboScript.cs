/*
 * Shows the combo counter and a pop-up number effect. DoCombo slides the counter into view, sets
 * its text and queues the combo value. PlayEffect shows the queued values one at a time, and
 * EffectFinish pops each one and plays the next. While an effect runs, Update shakes the counter.
 * DisableCombo clears the queue and slides the counter away.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class CSHUDComboScript : MonoBehaviour 
{
	public UILabel m_ComboCount;
	public UILabel m_ComboCountEffect;
	
	public UISprite m_ComboEffectSprite;
	
	protected Vector3 m_EffectScale;
	
	protected Vector3 m_StartPosition;
	
	protected bool m_IsShake;
	
	protected float m_Timer;
	
	/// <summary>
	/// Queue of combo values still waiting for their pop-up; index 0 is the one being shown.
	/// </summary>
	protected List<int> m_ComboCountList = new List<int>();
	
	/// <summary>
	/// Full effect length; PlayEffect divides it by the queue length so a backlog plays faster.
	/// </summary>
	protected float m_BlendingBaseTime = 0.15f;
	protected float m_BlendingTime = 0.15f;
	
	private void Start()
	{
		m_ComboCountList.Clear();
		m_EffectScale = m_ComboCountEffect.transform.localScale;
		m_ComboCountEffect.gameObject.SetActiveRecursively(false);
	}
	
	private void Update()
	{
		if(m_IsShake)
		{
			// Jitters up to ±10 units around m_StartPosition with a ±2° tilt each frame.
			Vector3 tmpPos = m_StartPosition + new Vector3(UnityEngine.Random.Range(-10.0f, 10.0f), UnityEngine.Random.Range(-10.0f, 10.0f), transform.localPosition.z);
			transform.localPosition = tmpPos;
			transform.localRotation = Quaternion.Euler(0.0f, 0.0f, UnityEngine.Random.Range(-2.0f, 2.0f));
			
			// The shake lasts as long as the current effect, then the counter's transform is reset
			// to rest.
			if(Time.time - m_Timer >= m_BlendingTime)
			{
				m_Timer = 0.0f;
				m_IsShake = false;
				transform.localPosition = m_StartPosition;
				transform.localScale = Vector3.one;
				transform.localRotation = Quaternion.identity;
			}
		}
	}
	
	/// <summary>
	/// Needs at least one queued value, because it reads index 0. Example: three queued values give
	/// 0.15 / 3 = 0.05 s per pop. Max(1, …) guards the division.
	/// </summary>
	private void PlayEffect()
	{
		m_IsShake = true;
		m_Timer = Time.time;
		m_ComboCountEffect.gameObject.SetActiveRecursively(true);
		m_BlendingTime = m_BlendingBaseTime / Mathf.Max(1, m_ComboCountList.Count);
		m_ComboCountEffect.text = m_ComboCountList[0].ToString();
		m_ComboCountEffect.transform.localScale = m_EffectScale * 3.0f;
		// Alpha starts at the effect duration value and tweens to 1, with the outline starting at
		// 0.25.
		m_ComboCountEffect.color = new Color(m_ComboCountEffect.color.r, m_ComboCountEffect.color.g, m_ComboCountEffect.color.b, m_BlendingTime);
		m_ComboCountEffect.effectColor = new Color(m_ComboCountEffect.effectColor.r, m_ComboCountEffect.effectColor.g, m_ComboCountEffect.effectColor.b, 0.25f);
		CSFunctionScript.LocalScaleTo(m_ComboCountEffect.transform, m_EffectScale, m_BlendingTime, EaseType.EaseOutQuart, EffectFinish);
		CSFunctionScript.FontColorTo(m_ComboCountEffect, new Color(m_ComboCountEffect.color.r, m_ComboCountEffect.color.g, m_ComboCountEffect.color.b, 1.0f), new Color(m_ComboCountEffect.effectColor.r, m_ComboCountEffect.effectColor.g, m_ComboCountEffect.effectColor.b, 1.0f), m_BlendingTime, EaseType.EaseOutSine);
	}
	
	private void EffectFinish()
	{		
		// The queue may already be empty if DisableCombo cleared it mid-effect; then the effect
		// just hides.
		if(m_ComboCountList.Count > 0)
		{
			m_ComboCountList.RemoveAt(0);	// the count just shown
		}
		if(m_ComboCountList.Count > 0)
		{
			PlayEffect();
		}
		else
		{
			m_ComboCountList.Clear();
			m_ComboCountEffect.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Kills any running move of the counter, such as DisableCombo's slide-out, so the slide-in
	/// takes over.
	/// </summary>
	public void DoCombo()
	{
		HOTween.Kill(transform); // for magnet effect but no combo state
		
		m_StartPosition = new Vector3(-150.0f, 150.0f, 0.0f);
		CSFunctionScript.LocalMoveTo(transform, m_StartPosition, 0.5f, EaseType.EaseOutQuart);
		
		m_ComboCountList.Add(CSSaveDataScript.m_GameplayCombo); // if is not combo state , also added one time , before playeffect call
		m_ComboCount.text = CSSaveDataScript.m_GameplayCombo.ToString(); // but target text update now 
		
		// An active effect object means a chain is running and will reach the new value through
		// EffectFinish.
		if(!m_ComboCountEffect.gameObject.active)
		{
			PlayEffect();
		}
	}
	
	public void DisableCombo()
	{
		m_ComboCountList.Clear();
		HOTween.Kill(transform);
		CSFunctionScript.LocalMoveTo(transform, new Vector3(850.0f, 100.0f, 0.0f), 0.5f, EaseType.EaseOutBack);
	}
}
