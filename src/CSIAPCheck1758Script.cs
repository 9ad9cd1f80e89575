using UnityEngine;

/// <summary>
/// 1758 store purchase check (behaviour: issue "Stores")
/// </summary>
public class CSIAPCheck1758Script : MonoBehaviour
{
	protected static CSIAPCheck1758Script m_Instance;

	public static CSIAPCheck1758Script Instance
	{
		get
		{
			return m_Instance;
		}
	}

	void Awake()
	{
		m_Instance = this;
	}

	public void Show(IAP_PRODUCT product)
	{
	}
}
