/*
 * Controls the screen shown when the selected bikini or swimring has run out. IsItemOver compares
 * the save counts of the two selected items and is shared with the play button. Initial tells each
 * item card which list entry to show, then hides or moves the cards to match. ShowNotification
 * formats a string-table message naming what ran out. Update turns the play button on once both
 * items are in stock.
 */
using UnityEngine;

public class CSItemOverControlScript : MonoBehaviour {

    /// <summary>
    /// ITEMBIKINIOVER means the bikini count is zero, ITEMSWIMRINGOVER means the swimring count is
    /// zero, ITEMBOTHOVER both and ITEMBOTHHAVE neither.
    /// </summary>
    public enum ITEMOVER_TYPE
    {
        ITEMBOTHHAVE,
        ITEMBIKINIOVER,
        ITEMSWIMRINGOVER,
        ITEMBOTHOVER,
    }


    public UIButton m_PlayButton;
    public Transform m_BikiniItem;
    public Transform m_SwimringItem;
    public CSItemOverNotificationPanelScript m_NotificationPanelScript;

    #region mono functions
    void Start() 
    {
        Initial();

        ShowNotification();
	}

    void Update()
    {
        // This only ever enables; nothing here disables the button, so its starting state comes
        // from the scene.
        if (m_PlayButton.isEnabled == false && IsItemOver() == ITEMOVER_TYPE.ITEMBOTHHAVE)
        {
            m_PlayButton.isEnabled = true;
        }
    }
    #endregion

    #region public static functions
    public static ITEMOVER_TYPE IsItemOver()
    {
        bool hasBikini = false;
        bool hasSwimring = false;

        // Any non-zero count, including a negative one, counts as owned. The indices come from the
        // selected item's type enum.
        if (CSSaveDataScript.m_BikiniSaveArray[(int)CSSelectScript.m_SelectBikini.m_BikiniType].m_Count != 0)
        {
            hasBikini = true;
        }

        if (CSSaveDataScript.m_SwimringSaveArray[(int)CSSelectScript.m_SelectSwimring.m_SwimringType].m_Count != 0)
        {
            hasSwimring = true;
        }

        if (hasBikini && hasSwimring)
        { 
            return ITEMOVER_TYPE.ITEMBOTHHAVE;
        }

        if (!hasBikini && !hasSwimring)
        {
            return ITEMOVER_TYPE.ITEMBOTHOVER;
        }

        // Having the bikini but not the swimring means the swimring is the one that ran out. The
        // remaining case falls through to ITEMBIKINIOVER.
        if (hasBikini && !hasSwimring)
        {
            return ITEMOVER_TYPE.ITEMSWIMRINGOVER;
        }

        return ITEMOVER_TYPE.ITEMBIKINIOVER;


    }
    #endregion

    #region private functions
    private void Initial()
    {
        int pos = 0;
        // pos counts non-null entries before the selected bikini. With [A, null, B] and B
        // selected, the null is skipped without counting, so pos is 1.
        foreach(CSDataBaseScript.CSBikiniData data in CSDataBaseScript.GetInstance().m_BikiniDataArray)
        {
            if (data == null)
                continue;

            if (data.m_BikiniType != CSSelectScript.m_SelectBikini.m_BikiniType)
            {
                pos += 1;
                continue;
            }

            // With DontRequireReceiver, a card without InitialItem is left as it is. If no entry
            // matches, no message is sent at all.
            m_BikiniItem.gameObject.SendMessage("InitialItem", pos, SendMessageOptions.DontRequireReceiver);
            break;
        }

        pos = 0;
        foreach (CSDataBaseScript.CSSwimringData data in CSDataBaseScript.GetInstance().m_SwimringDataArray)
        {
            if (data == null)
                continue;

            if (data.m_SwimringType != CSSelectScript.m_SelectSwimring.m_SwimringType)
            {
                pos += 1;
                continue;
            }

            m_SwimringItem.gameObject.SendMessage("InitialItem", pos, SendMessageOptions.DontRequireReceiver);
            break;
        }

        ITEMOVER_TYPE overID = IsItemOver();
        // When only the bikini ran out, the swimring card is hidden. When only the swimring ran
        // out, it takes the bikini card's place and the bikini card is hidden. When both ran out,
        // both stay visible.
        if (overID == ITEMOVER_TYPE.ITEMBIKINIOVER)
        {            
            m_SwimringItem.gameObject.SetActiveRecursively(false);
        }
        else if (overID == ITEMOVER_TYPE.ITEMSWIMRINGOVER)
        {
            m_SwimringItem.localPosition = m_BikiniItem.localPosition;
            m_BikiniItem.gameObject.SetActiveRecursively(false);
        }
    }

