/*
 * Asks the assigned reward popup root to run Hide by message and plays the click sound; without a
 * root, clicks do nothing.
 */
using UnityEngine;

public class CSRewardOKButtonScript : MonoBehaviour
{
    public GameObject m_RewardUIRoot;

    void OnClick()
    {
        if (m_RewardUIRoot != null)
        {
            m_RewardUIRoot.SendMessage("Hide");
            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
        }
    }
}
