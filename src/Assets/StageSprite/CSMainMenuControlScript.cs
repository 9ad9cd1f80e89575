/*
 * Drives the title screen. On start it either animates the three logo sprites in and then slides
 * the main buttons into place, or, when a direct stage-menu open was requested, snaps everything
 * into place and opens the stage menu at once. Button slides end in FadeFinish, which flips
 * m_Type, clears the fading flags and may open the login reward panel. While a slide runs,
 * m_IsFading and the shared CSPanelControllerScript.IsMenuFading flag block new taps. The tutorial
 * step, saved coupon and announcement data, and mission state decide which buttons are enabled,
 * which notifications show and which tutorial step is triggered.
 */
using UnityEngine;


using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSMainMenuControlScript : MonoBehaviour
{
    public enum MAINMENU_TYPE
    {
        NONE = 0,
        MAINBUTTON_FADEIN,
        MAINBUTTON_FADEOUT,
    }

    void Start()
    {
        // During the two press-play tutorial steps, the collect and coupon buttons are disabled,
        // so only the play button is usable.
        if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST || CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND)
		{
            UIButton button = m_CollectButton.GetComponent<UIButton>();
	        button.isEnabled = false;

            button = m_CouponButton.GetComponent<UIButton>();
			button.isEnabled = false;
		}
		else
		{
            UIButton button = m_CollectButton.GetComponent<UIButton>();
	        button.isEnabled = true;

            button = m_CouponButton.GetComponent<UIButton>();
            button.isEnabled = true;
		}

        // Finding the accessory panel is optional here, but SetMainButtonPos and MainButtonFadeIn
        // call it without a check, so it must be found before either of them runs.
        GameObject option_anchor = GameObject.FindGameObjectWithTag("AccessoryButton");
        if (option_anchor != null)
        {
            m_AccessoryButtonPanelControlScript = option_anchor.GetComponent<CSAccessoryButtonPanelControlScript>();
        }

        // Set by SetOpenStageMenu before this menu starts, and cleared right away so the logo
        // animation is skipped only for this start.
        if (m_directOpenStageMenu)
        {
            m_directOpenStageMenu = false;

            SetMainButtonPos();
            m_playButtonScript.OpenStageMenu();
        }
        else
        {
            Vector3 pos;
            Vector3 scale;

            // Game Logo
            pos = m_Angel3.transform.localPosition;
            scale = m_Angel3.transform.localScale;
            // Each logo sprite starts at the centre, enlarged and transparent, and tweens back to
            // the position and scale saved just before; the three tweens start 0.5 s, 0.75 s and
            // 1.0 s after Start.
            m_Angel3.transform.localPosition = new Vector3(0.0f, m_Angel3.transform.localPosition.y, 0.0f);
            m_Angel3.transform.localScale = m_Angel3.transform.localScale * 1.5f;
            m_Angel3.color = new Color(1.0f, 1.0f, 1.0f, 0);
            m_Angel3.transform.LocalMoveTo(pos, m_AngelBlendingTime, EaseType.EaseInOutQuart, null, 0.5f);
            m_Angel3.transform.LocalScaleTo(scale, m_AngelBlendingTime, EaseType.EaseInOutQuart, null, 0.5f, false);
            m_Angel3.ColorTo(Color.white, m_AngelBlendingTime, EaseType.EaseInOutQuart, null, 0.5f, false);

            pos = m_Angel2.transform.localPosition;
            scale = m_Angel2.transform.localScale;
            // Angel2 starts from Angel3's already changed values: Angel3's y, and 1.5 times
            // Angel3's enlarged scale, which is 2.25 times Angel3's saved scale.
            m_Angel2.transform.localPosition = new Vector3(0.0f, m_Angel3.transform.localPosition.y, 0.0f);
            m_Angel2.transform.localScale = m_Angel3.transform.localScale * 1.5f;
            m_Angel2.color = new Color(1.0f, 1.0f, 1.0f, 0);
            m_Angel2.transform.LocalMoveTo(pos, m_AngelBlendingTime, EaseType.EaseInOutQuart, null, 0.75f);
            m_Angel2.transform.LocalScaleTo(scale, m_AngelBlendingTime, EaseType.EaseInOutQuart, null, 0.75f, false);
            m_Angel2.ColorTo(Color.white, m_AngelBlendingTime, EaseType.EaseInOutQuart, null, 0.75f, false);

            scale = m_Angel1.transform.localScale;
            // Angel1 keeps its position and starts at twice Angel3's enlarged scale. Its colour
            // tween starts last and so finishes last, and it calls GameLogoFadeInFinish to slide
            // the buttons in.
            m_Angel1.transform.localScale = m_Angel3.transform.localScale * 2.0f;
            m_Angel1.color = new Color(1.0f, 1.0f, 1.0f, 0);
            m_Angel1.transform.LocalScaleTo(scale, m_AngelBlendingTime, EaseType.EaseInOutQuart, null, 1.0f, false);
            m_Angel1.ColorTo(Color.white, m_AngelBlendingTime, EaseType.EaseInOutQuart, GameLogoFadeInFinish, 1.0f, false);

            CSPanelControllerScript.ShowGameLogoBG();
        }

        // Stays set until FadeFinish, and while it is set the play and tap-to-start clicks are
        // ignored.
        CSPanelControllerScript.IsMenuFading = true;
        m_CouponNotification.SetActiveRecursively(false);
        CSMissionScript.Instance.UpdateMission(false);
        UpdateMissionNotification();
        CSFadeMaskButtonScript.Enable(true);
    }

    /// <summary>
    /// Shows the mission badge if any valid daily mission, the tutorial mission or any valid
    /// challenge mission is completed, stopping at the first one found; otherwise the badge stays
    /// hidden.
    /// </summary>
    public void UpdateMissionNotification()
    {
        m_MissionNotification.SetActiveRecursively(false);

        CSMissionInfo mission_info;

        // Daily mission check
        for(int i = 0; i < CSMissionScript.Instance.GetDailyMissionCount(); ++i)
        {
            if (CSMissionScript.Instance.IsDailyMissionValid(i))
            {
                mission_info = CSMissionScript.Instance.GetDailyMissionInfo(i);
                if (mission_info.m_completed)
                {
                    m_MissionNotification.SetActiveRecursively(true);
                    return;
                }
            }
        }

        mission_info = CSMissionScript.Instance.GetTutorialMissionInfo();
        if (mission_info.m_completed)
        {
            m_MissionNotification.SetActiveRecursively(true);
            return;
        }

        // challenge mission check
        for (int i = 0; i < CSMissionScript.Instance.GetChallengeMissionCount(); ++i)
        {
            if (CSMissionScript.Instance.IsChallengeMissionValid(i))
            {
                mission_info = CSMissionScript.Instance.GetChallengeMissionInfo(i);
                if (mission_info.m_completed)
                {
                    m_MissionNotification.SetActiveRecursively(true);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Instant version of MainButtonFadeIn: puts the three buttons at x m_ButtonX and the logo
    /// sprites at their final spots without tweening, and runs the same tutorial trigger. It does
    /// not call FadeFinish.
    /// </summary>
    void SetMainButtonPos() {
        Vector3 pos = new Vector3(m_ButtonX, m_PlayButton.transform.localPosition.y, 0.0f);
        m_PlayButton.transform.localPosition = pos;

        pos = new Vector3(m_ButtonX, m_CouponButton.transform.localPosition.y, 0.0f);
        m_CouponButton.transform.localPosition = pos;

        m_CouponNotification.SetActiveRecursively(CSSaveDataScript.m_newCoupon);
		

        pos = new Vector3(m_ButtonX, m_CollectButton.transform.localPosition.y, 0.0f);
        m_CollectButton.transform.localPosition = pos;

        m_Angel1.transform.localPosition = new Vector3(130.0f, -200.0f, 0.0f);
        m_Angel2.transform.localPosition = new Vector3(300.0f, -200.0f, 0.0f);
        m_Angel3.transform.localPosition = new Vector3(440.0f, -200.0f, 0.0f);
        m_AccessoryButtonPanelControlScript.FadeInOption();


        // In a press-play tutorial step, the tutorial overlay is advanced and both tutorial start
        // events are logged.
        if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST || CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND)
		{
            CSTutorialStepScript.ChangeStep(true);
            CSFlurryEventHandler.Instance.Tutorial01_Start();
            CSFlurryEventHandler.Instance.Tutorial02_Start();
		}
    }

    /// <summary>
    /// Slides the three buttons to x m_ButtonX, keeping their y, with starts 0 s, 0.25 s and 0.5 s
    /// apart. The collect button starts last and calls FadeFinish when it arrives. The logo sprites
    /// move to fixed spots at the same time.
    /// </summary>
    public void MainButtonFadeIn()
    {
        Vector3 temp;

        // Play Button Pos
        temp = new Vector3(m_ButtonX, m_PlayButton.transform.localPosition.y, 0.0f);
		m_PlayButton.transform.LocalMoveTo(temp, m_BlendingTime, EaseType.EaseInOutCirc, null, 0.0f);

        // Coupon Button Pos
        temp = new Vector3(m_ButtonX, m_CouponButton.transform.localPosition.y, 0.0f);
        m_CouponButton.transform.LocalMoveTo(temp, m_BlendingTime, EaseType.EaseInOutCirc, null, 0.25f);

		// CouponNotification
        m_CouponNotification.SetActiveRecursively(CSSaveDataScript.m_newCoupon);

        // Collect Button Pos
        temp = new Vector3(m_ButtonX, m_CollectButton.transform.localPosition.y, 0.0f);
		m_CollectButton.transform.LocalMoveTo(temp, m_BlendingTime, EaseType.EaseInOutCirc, FadeFinish, 0.5f);

        // Angel 1
        temp = new Vector3(130.0f, -200.0f, 0.0f);
        m_Angel1.transform.LocalMoveTo(temp, m_BlendingTime, EaseType.EaseInOutQuart, null, 0.0f);

        // Angel 2
        temp = new Vector3(300.0f, -200.0f, 0.0f);
        m_Angel2.transform.LocalMoveTo(temp, m_BlendingTime, EaseType.EaseInOutQuart, null, 0.0f);

        // Angel 3
        temp = new Vector3(440.0f, -200.0f, 0.0f);
        m_Angel3.transform.LocalMoveTo(temp, m_BlendingTime, EaseType.EaseInOutQuart, null, 0.0f);

        // Option Button
        m_AccessoryButtonPanelControlScript.FadeInOption();

        if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST || CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND)
		{
            CSTutorialStepScript.ChangeStep(true);
            CSFlurryEventHandler.Instance.Tutorial01_Start();
            CSFlurryEventHandler.Instance.Tutorial02_Start();
		}
    }
    public void MainButtonFadeOut()
    {
    }

    /// <summary>
    /// Ignored while a slide runs. m_Type records the last finished direction, so FADEOUT (the
    /// start value) slides the buttons in and FADEIN slides them out; FadeFinish clears m_IsFading.
    /// </summary>
    public void MainButtonFadeInOut()
    {
        if (m_IsFading == true)
            return;

        if (m_Type == MAINMENU_TYPE.MAINBUTTON_FADEOUT)
        {
            MainButtonFadeIn();
        }
        else if (m_Type == MAINMENU_TYPE.MAINBUTTON_FADEIN)
        {
            MainButtonFadeOut();
        }

        m_IsFading = true;
    }

    /// <summary>
    /// Asks the next main menu Start to open the stage menu directly; CSPlayButtonScript ignores
    /// clicks while this is set.
    /// </summary>
    public static void SetOpenStageMenu()
    {
        m_directOpenStageMenu = true;
    }

    /// <summary>
    /// Flips m_Type to the direction just finished and clears both fading flags.
    /// </summary>
    void FadeFinish()
    {
        if(m_Type == MAINMENU_TYPE.MAINBUTTON_FADEOUT)
        {
            m_Type = MAINMENU_TYPE.MAINBUTTON_FADEIN;
            // The announcement web view opens at most once per run: only on a slide-in, with the
            // CHINESE_CHT language and a non-empty announcement URL.
            if (LocalizedString.Language == LocalizedString.LANGUAGE.CHINESE_CHT && !m_didShowBullentin &&
                CSSaveDataScript.m_AnnounceUrl != null && CSSaveDataScript.m_AnnounceUrl.Length > 0)
            {
                m_didShowBullentin = true;

                EtceteraAndroid.showWebView(CSSaveDataScript.m_AnnounceUrl);
            }
        }
		else if(m_Type == MAINMENU_TYPE.MAINBUTTON_FADEIN)
		{
			m_Type = MAINMENU_TYPE.MAINBUTTON_FADEOUT;
		}
        m_IsFading = false;

        CSPanelControllerScript.IsMenuFading = false;

		// After the tutorial, the login reward panel opens when no reward date is saved or when at
		// least one whole day has passed since that date.
		if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
		{
            if (CSSaveDataScript.m_RewardDate.Length == 0)
            {
                CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.LOGINREWARD_PANEL);
            }
            else
            {
                // m_RewardDate holds DateTime ticks as a decimal string. TimeSpan.Days counts
                // whole days, so 23 hours since gives 0 and no panel, and 25 hours gives 1.
                long ticks = long.Parse(CSSaveDataScript.m_RewardDate);
                System.DateTime reward_date = new System.DateTime(ticks);

                if ((System.DateTime.Now - reward_date).Days >= 1)
                {
                    CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.LOGINREWARD_PANEL);
                }
            }
		}

        CSFadeMaskButtonScript.Enable(false);
    }

    /// <summary>
    /// Slides the menu root to its on-screen spot over 0.75 s and shows the logo background.
    /// </summary>
    void FadeIn()
    {
		gameObject.transform.LocalMoveTo(new Vector3(0, 0, 30.0f), 0.75f, EaseType.EaseOutQuad, null, 0f);
        CSPanelControllerScript.ShowGameLogoBG();
	}

    /// <summary>
    /// FadeOut, FadeOutForStore and FadeOutForCredit move the root 1500 units off screen to the
    /// right, down or left respectively, over 0.75 s.
    /// </summary>
    void FadeOut()
    {
		gameObject.transform.LocalMoveTo(new Vector3(1500.0f, 0, 30.0f), 0.75f, EaseType.EaseInQuad, null, 0f);
        CSPanelControllerScript.HideGameLogoBG();
	}

    void FadeOutForStore()
    {
		gameObject.transform.LocalMoveTo(new Vector3(0, -1500.0f, 30.0f), 0.75f, EaseType.EaseInQuad, null, 0f);
	}

    void FadeOutForCredit()
    {
		gameObject.transform.LocalMoveTo(new Vector3(-1500.0f, 0, 30.0f), 0.75f, EaseType.EaseInQuad, null, 0f);
	}

    /// <summary>
    /// Hands over from the logo animation to the button slide.
    /// </summary>
    void GameLogoFadeInFinish()
    {
        MainButtonFadeIn();
    }

    public float m_BlendingTime = 0.75f;

    /// <summary>
    /// The last finished slide direction; it starts as FADEOUT so the first toggle slides the
    /// buttons in.
    /// </summary>
    protected MAINMENU_TYPE m_Type = MAINMENU_TYPE.MAINBUTTON_FADEOUT;
    protected float m_AngelBlendingTime = 0.5f;
    /// <summary>
    /// Target x for all three main buttons.
    /// </summary>
    protected float m_ButtonX = 250.0f;

    public GameObject m_PlayButton;
    public GameObject m_CouponButton;
    public GameObject m_CollectButton;
    public UISprite m_Angel1;
    public UISprite m_Angel2;
    public UISprite m_Angel3;
    public Vector3 m_FadeOffset;
    public GameObject m_MissionNotification;
    public GameObject m_CouponNotification;
    public CSPlayButtonScript m_playButtonScript;

    protected bool m_IsFading = false;

    protected CSAccessoryButtonPanelControlScript m_AccessoryButtonPanelControlScript;

    /// <summary>
    /// Static so it can be set before this menu exists; it is read by Start and by
    /// CSPlayButtonScript.
    /// </summary>
    public static bool m_directOpenStageMenu = false;
    /// <summary>
    /// Static, so the announcement shows once per run of the app rather than once per menu.
    /// </summary>
    private static bool m_didShowBullentin = false;
}
