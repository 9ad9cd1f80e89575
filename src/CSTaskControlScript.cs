/*
 * Slides the panel in from, and out to, x = -1500 in local space. Start parks it off-screen with
 * the title hidden, and FadeIn moves it to the origin over 0.75 s. FadeOut moves it back over 0.5
 * s and destroys the object when the tween finishes.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class CSTaskControlScript : MonoBehaviour {
	
	public UILabel m_Title;
	
	// Use this for initialization
	void Start () 
	{
		m_Title.gameObject.SetActiveRecursively(false);
		
		transform.localPosition = new Vector3(-1500, 0, 0);
	}
	
	private void FadeIn()
	{
		transform.localPosition = new Vector3(-1500, 0, 0);
		CSFunctionScript.LocalMoveTo(transform, Vector3.zero, 0.75f, EaseType.EaseInOutQuad, null, 0f);
	}
		
	private void FadeOut()
	{
		CSFunctionScript.LocalMoveTo(transform, new Vector3(-1500, 0, 0), 0.5f, EaseType.EaseInBack, FadeOutFinish, 0f);
	}
	
	private void FadeOutFinish()
	{
		Destroy(gameObject);
	}
}
