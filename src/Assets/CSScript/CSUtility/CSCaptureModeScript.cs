using UnityEngine;

/// <summary>
/// 攝影模式: the angel flies to the photo stage (behaviour: issue "Photo shoot")
/// </summary>
public class CSCaptureModeScript : MonoBehaviour
{
	public void StartFlyToStage()
	{
	}
}
