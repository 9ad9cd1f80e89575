/*
 * Plain data record for one mission: its reward type, reward enum value and count, completed and
 * obtained flags, class, index and description text.
 */
using UnityEngine;

public class CSMissionInfo
{
    public MISSION_REWARD           m_rewardClass;
    public int                      m_rewardEnum;
    public int                      m_rewardCount;

    public bool                     m_completed;
    public bool                     m_obtained;

    public CSMissionScript.MISSION_CLASS    m_missionClass;
    public int                      m_missionIndex;
    public string                   m_descript = "None";
}
