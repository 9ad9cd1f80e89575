/*
 * Slides the settings panel in from x -1500 and back out, and destroys the panel once it has slid
 * out. CSFadeMaskButtonScript is enabled for the length of each slide.
 */
using UnityEngine;

public class CSSettingPanelScript : MonoBehaviour
{
    public GameObject m_Music;
    public GameObject m_Sound;
    public UILabel m_GyroText;
    public UILabel m_HandText;

    // Use this for initialization
    void Start()
    {
        transform.localPosition = new Vector3(-1500, 0, 0);

        // CSSettingScript.Switch moves the switch by a relative offset. It is therefore sent only
        // when the saved option is off, flipping the control once from its prefab layout.
        if (m_Music != null)
        {
            if (!CSSaveDataScript.m_OptionSaveData.m_MusicOn)
                m_Music.SendMessage("Switch", CSSaveDataScript.m_OptionSaveData.m_MusicOn);
        }

        if (m_Sound != null)
        {
            if (!CSSaveDataScript.m_OptionSaveData.m_SoundOn)
                m_Sound.SendMessage("Switch", CSSaveDataScript.m_OptionSaveData.m_SoundOn);
        }

        // Exactly one of the two labels is shown, chosen by the accelerometer option.
        m_GyroText.gameObject.SetActiveRecursively(CSSaveDataScript.m_OptionSaveData.m_UseAccelerometer);
        m_HandText.gameObject.SetActiveRecursively(!CSSaveDataScript.m_OptionSaveData.m_UseAccelerometer);
    }

    void FadeIn()
    {
        transform.localPosition = new Vector3(-1500, 0, 0);
        CSFunctionScript.LocalMoveTo(transform, Vector3.zero,
        0.75f, Holoville.HOTween.EaseType.EaseInOutQuad, FadeInFinish);

        CSFadeMaskButtonScript.Enable(true);
    }

    void FadeInFinish()
    {
        CSFadeMaskButtonScript.Enable(false);
    }

    void FadeOut()
    {
        CSFunctionScript.LocalMoveTo(transform,
        new Vector3(-1500, 0, 0), 0.5f, Holoville.HOTween.EaseType.EaseInBack, FadeOutFinish);

        CSFadeMaskButtonScript.Enable(true);
    }

    void FadeOutFinish()
    {
        // Destroy takes effect at the end of the frame, so the next line still runs and disables
        // the mask.
        Destroy(gameObject);
        CSFadeMaskButtonScript.Enable(false);
    }
}
