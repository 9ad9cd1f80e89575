/*
 * Shows a pop-up message and then removes it. Show fades the panel in while the scale bounces from
 * half to full over 0.5 seconds. When that scale tween ends, Hide waits 1 second, fades the panel
 * out and shrinks it back, after which Finish destroys the object.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSNotificationPanelScript : MonoBehaviour 
{
	public UIPanel m_MyPanel;
	public UILabel m_Message;
	
	private void Show( string message )
	{
        if ( m_MyPanel != null )
		{
			m_MyPanel.alpha = 0;
            CSFunctionScript.BlendingToOne( m_MyPanel, "alpha", 0.5f, EaseType.EaseOutSine, null, 0 );
		}

		transform.localScale = Vector3.one * 0.5f;
		m_Message.text = message;
        CSFunctionScript.LocalScaleTo( transform, Vector3.one, 0.5f, EaseType.EaseOutBounce, Hide );
	}

	private void Hide()
	{
        if ( m_MyPanel != null )
		{
            CSFunctionScript.BlendingToZero( m_MyPanel, "alpha", 0.5f, EaseType.EaseOutSine, null, 1 );
		}

		CSFunctionScript.LocalScaleTo( transform, Vector3.one * 0.5f, 0.5f, EaseType.EaseInBack, Finish, 1 );
	}

	private void Finish()
	{
		Destroy( gameObject );
	}
}
