/*
 * Shining saves the sprite's current colour and switches to m_ShiningColor. In one-shot mode
 * Update restores the saved colour after m_DurationTime; with m_Loop it toggles between the two
 * every m_DurationTime seconds and never ends.
 */
using UnityEngine;

/// <summary>
/// 스프라이트 색 Shining 스크립트
/// </summary>
public class CSSpriteShiningScript : MonoBehaviour 
{
	public UISprite m_Sprite;
	
	public Color m_ShiningColor;
	public bool m_Loop;
    public float m_DurationTime = 0.3f;

    protected float m_DTime;

    //current
    protected bool m_IsShining = false;

    //original
    protected Color m_Color;
	protected Vector3 m_Scale;
	
	private void Update()
	{
		if( !m_IsShining )
			return;
		
		if( m_Loop )
		{
			if( Time.time-m_DTime >= m_DurationTime )
			{
				// Compares against the colour saved in Shining, not the inspector value.
				if( m_Sprite.color == m_Color )
					m_Sprite.color = m_ShiningColor;
				else
					m_Sprite.color = m_Color;
				
				m_DTime = Time.time;
			}
		}
		else
		{
			if( Time.time-m_DTime >= m_DurationTime )
			{
				m_Sprite.color = m_Color;
				m_IsShining = false;
			}
		}
	}
	
	public void Shining()
	{
		if( m_IsShining )
			return;
		
		m_DTime = Time.time;

        m_IsShining = true;
        m_Color = m_Sprite.color;

		m_Sprite.color = m_ShiningColor;
	}
}
