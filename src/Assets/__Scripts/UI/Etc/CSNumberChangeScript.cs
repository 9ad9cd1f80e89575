/*
 * Watches a label's integer text and animates each change. An increase tweens the label toward
 * m_AddColor, a decrease toward m_ReduceColor, and both grow it to 1.2x scale; Finish then tweens
 * colour and scale back to the originals.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 숫자 바뀜 애니메이션 표현 처리
/// </summary>
public class CSNumberChangeScript : MonoBehaviour 
{
	public Color m_AddColor = new Color(1f, 1f, 0f, 1f);
	public Color m_ReduceColor = new Color(1f, 0f, 0f, 1f);
	
	protected UILabel m_Lable;
	protected int m_Number;
	protected Vector3 m_OriginalScale;
	protected Color m_OriginalColor;
	
	private void Start()
	{
		m_Lable = GetComponent<UILabel>();
		// Starts at 0, so a first text of "15" already counts as an increase and animates.
		m_Number = 0;
		m_OriginalScale = transform.localScale;
		m_OriginalColor = m_Lable.color;
	}
	
	private void LateUpdate()
	{
		if( string.IsNullOrEmpty( m_Lable.text ) )
			return;
		
		// Text must be a plain integer here, since int.Parse throws on anything else; empty text
		// is skipped above.
		int number = int.Parse( m_Lable.text );
		
		if( number != m_Number )
		{
			ModifyAnimation( number > m_Number );
			m_Number = number;
		}
	}
	
	private void ModifyAnimation( bool isadd )
	{
		if( isadd )
		{
			CSFunctionScript.FontColorTo( m_Lable, m_AddColor, m_Lable.effectColor, 0.2f, EaseType.EaseOutQuart );
		}
		else
		{
			CSFunctionScript.FontColorTo( m_Lable, m_ReduceColor, m_Lable.effectColor, 0.2f, EaseType.EaseOutQuart );
		}
		CSFunctionScript.LocalScaleTo( transform, m_OriginalScale*1.2f, 0.2f, EaseType.EaseOutQuart, Finish );
	}
	
	private void Finish()
	{
		CSFunctionScript.FontColorTo( m_Lable, m_OriginalColor, m_Lable.effectColor, 0.2f, EaseType.EaseOutQuart );
		CSFunctionScript.LocalScaleTo( transform, m_OriginalScale, 0.2f, EaseType.EaseOutQuart );
	}
}