    private void FadeIn()
    {

        // Initial runs again so the cards reflect the selection at the moment the screen scales in
        // over 0.75 s.
        Initial();
        CSFunctionScript.LocalScaleTo(this.transform,
                                           Vector3.one,
                                           0.75f,
                                           Holoville.HOTween.EaseType.EaseOutQuad);

    }

    private void FadeOut()
    {
        CSFunctionScript.LocalScaleTo(this.transform,
                                            Vector3.zero,
                                           0.5f,
                                           Holoville.HOTween.EaseType.EaseInBack,
                                           FadeOutFinish);
        
    }

    private void FadeOutFinish()
    {
        // Called by the scale-out tween, so the object is only destroyed after it has shrunk to
        // zero.
        Destroy(this.gameObject);
    }

    private void ShowNotification()
    {
        if (m_NotificationPanelScript == null)
        {
            return;
        }

        // Only the records for items that ran out are looked up. The branch below picks a two-name
        // or one-name message from which ones are non-null.
        ITEMOVER_TYPE overID = IsItemOver();
        if (overID != ITEMOVER_TYPE.ITEMBOTHHAVE)
        {
            CSDataBaseScript.CSBikiniData bikini = null;
            CSDataBaseScript.CSSwimringData swimring = null;
            switch (overID)
            {
                case ITEMOVER_TYPE.ITEMBIKINIOVER:
                    bikini = CSDataBaseScript.GetInstance().GetBikiniData(CSSelectScript.m_SelectBikini.m_BikiniType);
                    break;
                case ITEMOVER_TYPE.ITEMSWIMRINGOVER:
                    swimring = CSDataBaseScript.GetInstance().GetSwimringData(CSSelectScript.m_SelectSwimring.m_SwimringType);
                    break;
                case ITEMOVER_TYPE.ITEMBOTHOVER:
                    bikini = CSDataBaseScript.GetInstance().GetBikiniData(CSSelectScript.m_SelectBikini.m_BikiniType);
                    swimring = CSDataBaseScript.GetInstance().GetSwimringData(CSSelectScript.m_SelectSwimring.m_SwimringType);
                    break;
            }

            string message = null;
            if (bikini != null && swimring != null)
            {
                string tmp = CSStringTableManagerScript.GetString(CSStringTableManagerScript.STRING_ID.BIKINI_AND_SWIMRING_OVER_MESSAGE);
                // A missing string-table entry leaves message null, and then no panel is shown.
                if (tmp != null)
                {
                    message = string.Format(tmp, bikini.m_BikiniNameCHT, swimring.m_SwimringNameCHT);
                }
            }
            else if (bikini != null)
            {
                string tmp = CSStringTableManagerScript.GetString(CSStringTableManagerScript.STRING_ID.BIKINI_OVER_MESSAGE);
                if (tmp != null)
                {
                    message = string.Format(tmp, bikini.m_BikiniNameCHT);
                }
            }
            else if (swimring != null)
            {
                string tmp = CSStringTableManagerScript.GetString(CSStringTableManagerScript.STRING_ID.BIKINI_OVER_MESSAGE);
                if (tmp != null)
                {
                    message = string.Format(tmp, swimring.m_SwimringNameCHT);
                }
            }

            if (message != null)
            {
                m_NotificationPanelScript.Show(message);
            }
        }
    }
    #endregion
}
