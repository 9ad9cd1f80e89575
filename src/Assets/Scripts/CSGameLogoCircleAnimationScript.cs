/*
 * Loops a pulse on the sprite. Each cycle restores the scale and color captured in Start, then
 * tweens the scale to m_Scale and the color to transparent white. Finish runs when the scale tween
 * ends and restarts the cycle with no delay, so m_Delay applies only to the first cycle.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSGameLogoCircleAnimationScript : MonoBehaviour 
{
    public Vector3 m_Scale = new Vector3( 1000, 1000, 0 );
    public float   m_Blending = 3;
	
	protected Vector3 m_SourceScale;
	protected Color m_SourceColor;

	public float m_Delay;
	
	// Use this for initialization
	void Start() 
	{
		UISprite _sprite = this.GetComponent<UISprite>();
		m_SourceScale = transform.localScale;
		m_SourceColor = _sprite.color;
		
        PlayAnimation( m_Blending, m_Delay );
	}
	
	void Finish()
	{
        PlayAnimation( m_Blending, 0 );
	}
	
	void PlayAnimation( float bt, float dt )
	{
		transform.localScale = m_SourceScale;
        CSFunctionScript.LocalScaleTo( transform, m_Scale, bt, EaseType.EaseOutSine, Finish, dt );
		UISprite _sprite = this.GetComponent<UISprite>();
		_sprite.color = m_SourceColor;
		TweenParms _tp = new TweenParms();
        _tp.AutoKill( true );
        _tp.Prop( "color", new Color( 1, 1, 1, 0 ) );
        _tp.Ease(EaseType.EaseOutSine);
        _tp.Delay( dt );
		// The color tween uses m_Blending rather than bt; both callers pass m_Blending, so the two
		// tweens have the same length.
		HOTween.To( _sprite, m_Blending, _tp );
	}
}
