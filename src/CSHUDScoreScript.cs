/*
 * Animates a score label from its shown value toward a target set by SetScore, reaching it within
 * two seconds, and shows it as a nine-digit zero-padded number when m_IsFillZero is set.
 */
using UnityEngine;

public class CSHUDScoreScript : MonoBehaviour 
{
	protected int m_CurrentScore;
	protected int m_TargetScore;
	protected UILabel m_ScoreText;
	protected bool m_IsUpdate;
	
	protected float m_Timer;
	
	public bool m_IsFillZero = true;
	
	public bool IsUpdate
	{
		get
		{
			return m_IsUpdate;
		}
	}
	
	private void Awake()
	{
		m_ScoreText = GetComponent<UILabel>();
		m_CurrentScore = 0;
		m_TargetScore = 0;
		m_Timer = 0.0f;
	}
	
	private void Update()
	{
		if(!m_IsUpdate)
		{
			return;
		}
		
		if(m_TargetScore == m_CurrentScore)
		{
			return;
		}
		
		// This is the fraction of the two-second window since SetScore. Each frame lerps from the
		// already-moved value, so steps shrink; for example, 0 toward 1000 at 0.5 seconds gives
		// 250.
		float tmpResult = (Time.time - m_Timer) / 2.0f;
		if(tmpResult > 1.0f)
		{
			tmpResult = 1.0f;
		}
		
		m_CurrentScore = (int)Mathf.Lerp(m_CurrentScore, m_TargetScore, tmpResult);
		// A lower target is reached at once, because Lerp never goes below it.
		if(m_CurrentScore >= m_TargetScore)
		{
			m_CurrentScore = m_TargetScore;
			m_IsUpdate = false;
		}
		// Snaps small gaps, which the truncating int cast would otherwise close only slowly.
		if(m_TargetScore - m_CurrentScore <= 5)
		{
			m_CurrentScore = m_TargetScore;
		}
		
		UpdateTextNumber();
	}
	
	private void UpdateTextNumber()
	{
		m_ScoreText.text = m_CurrentScore.ToString();
		if(m_IsFillZero)
		{
			// Scores longer than nine characters show as all nines.
			if(m_ScoreText.text.Length > 9)
			{
				m_ScoreText.text = "999999999";	
			}
			else
			{
				string tmpFillZero = string.Empty;
				int tmpStringLength = 9 - m_ScoreText.text.Length;
				for(int i = 0; i < tmpStringLength; ++i)
				{
					tmpFillZero += "0";
				}
				m_ScoreText.text = tmpFillZero + m_ScoreText.text;
			}
		}
	}
	
	public void SetScore(int score)
	{
		m_TargetScore = score;
		m_IsUpdate = true;
		m_Timer = Time.time;
	}
	
	public void SetScore(int score, int current)
	{
		m_CurrentScore = current;
		m_TargetScore = score;
		m_IsUpdate = true;
		m_Timer = Time.time;
		UpdateTextNumber();
	}
}
