using UnityEngine;

/// <summary>
/// 遊戲中的HUD (behaviour: issue "Gameplay")
/// </summary>
public class CSHUDScript : MonoBehaviour
{
	public static bool m_GameplayFever = false;

	protected static bool m_IsPause = false;

	public static void EnablePause(bool enable)
	{
		m_IsPause = enable;
	}

	public static bool CheckPause()
	{
		return m_IsPause;
	}

	public static void EnableFail(bool enable)
	{
	}

	public static void SlowDownOnOff(bool on)
	{
	}

	public static void InverseOnOff(bool on)
	{
	}

	public static void AddCoin()
	{
	}

	public static void DisableCombo()
	{
	}

	public static void SprayInk()
	{
	}

	public static void SetVelocity(float velocity)
	{
	}

	public static void TutorialHint(float time, string hint, CSTutorialHintScript.UI_POINTER pointer)
	{
	}
}
