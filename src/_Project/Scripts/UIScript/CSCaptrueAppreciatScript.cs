/*
 * Shows a rating label that rises and fades. Start makes the label's text and effect colours
 * transparent at once. Each FadeIn moves the label back to its start position and fades it in over
 * 0.75 seconds while it rises 50 units over 2.5 seconds. It then fades out over 0.75 seconds after
 * a 1-second delay.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSCaptrueAppreciatScript : MonoBehaviour 
{
    public UILabel          m_Appreciat = null;


    /// <summary>
    /// Captured in Start so that every FadeIn restarts from the same place.
    /// </summary>
    protected Vector3       m_AppreciatPosition = Vector3.zero;
    
    void Start () 
    {
        this.m_AppreciatPosition = this.m_Appreciat.transform.localPosition;

        CSFunctionScript.FontColorTo(this.m_Appreciat, new Color(m_Appreciat.color.r, m_Appreciat.color.g, m_Appreciat.color.b, 0), new Color(m_Appreciat.effectColor.r, m_Appreciat.effectColor.g, m_Appreciat.effectColor.b, 0), 0, EaseType.EaseOutQuad, null, 0.0f);
    }

    public void FadeIn( int _plus )
    {
        this.m_Appreciat.transform.localPosition = this.m_AppreciatPosition;

        CSFunctionScript.FontColorTo(this.m_Appreciat, new Color(m_Appreciat.color.r, m_Appreciat.color.g, m_Appreciat.color.b, 1), new Color(m_Appreciat.effectColor.r, m_Appreciat.effectColor.g, m_Appreciat.effectColor.b, 1), 0.75f, EaseType.EaseOutQuad, FadeInFinish, 0.0f);
        CSFunctionScript.LocalMoveTo(this.m_Appreciat.transform, this.m_AppreciatPosition + new Vector3(0, 50, 0), 2.5f, EaseType.EaseOutQuad, null, 0.0f);
    }

    private void FadeInFinish()
    {
        CSFunctionScript.FontColorTo(this.m_Appreciat, new Color(m_Appreciat.color.r, m_Appreciat.color.g, m_Appreciat.color.b, 0), new Color(m_Appreciat.effectColor.r, m_Appreciat.effectColor.g, m_Appreciat.effectColor.b, 0), 0.75f, EaseType.EaseOutQuad, null, 1.0f);
    }
}
