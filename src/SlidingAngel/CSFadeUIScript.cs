/*
 * Runs a full-screen fade with NGUI TweenAlpha through a single static instance set in Start, so
 * CallFadeIn and CallFadeOut must not be called before that Start has run. Fade-in switches the
 * object and its mask button on and tweens alpha from 0 to 1; fade-out waits half a second, then
 * tweens from 1 to 0. When a tween ends, NGUI calls FadeInFinish or FadeOutFinish by name; these
 * invoke the subscribed callbacks and reset FadeType. Callbacks stay subscribed across fades until
 * removed through the Destroy methods. A finished fade-out also stops the radial blur, disables
 * the mask button and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class CSFadeUIScript : MonoBehaviour {
    public enum FADE_TYPE
    {
        FADE_NONE,
        FADE_OUT,
        FADE_IN,
    }
    public event System.Action m_FadeOutDelegate;
    public event System.Action m_FadeInDelegate;

    protected static UIButton s_MaskButton;
    protected static GameObject s_ThisGO;

    protected static CSFadeUIScript m_This;
    protected static FADE_TYPE m_FadeType;

	public static GameObject Instance
	{
		get { return m_This.gameObject; }
	}
	
	public static FADE_TYPE FadeType
	{
		get { return m_FadeType; }
	}
	
    public void DestoryFadeIn(System.Action act)
    {
        if(act != null)
        {
            m_FadeInDelegate -= act;
        }
    }

    public void DestoryFadeOut(System.Action act)
    {
        if (act != null)
        {
            m_FadeOutDelegate -= act;
        }
    }

    void Awake()
    {
        // Each iteration overwrites the field, so the UIButton of the last child is kept, and a
        // last child without one leaves it null.
        foreach (Transform child in transform)
            s_MaskButton = child.GetComponent<UIButton>();
    }

    // Use this for initialization
    void Start()
    {
        m_This = this;
        s_ThisGO = gameObject;
    }


    protected void FadeOut(System.Action act, float time)
    {
        // ignoreTimeScale keeps the fade running under a zero time scale, and eventReceiver with
        // callWhenFinished makes the tween call FadeOutFinish on this object.
        TweenAlpha ta = gameObject.AddComponent<TweenAlpha>();
        ta.method = UITweener.Method.EaseInOut;
        ta.style = UITweener.Style.Once;
        ta.ignoreTimeScale = true;
        ta.delay = 0;
        ta.duration = time;
        ta.steeperCurves = true;
        ta.eventReceiver = gameObject;
        ta.callWhenFinished = "FadeOutFinish";
        ta.from = 1;
        ta.to = 0;

        if (act != null)
        {
            m_FadeOutDelegate += act;
        }

        m_FadeType = FADE_TYPE.FADE_OUT;
    }

    protected void FadeIn(System.Action act, float time)
    {
        s_MaskButton.isEnabled = true;
        s_ThisGO.SetActiveRecursively(true);
        TweenAlpha ta = gameObject.AddComponent<TweenAlpha>();
        ta.method = UITweener.Method.EaseInOut;
        ta.style = UITweener.Style.Once;
        ta.ignoreTimeScale = true;
        ta.delay = 0;
        ta.duration = time;
        ta.steeperCurves = true;
        ta.eventReceiver = gameObject;
        ta.callWhenFinished = "FadeInFinish";
        ta.from = 0;
        ta.to = 1;

        if (act != null)
        {
            m_FadeInDelegate += act;
        }

        m_FadeType = FADE_TYPE.FADE_IN;
    }

    /// <summary>
    /// The coroutine always delays 0.5 seconds; the time argument only sets the tween duration.
    /// </summary>
    public static void CallFadeOut(System.Action act, float time = 0.5f)
    {
        m_This.StartCoroutine(m_This.CallFadeOut_(act, time));
    }

    IEnumerator CallFadeOut_(System.Action act, float time)
    {
        yield return new WaitForSeconds(0.5f);
        FadeOut(act, time);
    }

    public static void CallFadeIn(System.Action act, float time = 1f)
    {
        m_This.FadeIn(act, time);
    }
    public static void DestroyFadeOutAction(System.Action act)
    {
        m_This.DestoryFadeOut(act);
    }

    public static void DestoryFadeInAction(System.Action act)
    {
        m_This.DestoryFadeIn(act);
    }

    protected void FadeOutFinish(TweenAlpha ta)
    {
        if (ta != null)
        {
            Destroy(ta);
        }
        // a second fade-out still on the object, left when it is switched off, would end the next fade-in
        foreach (TweenAlpha fade in GetComponents<TweenAlpha>())
            Destroy(fade);

        if (m_FadeOutDelegate != null)
        {
            m_FadeOutDelegate();
        }

        m_FadeType = FADE_TYPE.FADE_NONE;

        CSPostProcessScript.StopRadialBlur();
        s_MaskButton.isEnabled = false;
        s_ThisGO.SetActiveRecursively(false);
    }

    protected void FadeInFinish(TweenAlpha ta)
    {
        if (ta != null)
        {
            Destroy(ta);
        }

        if (m_FadeInDelegate != null)
        {
            m_FadeInDelegate();
        }

        m_FadeType = FADE_TYPE.FADE_NONE;

        // Once a fade-in ends, unused assets are unloaded and a garbage collection is forced.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();


    }

}
