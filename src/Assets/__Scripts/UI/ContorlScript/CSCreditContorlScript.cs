/*
 * Presents a credits screen that slides in from x = -1500. Each frame it scrolls the list panel up
 * at 50 units per second, stopping at y = 3920.
 */
using UnityEngine;

/// <summary>
/// 크레딧 화면 연출 스크립트
/// </summary>
public class CSCreditContorlScript : MonoBehaviour 
{
	public UIPanel m_ListPanel;
	
	private void Start()
	{
		transform.localPosition = new Vector3( -1500f, 0f, 0f );
	}
	
	private void Update()
	{
		m_ListPanel.transform.localPosition += new Vector3( 0f, 50f * Time.deltaTime, 0f );
		if( m_ListPanel.transform.localPosition.y >= 3920f )
		{
			m_ListPanel.transform.localPosition = new Vector3( m_ListPanel.transform.localPosition.x, 3920f, m_ListPanel.transform.localPosition.z );
		}
		
		// The clip centre moves opposite the panel so the visible window stays put on screen. For
		// example, at y = 3920 the clip centre y is -3900.
		m_ListPanel.clipRange = new Vector4( 0f, -m_ListPanel.transform.localPosition.y + 20f, m_ListPanel.clipRange.z, m_ListPanel.clipRange.w );
	}
	
	private void FadeIn()
	{
		transform.localPosition = new Vector3( -1500f, 0f, 0f );
		
		CSFunctionScript.LocalMoveTo( transform, Vector3.zero, 0.75f, Holoville.HOTween.EaseType.EaseInOutQuad, FadeInFinish );
		// The fade mask stays on for the tween and is switched off in the finish callbacks.
		CSFadeMaskButtonScript.Enable( true );
	}
	
	private void FadeInFinish()
	{
		CSFadeMaskButtonScript.Enable( false );
	}
	
	private void FadeOut()
	{
		CSFunctionScript.LocalMoveTo( transform, new Vector3( -1500f, 0f, 0f), 0.5f, Holoville.HOTween.EaseType.EaseInBack, FadeOutFinish );
		CSFadeMaskButtonScript.Enable( true );
	}
	
	private void FadeOutFinish()
	{
		CSFadeMaskButtonScript.Enable( false );
		
		Destroy( gameObject );
	}
}
