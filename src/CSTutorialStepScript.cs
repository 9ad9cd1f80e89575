using UnityEngine;

/// <summary>
/// 新手教學步驟 (behaviour: issue "The start")
/// </summary>
public class CSTutorialStepScript : MonoBehaviour
{
	public static void ChangeStep(bool next)
	{
	}
}
