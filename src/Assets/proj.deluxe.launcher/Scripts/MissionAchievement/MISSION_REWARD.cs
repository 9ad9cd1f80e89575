/// <summary>
/// class of a mission reward (CSMissionInfo.m_rewardClass), in CSMissionScript.MissionReward's order
/// </summary>
public enum MISSION_REWARD
{
	NONE = 0,
	COIN,
	CHILDHOODCOIN,
	ITEM,
	SWIMRING,
	BIKINI,
}
