/*
 * Slides the swim ring store panel in from the left and back out. It parks at x=-1500 on Start and
 * on every FadeIn, then tweens to the origin in 0.75s. FadeOut returns it to x=-1500 in 0.5s with
 * EaseInBack and destroys the object once the tween ends.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSSwimringStoreControlScript : MonoBehaviour {

    protected GameObject m_AngelView;

    protected CSAngelScript m_AngelScript;

    private void Start()
    {
        transform.localPosition=new Vector3(-1500.0f, 0.0f, 0);
    }

    private void OnDestroy()
    {
    }

    private void FadeIn()
    {
        // Resetting first makes each FadeIn start from the left, even if an earlier tween left the
        // panel elsewhere.
        transform.localPosition = new Vector3(-1500.0f, 0.0f, 0);
        CSFunctionScript.LocalMoveTo(transform, new Vector3(0, 0, 0), 0.75f, Holoville.HOTween.EaseType.EaseInOutQuad);
    }

    private void FadeOut()
    {
        CSFunctionScript.LocalMoveTo(transform, new Vector3(-1500.0f, 0.0f, 0), 0.5f, Holoville.HOTween.EaseType.EaseInBack,FadeOutFinish);
    }

    private void FadeOutFinish()
    {
        Destroy(gameObject);
    }
}
