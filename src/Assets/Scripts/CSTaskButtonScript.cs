/*
 * Claims a mission reward when its task button is clicked. Weekly missions only send an
 * acceptReward request, carrying an empty JSON object, to the server. Other missions need
 * m_completed. Then a reward popup is cloned under the UIAnchor object and sent Show, and the
 * reward is granted. After that, the task list is refreshed, the main menu is told to update its
 * notification, and the tutorial advances if it is waiting on this step.
 */
using System.Collections;
using UnityEngine;

public class CSTaskButtonScript : MonoBehaviour
{
    public GameObject m_RewardNotification;
    public UISprite m_RewardIcon;

    protected CSMissionInfo m_MissionInfo;
    public CSMissionInfo MissionInfo
    {
        get { return m_MissionInfo; }
        set { m_MissionInfo = value; }
    }

    void OnClick()
    {
        // MissionInfo must be set before any click, since it is read here without a null check.
        if(MissionInfo.m_missionClass == CSMissionScript.MISSION_CLASS.WEEKLY)
        {
            //send server request message
            CSSocketClient.Instance.SendData("acceptReward", MiniJSON.jsonEncode(new Hashtable()));
        }
        else
        {
            if (!MissionInfo.m_completed)
                return;

            if (m_RewardNotification != null)
            {
                GameObject rewardNotification = Instantiate(m_RewardNotification, Vector3.zero, Quaternion.identity) as GameObject;
                rewardNotification.transform.parent = GameObject.FindGameObjectWithTag("UIAnchor").transform;
                rewardNotification.transform.localPosition = new Vector3(0, 0, -15);
                rewardNotification.transform.localScale = Vector3.one;
                // The order matches what Show reads: index 0 holds the icon sprite name, and index
                // 1 holds the count as a boxed int.
                System.Collections.ArrayList parma = new System.Collections.ArrayList();
                parma.Add(m_RewardIcon.spriteName);
                parma.Add(MissionInfo.m_rewardCount);
                rewardNotification.SendMessage("Show", parma, SendMessageOptions.DontRequireReceiver);
            }

            CSMissionScript.Instance.ObtainMissionReward(MissionInfo);

            CSTaskContentManagerScript.m_Instance.Refresh();

            GameObject MainMenu = GameObject.FindGameObjectWithTag("MainMenu");
            if (MainMenu != null)
                MainMenu.SendMessage("UpdateMissionNotification", SendMessageOptions.DontRequireReceiver);

            if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.GET_MISSIONREWARD)
            {
                CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.TASK_COLSE;
                CSTutorialStepScript.ChangeStep(true);
            }
        }

    }
}
