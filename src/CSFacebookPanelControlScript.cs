/*
 * Slides its object between x = -1500 and the origin. Start and FadeIn park it off-screen, FadeIn
 * moves it in over 0.75 s, and FadeOut moves it back over 0.5 s, then destroys it from the tween's
 * finish callback.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSFacebookPanelControlScript : MonoBehaviour 
{
	private void Start()
	{
		transform.localPosition = new Vector3(-1500.0f, 0.0f, 0.0f);
	}
	
	private void FadeIn()
	{
		transform.localPosition = new Vector3(-1500.0f, 0.0f, 0.0f);
		CSFunctionScript.LocalMoveTo(transform, Vector3.zero, 0.75f, EaseType.EaseInOutQuad);
	}
	
	private void FadeOut()
	{
		CSFunctionScript.LocalMoveTo(transform, new Vector3(-1500.0f, 0.0f, 0.0f), 0.5f, EaseType.EaseInBack, FadeOutFinish);
	}
	
	private void FadeOutFinish()
	{
		Destroy(gameObject);
	}
}
