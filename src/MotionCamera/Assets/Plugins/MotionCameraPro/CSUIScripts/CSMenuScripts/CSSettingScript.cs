/*
 * A toggle for music, sound or control mode. A click flips the matching saved option and updates
 * the switch graphic or mode labels and the audio manager. It then saves the options and plays the
 * click sound.
 */
using UnityEngine;

public class CSSettingScript : MonoBehaviour
{
    public enum BUTTON_TYPE
    {
        MUSIC,
        SOUND,
        CONTROL
    }

    public BUTTON_TYPE m_ButtonType;

    public UILabel m_GyroText;
    public UILabel m_HandText;

    public UILabel m_OnOffText;
    public UISprite m_SwitchButton;

    /// <summary>
    /// Distance the knob and its ON/OFF label move on each Switch call.
    /// </summary>
    protected Vector3 m_SwitchOffset = new Vector3(100, 0, 0);

    /// <summary>
    /// Moves are relative, so calls must alternate. Starting with the knob at x 0, Switch(true)
    /// puts it at 100 and the label 100 to the left, and Switch(false) brings both back; two true
    /// calls in a row would push the knob to 200.
    /// </summary>
    void Switch(bool enable)
    {
        if (enable)
        {
            m_SwitchButton.transform.localPosition += m_SwitchOffset;
            m_OnOffText.text = "ON";
            m_OnOffText.color = Color.white;
            m_OnOffText.transform.localPosition -= m_SwitchOffset;
        }
        else
        {
            m_SwitchButton.transform.localPosition -= m_SwitchOffset;
            m_OnOffText.text = "OFF";
            m_OnOffText.color = Color.gray;
            m_OnOffText.transform.localPosition += m_SwitchOffset;
        }
    }

    void OnClick()
    {
        if (m_ButtonType == BUTTON_TYPE.CONTROL)
        {
            // Control mode flips the accelerometer option and shows the matching label, without
            // moving the switch.
            CSSaveDataScript.m_OptionSaveData.m_UseAccelerometer = !CSSaveDataScript.m_OptionSaveData.m_UseAccelerometer;

            m_GyroText.gameObject.SetActiveRecursively(CSSaveDataScript.m_OptionSaveData.m_UseAccelerometer);
            m_HandText.gameObject.SetActiveRecursively(!CSSaveDataScript.m_OptionSaveData.m_UseAccelerometer);
        }
        else if (m_ButtonType == BUTTON_TYPE.MUSIC)
        {
            CSSaveDataScript.m_OptionSaveData.m_MusicOn = !CSSaveDataScript.m_OptionSaveData.m_MusicOn;
            Switch(CSSaveDataScript.m_OptionSaveData.m_MusicOn);
            CSAudioManager.EnableMusic(CSSaveDataScript.m_OptionSaveData.m_MusicOn);

            // Turning music back on also starts the main theme.
            if (CSSaveDataScript.m_OptionSaveData.m_MusicOn)
            {
                CSAudioManager.PlayMusic((int)(CSGlobalDefineScript.MUSIC.MAIN_THEME), false, true);
            }
        }
        else if (m_ButtonType == BUTTON_TYPE.SOUND)
        {
            CSSaveDataScript.m_OptionSaveData.m_SoundOn = !CSSaveDataScript.m_OptionSaveData.m_SoundOn;
            Switch(CSSaveDataScript.m_OptionSaveData.m_SoundOn);
            CSAudioManager.EnableSound(CSSaveDataScript.m_OptionSaveData.m_SoundOn);
        }

        // Options are saved after every click, CONTROL included.
        CSSaveDataScript.OptionSave();

        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
    }


}
