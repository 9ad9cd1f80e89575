using UnityEngine;

/// <summary>
/// 1758 store purchase check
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

	//1758 storefront purchase: user is the facebook id, account source 1758, server01
	public void Show(IAP_PRODUCT product)
	{
		CSIAP.Purchase1758Product(product, CSFacebookEventHandler.Instance.m_FbID, "1758", "server01");
	}
}
