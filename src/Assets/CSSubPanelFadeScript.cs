/*
 * Slides a sub panel between two local positions with HOTween. FadeIn snaps it to m_FromPosition
 * and eases it to m_ToPosition, and FadeOut runs the reverse and destroys this object when it
 * ends.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSSubPanelFadeScript : MonoBehaviour
{
	public GameObject m_Panel;
	public Vector3 m_FromPosition;
	public Vector3 m_ToPosition;

	void FadeOutFinish()
	{
		Destroy(gameObject);
	}


	void FadeOut()
	{
		if(m_Panel == null)
			return;

		// Snapping to the start point and killing any running tween on the transform makes the
		// slide begin cleanly, even if a previous one is mid-way.
		m_Panel.transform.localPosition = m_ToPosition;
		HOTween.Kill(m_Panel.transform);
		TweenParms parms = new TweenParms();
		parms.AutoKill(true);
		parms.Prop("localPosition", m_FromPosition);
		parms.Ease(EaseType.EaseInBack);
		// Destroys the object this script is on, which need not be m_Panel itself.
		parms.OnComplete(FadeOutFinish);
		HOTween.To(m_Panel.transform, 0.5f, parms);

	}

	void FadeIn()
	{
		if(m_Panel == null)
			return;

		m_Panel.transform.localPosition = m_FromPosition;
		HOTween.Kill(m_Panel.transform);
		TweenParms parms = new TweenParms();
		parms.AutoKill(true);
		parms.Prop("localPosition", m_ToPosition);
		parms.Ease(EaseType.EaseOutQuad);
		HOTween.To(m_Panel.transform, 0.5f, parms);


	}
}
