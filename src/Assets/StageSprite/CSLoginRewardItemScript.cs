/*
 * Shows one login reward slot: SetItem sets its icon and count, ShowMarked shows or hides the
 * claimed mark, and GetReward plays the claim animation. When the animation ends, RewardFinish
 * spawns the reward notification with the icon name and count. Only then does it enable the close
 * button, which Start disables.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSLoginRewardItemScript : MonoBehaviour
{
    void Start()
    {
        m_CloseButton.isEnabled = false;
    }

    /// <summary>
    /// Coins use fixed sprites. Bikini and swimring rewards read the icon name from the database
    /// for the sub-type in index, and items map the three listed item types to sprites. Any other
    /// type or item keeps the previous sprite.
    /// </summary>
    public void SetItem(CSGlobalDefineScript.REWARD_TYPE type, int index, int count)
    {
        if(type == CSGlobalDefineScript.REWARD_TYPE.GAME_COIN)
        {
            m_ItemIcon.spriteName = "UICOIN";
        }
        else if (type == CSGlobalDefineScript.REWARD_TYPE.CHILDHOOD_COIN)
        {
            m_ItemIcon.spriteName = "UICHCoin";
        }
        else if (type == CSGlobalDefineScript.REWARD_TYPE.BIKINI)
        {
            CSDataBaseScript.CSBikiniData bikini_data = CSDataBaseScript.GetInstance().GetBikiniData((CSGlobalDefineScript.BIKINI_TYPE)index);
            m_ItemIcon.spriteName = bikini_data.m_BikiniIconName;
        }
        else if (type == CSGlobalDefineScript.REWARD_TYPE.SWIMRING)
        {
            CSDataBaseScript.CSSwimringData swimring_data = CSDataBaseScript.GetInstance().GetSwimringData((CSGlobalDefineScript.SWIMRING_TYPE)index);
            m_ItemIcon.spriteName = swimring_data.m_SwimringIconName;
        }
        else if (type == CSGlobalDefineScript.REWARD_TYPE.ITEM)
        {
            switch ((CSGlobalDefineScript.ITEM_TYPE)index)
            {
                case CSGlobalDefineScript.ITEM_TYPE.ITEM_WING:
                    m_ItemIcon.spriteName = "UIItemWing";
                    break;
                case CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE:
                    m_ItemIcon.spriteName = "UIItemBubble";
                    break;
                case CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE:
                    m_ItemIcon.spriteName = "UIItemMegnete";
                    break;
            }
        }

        // The icon is sized to twice the inner size of whichever sprite was chosen.
        m_ItemIcon.transform.localScale = new Vector3(m_ItemIcon.GetAtlasSprite().inner.width * 2.0f, m_ItemIcon.GetAtlasSprite().inner.height * 2.0f, 0);
        // RewardFinish parses this text back into the count it sends on.
        m_Count.text = count.ToString();
    }

    /// <summary>
    /// The mark becomes opaque, jumps to ten times its size and bounces back to its original scale
    /// over 0.75 s, then RewardFinish runs.
    /// </summary>
    public void GetReward()
    {
        m_Marked.color = Color.white;

        Vector3 tmp_scale = m_Marked.transform.localScale;

        m_Marked.transform.localScale = tmp_scale * 10.0f;
        m_Marked.transform.LocalScaleTo(tmp_scale, 0.75f, EaseType.EaseOutBounce, RewardFinish, 0f, false);
    }

    public void RewardFinish()
    {
        // Without a notification prefab, nothing is shown and the close button stays disabled.
        if (m_RewardNotification != null)
        {
            GameObject notification = Instantiate(m_RewardNotification, Vector3.zero, Quaternion.identity) as GameObject;
            // The notification is parented under the object tagged UIAnchor, so one must exist in
            // the scene.
            notification.transform.parent = GameObject.FindGameObjectWithTag("UIAnchor").transform;
            notification.transform.localPosition = new Vector3(0, 0, -15);
            notification.transform.localScale = Vector3.one;

            // Show receives the icon sprite name followed by the count as an int.
            ArrayList send_data_array = new ArrayList();
            send_data_array.Add(m_ItemIcon.spriteName);
            send_data_array.Add(int.Parse(m_Count.text));
            notification.SendMessage("Show", send_data_array, SendMessageOptions.DontRequireReceiver);

            m_CloseButton.isEnabled = true;
        }
    }

	/// <summary>
	/// Hiding keeps the mark white but fully transparent, so GetReward only has to restore alpha.
	/// </summary>
	public void ShowMarked(bool show)
	{
		if(show)
            m_Marked.color = Color.white;
		else
            m_Marked.color = new Color(1, 1, 1, 0);
	}

    public UISprite m_ItemIcon;
    public UILabel m_Count;
    public UISprite m_Marked;
    public UIButton m_CloseButton;
    public GameObject m_RewardNotification;
}
