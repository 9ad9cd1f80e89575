/*
 * Declares three serializable data holders edited in the Inspector: a bonus type with a value, a
 * mission with a level, target and cleared flag, and an achievement with a target and unlock
 * flags.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class CSBonus
{
	public CSGlobalDefineScript.BONUS_TYPE m_BonusType;
	public int m_Value;
}

[System.Serializable]
public class CSMission
{
	public CSGlobalDefineScript.MISSION_TYPE m_MissionType;
	public string m_MissionDesc = "Mission Desc";
	public int m_MissionLevel = 1;
	public int m_TargetValue;
	public bool m_IsClear = false;
}

[System.Serializable]
public class CSAchievement
{
	public string m_AchievementTitle = "Achievement Title";
	public string m_AchievementDesc = "Achievement Desc";
	public int m_TargetValue;
	public bool m_IsUnlock = false;
	public bool m_IsFaceBook = false;
}
