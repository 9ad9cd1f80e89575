/*
 * Play button on the item-over screen. If both selected items are in stock, it unpauses time,
 * fades in over 1 s and switches to the gameplay module in FadeInFinish, then fades out over 0.5
 * s. Otherwise it shows a notification naming what ran out and passes DoPlay as the callback, so
 * play still starts once that panel closes. Clicks during any fade are ignored.
 */
using UnityEngine;

public class CSItemOverPlayButtonScript : MonoBehaviour 
{

    public GameObject m_UIRoot;
    public CSItemOverNotificationPanelScript m_NotificationPanelScript;

    #region mono function
    void OnClick() 
    {
        if (CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADE_NONE)
        {
            return;
        }

        // If no panel is linked or the string-table text is missing, the click ends with no
        // notification and no play.
        if (CSItemOverControlScript.IsItemOver() == CSItemOverControlScript.ITEMOVER_TYPE.ITEMBOTHHAVE)
        {
            DoPlay();
        }
        else
        {
            ShowNotification();
        }
    
	}
    #endregion

    private void DoPlay()
    {
        // Restores normal time in case the game was paused.
        Time.timeScale = 1;
        CSFadeUIScript.Instance.SetActiveRecursively(true);
        CSFadeUIScript.CallFadeIn(FadeInFinish, 1.0f );
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
    }

    private void FadeInFinish()
    {
        CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE);
        // Runs after the module change: passes itself to DestoryFadeInAction, then starts the 0.5
        // s fade-out.
        CSFadeUIScript.DestoryFadeInAction(FadeInFinish);
        CSFadeUIScript.CallFadeOut(null, 0.5f);
    }

    /// <summary>
    /// check item over or not to show hint message
    /// </summary>
    private void ShowNotification()
    {
        if (m_NotificationPanelScript == null)
        {
            return;
        }

        // Same lookup as CSItemOverControlScript.ShowNotification, but with the
        // BIKINI_SWIMRING_MESSAGE and BIKINI_MESSAGE texts.
        CSItemOverControlScript.ITEMOVER_TYPE overID = CSItemOverControlScript.IsItemOver();
        if (overID != CSItemOverControlScript.ITEMOVER_TYPE.ITEMBOTHHAVE)
        {
            CSDataBaseScript.CSBikiniData bikini = null;
            CSDataBaseScript.CSSwimringData swimring = null;
            switch (overID)
            {
                case CSItemOverControlScript.ITEMOVER_TYPE.ITEMBIKINIOVER:
                    bikini = CSDataBaseScript.GetInstance().GetBikiniData(CSSelectScript.m_SelectBikini.m_BikiniType);
                    break;
                case CSItemOverControlScript.ITEMOVER_TYPE.ITEMSWIMRINGOVER:
                    swimring = CSDataBaseScript.GetInstance().GetSwimringData(CSSelectScript.m_SelectSwimring.m_SwimringType);
                    break;
                case CSItemOverControlScript.ITEMOVER_TYPE.ITEMBOTHOVER:
                    bikini = CSDataBaseScript.GetInstance().GetBikiniData(CSSelectScript.m_SelectBikini.m_BikiniType);
                    swimring = CSDataBaseScript.GetInstance().GetSwimringData(CSSelectScript.m_SelectSwimring.m_SwimringType);
                    break;
            }

            string message = null;
            if (bikini != null && swimring != null)
            {
                string tmp = CSStringTableManagerScript.GetString(CSStringTableManagerScript.STRING_ID.BIKINI_SWIMRING_MESSAGE);
                if (tmp != null)
                {
                    message = string.Format(tmp, bikini.m_BikiniNameCHT, swimring.m_SwimringNameCHT);
                }
            }
            else if (bikini != null)
            {
                string tmp = CSStringTableManagerScript.GetString(CSStringTableManagerScript.STRING_ID.BIKINI_MESSAGE);
                if (tmp != null)
                {
                    message = string.Format(tmp, bikini.m_BikiniNameCHT);
                }
            }
            else if (swimring != null)
            {
                string tmp = CSStringTableManagerScript.GetString(CSStringTableManagerScript.STRING_ID.BIKINI_MESSAGE);
                if (tmp != null)
                {
                    message = string.Format(tmp, swimring.m_SwimringNameCHT);
                }
            }

            if (message != null)
            {
                // DoPlay is handed over as the callback, so the game starts after the panel's
                // Finish runs, whether it closed by itself or through Hide.
                m_NotificationPanelScript.Show(message, DoPlay);
            }
        }
    }
}
