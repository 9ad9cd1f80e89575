using UnityEngine;

/// <summary>
/// 攝影時拖曳鏡頭 (behaviour: issue "Photo shoot")
/// </summary>
public class CSCaptureHandleScript : MonoBehaviour
{
	public void Initial(Transform look)
	{
	}

	public void Apply()
	{
	}
}
