/*
 * Slides the store panel in from 1500 units left of its parent's origin and back out again. The
 * fade mask is enabled while each tween runs and disabled when it finishes. FadeOut ends by
 * destroying the whole panel object, so a later FadeIn needs a new instance.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;

public class CSIAPStoreControlScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	    this.transform.localPosition = new Vector3(-1500, 0, 0);
	}

    private void FadeIn()
    {
        // Resetting first makes the slide-in start from the parked spot even if the panel was left
        // elsewhere.
        this.transform.localPosition = new Vector3(-1500, 0, 0);
        CSFunctionScript.LocalMoveTo(this.transform,
                                           Vector3.zero,
                                           0.75f,
                                           EaseType.EaseInOutQuad,
                                           FadeInFinish);
        CSFadeMaskButtonScript.Enable(true);
    }

    private void FadeInFinish()
    {
        CSFadeMaskButtonScript.Enable(false);
    }

    private void FadeOut()
    {
        CSFunctionScript.LocalMoveTo(this.transform,
                                           new Vector3(-1500, 0, 0),
                                           0.5f,
                                           EaseType.EaseInBack,
                                           FadeOutFinish);
        CSFadeMaskButtonScript.Enable(true);
    }

    private void FadeOutFinish()
    {
        Destroy(this.gameObject);
        CSFadeMaskButtonScript.Enable(false);
    }
}
