/*
 * Drives a group of menu buttons: it slides each button on or off screen and shows a badge when
 * any mission is completed. Awake stores the live instance in a static field, which lets other
 * code call RefreshMissionNotification without a reference, and OnDestroy clears that field. Start
 * refreshes the badge and disables all six buttons while the tutorial is not at END. FadeInMission
 * re-enables the mission button only at the mission tutorial step. Each fade changes only the
 * local Y over 0.75 s with an ease-out and keeps the current X, so these methods do not move
 * buttons sideways.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSAccessoryButtonPanelControlScript : MonoBehaviour
{
    public GameObject m_OptionButton;
    public GameObject m_BackButton;
    public GameObject m_Diamond;
    public GameObject m_Coin;
    public GameObject m_Mission;
    public GameObject m_MissionNotification;
    public GameObject m_MailButton;
    /// <summary>
    /// Awake sets this and OnDestroy sets it back to null. OnDestroy clears it unconditionally, so
    /// destroying any instance empties the field, even if a later instance wrote it.
    /// </summary>
    public static CSAccessoryButtonPanelControlScript m_This = null; 
    /// <summary>
    /// These are on-screen Y targets. The first is used by option, mail and mission, the second by
    /// back, and the third by diamond and coin. The fade-out targets are literals in each method
    /// instead: -200 for option, mail and mission, and 200 for back, diamond and coin.
    /// </summary>
    protected float m_LBFadeInYPosition = 60.0f;
    protected float m_LTFadeInYPosition = 10.0f;
    protected float m_RTFadeInYPosition = -40.0f;
	// Use this for initialization
    void Awake()
    {
        m_This = this;
    }
    
    void OnDestroy()
    {
        m_This = null;
    }
	
	void Start ()
    {
        // The badge is updated before the tutorial check, so it reflects saved mission state even
        // while the buttons are locked.
        UpdateMissionNotification();
		// Any tutorial step other than END disables every button. Each referenced object must
		// carry a UIButton, because the result of GetComponent is used without a check.
		if( CSSaveDataScript.m_TutorialStep != CSSaveDataScript.TUTORIALSTEP_TYPE.END )
		{
			UIButton button;
			button = m_OptionButton.GetComponent<UIButton>();
			button.isEnabled = false;
			button = m_BackButton.GetComponent<UIButton>();
			button.isEnabled = false;
			button = m_Diamond.GetComponent<UIButton>();
			button.isEnabled = false;
			button = m_Coin.GetComponent<UIButton>();
			button.isEnabled = false;
			button = m_Mission.GetComponent<UIButton>();
			button.isEnabled = false;
            button = m_MailButton.GetComponent<UIButton>();
            button.isEnabled = false;
		}
	}
    
    /// <summary>
    /// Option and mail use the same target Y and timing, so they arrive together. Either one may be
    /// unassigned.
    /// </summary>
    public void FadeInOption()
    {
        if(m_OptionButton)
            CSFunctionScript.LocalMoveTo(m_OptionButton.transform, new Vector3(m_OptionButton.transform.localPosition.x, m_LBFadeInYPosition, 0.0f), 0.75f, EaseType.EaseOutQuad, null, 0.0f);
        if(m_MailButton)
            CSFunctionScript.LocalMoveTo(m_MailButton.transform, new Vector3(m_MailButton.transform.localPosition.x, m_LBFadeInYPosition, 0.0f), 0.75f, EaseType.EaseOutQuad, null, 0.0f);
    }
    
    /// <summary>
    /// This reverses FadeInOption by sending both buttons to Y -200, the opposite direction from
    /// the top group, which leaves at +200.
    /// </summary>
    public void FadeOutOption()
    {
        if(m_OptionButton)
            CSFunctionScript.LocalMoveTo(m_OptionButton.transform, new Vector3(m_OptionButton.transform.localPosition.x, -200.0f, 0.0f), 0.75f, EaseType.EaseOutQuad, null, 0.0f);
        if(m_MailButton)
            CSFunctionScript.LocalMoveTo(m_MailButton.transform, new Vector3(m_MailButton.transform.localPosition.x,-200.0f, 0.0f), 0.75f, EaseType.EaseOutQuad, null, 0.0f);
    }
    
    public void FadeInBack()
    {
		// An unassigned back button makes this a no-op rather than throwing.
		if( m_BackButton == null )
			return;
        CSFunctionScript.LocalMoveTo(m_BackButton.transform, new Vector3(m_BackButton.transform.localPosition.x, m_LTFadeInYPosition, 0.0f), 0.75f, EaseType.EaseOutQuad, null, 0.0f);
    }
    
    public void FadeOutBack()
    {
		if( m_BackButton == null )
			return;
        // Back leaves upward to Y 200, while the option, mail and mission buttons leave downward
        // to -200.
        CSFunctionScript.LocalMoveTo(m_BackButton.transform, new Vector3(m_BackButton.transform.localPosition.x, 200f, 0.0f), 0.75f, EaseType.EaseOutQuad, null, 0.0f);
    }
    
    public void FadeInDiamond()
    {
		if( m_Diamond == null )
			return;
        CSFunctionScript.LocalMoveTo(m_Diamond.transform, new Vector3(m_Diamond.transform.localPosition.x, m_RTFadeInYPosition, 0.0f), 0.75f, EaseType.EaseOutQuad, null, 0.0f);
    }
    
    public void FadeOutDiamond()
    {
		if( m_Diamond == null )
			return;
        CSFunctionScript.LocalMoveTo(m_Diamond.transform, new Vector3(m_Diamond.transform.localPosition.x, 200f, 0.0f), 0.75f, EaseType.EaseOutQuad, null, 0.0f);
    }
    
    public void FadeInCoin()
    {
		if( m_Coin == null )
			return;
        CSFunctionScript.LocalMoveTo(m_Coin.transform, new Vector3(m_Coin.transform.localPosition.x, m_RTFadeInYPosition, 0.0f), 0.75f, EaseType.EaseOutQuad, null, 0.0f);
    }
    
    public void FadeOutCoin()
    {
		if( m_Coin == null )
			return;
        CSFunctionScript.LocalMoveTo(m_Coin.transform, new Vector3(m_Coin.transform.localPosition.x, 200f, 0.0f), 0.75f, EaseType.EaseOutQuad, null, 0.0f);
    }
    
    public void FadeInMission()
    {
		if( m_Mission == null )
			return;
        // Only at this tutorial step does sliding in undo the disable done in Start, and only for
        // the mission button. All other buttons stay disabled until the tutorial ends and the
        // scene restarts this script.
        if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_MISSION_BUTTON)
        {
            UIButton button = m_Mission.GetComponent<UIButton>();
            button.isEnabled = true;
        }
        CSFunctionScript.LocalMoveTo(m_Mission.transform, new Vector3(m_Mission.transform.localPosition.x, m_LBFadeInYPosition, 0.0f), 0.75f, EaseType.EaseOutQuad, null, 0.0f);
    }
    
    public void FadeOutMission()
    {
		if( m_Mission == null )
			return;
        CSFunctionScript.LocalMoveTo(m_Mission.transform, new Vector3(m_Mission.transform.localPosition.x, -200f, 0.0f), 0.75f, EaseType.EaseOutQuad, null, 0.0f);
    }

    /// <summary>
    /// The badge is hidden first. It is then shown at the first completed mission found, checking
    /// daily missions, then the tutorial mission, then challenge missions, and the method returns
    /// as soon as one matches. For example, with three daily slots where slot 1 is valid and
    /// completed, the badge is shown and the tutorial and challenge missions are never read. Slots
    /// that fail their validity check are skipped without reading their info.
    /// </summary>
    public void UpdateMissionNotification()
    {
        m_MissionNotification.SetActiveRecursively(false);
        for(int i=0;i<CSMissionScript.Instance.GetDailyMissionCount();i++)
        {
            if( CSMissionScript.Instance.IsDailyMissionValid(i) )
            {
                CSMissionInfo missioninfo = CSMissionScript.Instance.GetDailyMissionInfo(i);
                if( missioninfo.m_completed )
                {
                    m_MissionNotification.SetActiveRecursively(true);
                    return;
                }
            }
        }
        // Unlike the daily and challenge lists, the tutorial mission has no validity check. Its
        // info is read directly, so it must always be non-null.
        CSMissionInfo tutorialmissioninfo = CSMissionScript.Instance.GetTutorialMissionInfo();
        if( tutorialmissioninfo.m_completed )
        {
            m_MissionNotification.SetActiveRecursively(true);
            return;
        }
        for(int i=0;i<CSMissionScript.Instance.GetChallengeMissionCount();i++)
        {
            if( CSMissionScript.Instance.IsChallengeMissionValid(i) )
            {
                CSMissionInfo missioninfo = CSMissionScript.Instance.GetChallengeMissionInfo(i);
                if( missioninfo.m_completed )
                {
                    m_MissionNotification.SetActiveRecursively(true);
                    return;
                }
            }
        }
    }
    
    /// <summary>
    /// This does nothing when no panel instance is alive, so callers can use it at any time.
    /// </summary>
    public static void RefreshMissionNotification()
    {
        if(m_This != null)
        {
            m_This.UpdateMissionNotification();
        }
    }
}
