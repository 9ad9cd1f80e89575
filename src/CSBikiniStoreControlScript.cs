/*
 * Slides the store panel in from X -1500 to the origin over 0.75 s. It slides back out over 0.5 s
 * with a back-ease, and the GameObject is destroyed once that tween completes.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSBikiniStoreControlScript : MonoBehaviour 
{
    protected GameObject m_AngelView;
    protected CSAngelScript m_AngelScript;
	// Use this for initialization
    void Start () 
    {
        this.transform.localPosition = new Vector3(-1500.0f, 0.0f, 0.0f);
    }
    
    void FadeIn()
    {
        // The start position is reset so that a repeated FadeIn always slides from the same place.
        this.transform.localPosition = new Vector3(-1500.0f, 0.0f, 0.0f);
        CSFunctionScript.LocalMoveTo(this.transform, Vector3.zero, 0.75f, EaseType.EaseInOutQuad, null, 0.0f);
    }
    
    void FadeOut()
    {
        CSFunctionScript.LocalMoveTo(this.transform, new Vector3(-1500.0f, 0.0f, 0.0f), 0.5f, EaseType.EaseInBack, FadeOutFinish, 0.0f);
    }
    
    void FadeOutFinish()
    {
        GameObject.Destroy(this.gameObject);
    }
}
