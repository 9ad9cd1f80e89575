/*
 * Builds swimring items like the first manager, but shows the selection by tinting each item's
 * background with m_SelectColor or m_UnSelectColor instead of toggling a text marker. On the first
 * Update after Start it gives every child the unselected tint, hides their buy buttons, and then
 * tints the item matching CSSelectScript's current swimring. Show and Close tint children by type,
 * and Reset reapplies the tint from the stored selection and also hides buy buttons.
 */
using UnityEngine;

public class CSSwimringItemManagerScript2 : MonoBehaviour
{
	[System.Serializable]
	public class CSSwimringData
	{
		public CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType;
	};

	public GameObject m_SwimringItem;
	public CSSwimringData[] m_SwimringDataArray;
	public Vector3 m_Offset;
	/// <summary>
	/// The unselected tint defaults to white at half alpha, and the selected tint to red at half
	/// alpha.
	/// </summary>
	public Color m_UnSelectColor = new Color(1,1,1,0.5f);
	public Color m_SelectColor = new Color(1,0,0,0.5f);
	/// <summary>
	/// Cleared at the end of the first Update, so that pass runs only once.
	/// </summary>
	protected bool m_IsFirstUpdate = true;


	void Start()
	{
		int count = m_SwimringDataArray.Length;
		for(int i=0; i<count; i++)
		{
			GameObject go = Instantiate(m_SwimringItem, Vector3.zero, Quaternion.identity) as GameObject;
			CSSwimringItemScript2 swimringItem = go.GetComponent<CSSwimringItemScript2>();
			if(swimringItem)
			{
				CSDataBaseScript.CSSwimringData data = CSDataBaseScript.GetInstance().GetSwimringData(m_SwimringDataArray[i].m_SwimringType);
				if(data == null)
				{
					// Skipping here still uses index i, so the item that fails leaves a gap at
					// m_Offset*i.
					Destroy(go);
					continue;
				}
				swimringItem.m_SwimringPhoto.spriteName = data.m_SwimringIconName;
				swimringItem.m_SwimringType = data.m_SwimringType;
				swimringItem.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.MOE, data.m_SwimringMoeValue);
				swimringItem.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY, data.m_SwimringSexyValue);
				swimringItem.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.ART, data.m_SwimringArtValue);
				swimringItem.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.CREATIVE, data.m_SwimringCreativeValue);
				if(CSSelectScript.m_SelectSwimring.m_SwimringType == swimringItem.m_SwimringType)
				{
					swimringItem.m_Background.color = m_SelectColor;
				}
				else
				{
					swimringItem.m_Background.color = m_UnSelectColor;
				}

			}
			go.transform.parent = transform;
			go.transform.localPosition = m_Offset*i;
			go.transform.localScale = Vector3.one;
		}
		BoxCollider collider = GetComponent<BoxCollider>();
		if(collider)
		{
			collider.center = new Vector3(-175f, 0f, 0f);
			// Sized from both offset axes plus fixed padding and centred 175 to the left: with
			// m_Offset (100, 0, 0) and 3 entries the size is 1000 by 500.
			collider.size = new Vector3(m_Offset.x*count*2 + 400, m_Offset.y*count*2 + 500 , 0);
		}
	}


	void Update()
	{
		// Runs once, after Start has parented every item; it redoes the tint Start applied and
		// also hides each buy button.
		if(m_IsFirstUpdate == true)
		{
			foreach(Transform trans in transform)
			{
				if(trans == null)
					continue;
				CSSwimringItemScript2 swimring = trans.GetComponent<CSSwimringItemScript2>();
				if(swimring && swimring.m_Background)
				{
					swimring.m_Background.color = m_UnSelectColor;	
				}
				if(swimring && swimring.m_BuyButton)
				{
					swimring.m_BuyButton.SetActiveRecursively(false);
				}
			}
			// Every child was just set to unselected, so only the stored selection ends up tinted.
			ShowSwimringSelect(CSSelectScript.m_SelectSwimring.m_SwimringType);
			m_IsFirstUpdate = false;

		}
	}

	public void CloseSwimringSelect(CSGlobalDefineScript.SWIMRING_TYPE type)
	{
		foreach(Transform trans in transform)
		{
			if(trans == null)
				continue;
			CSSwimringItemScript2 swimring = trans.GetComponent<CSSwimringItemScript2>();
			if(swimring && swimring.m_Background && swimring.m_SwimringType == type)
			{
				swimring.m_Background.color = m_UnSelectColor;
			}
		}
	}

	public void ShowSwimringSelect(CSGlobalDefineScript.SWIMRING_TYPE type)
	{	
		
		foreach(Transform trans in transform)
		{
			if(trans == null)
				continue;
			CSSwimringItemScript2 swimring = trans.GetComponent<CSSwimringItemScript2>();
			// Earlier selections are not cleared here; CloseSwimringSelect is what removes the
			// tint from a type.
			if(swimring && swimring.m_Background && swimring.m_SwimringType == type)
			{
				swimring.m_Background.color = m_SelectColor;
			}
		}
	}

	void Reset()
	{
		foreach(Transform trans in transform)
		{
			CSSwimringItemScript2 swimring = trans.GetComponent<CSSwimringItemScript2>();
			if(swimring)
			{
				if(CSSelectScript.m_SelectSwimring.m_SwimringType == swimring.m_SwimringType)
				{
					swimring.m_Background.color = m_SelectColor;
				}
				else
				{
					swimring.m_Background.color = m_UnSelectColor;
				}
				// The buy button is hidden for every item on reset, selected or not.
				if(swimring.m_BuyButton)
				{
					swimring.m_BuyButton.SetActiveRecursively(false);
				}
				
			}
		}
	}


}
