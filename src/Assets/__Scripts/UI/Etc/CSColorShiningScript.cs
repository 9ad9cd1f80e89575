/*
 * Tints the sprite back and forth between m_Color and white. Each 0.2 s tween's completion starts
 * the next, and ChangeColor picks the opposite colour for the following round.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Color Shining 스크립트
/// </summary>
public class CSColorShiningScript : MonoBehaviour 
{
	public UISprite m_Sprite;
	public Color m_Color = Color.yellow;
	
	protected Color m_NextColor;
	
	private void Start()
	{
		m_NextColor = m_Color;
		ChangeColor( m_NextColor );
	}
	
	private void ColorChangeFinish()
	{
		ChangeColor( m_NextColor );
	}
	
	private void ChangeColor( Color color )
	{
		if( color == m_Color )
			m_NextColor = Color.white;
		else
			m_NextColor = m_Color;
		
		CSFunctionScript.ColorTo( m_Sprite, color, 0.2f, EaseType.EaseOutSine, ColorChangeFinish );
	}
}
