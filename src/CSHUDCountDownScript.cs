/*
 * Plays one countdown sprite. Start records the scale and hides the object. PlayCountDown fades
 * and grows the sprite in over 0.5 s. GoToFadeOut then fades it out while doubling its scale over
 * 0.4 s, and CountDownFinish hides it again.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSHUDCountDownScript : MonoBehaviour 
{
	public UISprite m_Sprite;
	
	protected Vector3 m_ScaleSize;

	private void Start()
	{
		m_ScaleSize = transform.localScale;
		// Scale must be read before hiding, since PlayCountDown later animates from zero back to
		// this size.
		gameObject.SetActiveRecursively(false);
	}
	
	public void PlayCountDown()
	{
		gameObject.SetActiveRecursively(true);
		m_Sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		CSFunctionScript.ColorTo(m_Sprite, Color.white, 0.5f, EaseType.EaseOutQuad, GoToFadeOut);	
		
		transform.localScale = Vector3.zero;
		CSFunctionScript.LocalScaleTo(transform, m_ScaleSize, 0.5f, EaseType.EaseOutQuad);
	}
	
	private void GoToFadeOut()
	{
		CSFunctionScript.ColorTo(m_Sprite, new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.4f, EaseType.EaseOutQuart, CountDownFinish, 0.1f);	
		CSFunctionScript.LocalScaleTo(transform, m_ScaleSize * 2.0f, 0.4f, EaseType.EaseOutQuart);
	}
	
	private void CountDownFinish()
	{
		gameObject.SetActiveRecursively(false);
	}
}
