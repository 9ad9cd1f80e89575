using UnityEngine;

/// <summary>
/// 遊戲模組 (behaviour: issue "Gameplay")
/// </summary>
public class CSGamePlayModule : CSModuleBaseScript
{
	public enum PLAY_TYPE
	{
		SLIDING = 0,
		SLIDING_FINISH,
	}

	public static bool m_EnterSlidingLine = false;

	protected PLAY_TYPE m_PlayType = PLAY_TYPE.SLIDING;

	public PLAY_TYPE PlayType
	{
		get
		{
			return m_PlayType;
		}
	}
}
