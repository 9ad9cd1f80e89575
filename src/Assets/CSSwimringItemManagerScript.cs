/*
 * Builds a row of swimring items from a configured list of types. Each item is filled from
 * CSDataBaseScript and marked when it matches the current selection in CSSelectScript. Items
 * become children placed at m_Offset times their index, and the box collider is widened to cover
 * the row. ShowSwimringSelect and CloseSwimringSelect toggle the select marker on children of a
 * given type, and Reset reapplies the markers from the current selection.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSSwimringItemManagerScript : MonoBehaviour
{
	[System.Serializable]
	public class CSSwimringData
	{
		public CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType;
	};

	public GameObject m_SwimringItem;
	public CSSwimringData[] m_SwimringDataArray;
	public Vector3 m_Offset;



	void Start()
	{
		int count = m_SwimringDataArray.Length;
		for(int i=0; i<count; i++)
		{
			GameObject go = Instantiate(m_SwimringItem, Vector3.zero, Quaternion.identity) as GameObject;
			CSSwimringItemScript swimringItem = go.GetComponent<CSSwimringItemScript>();
			if(swimringItem)
			{
				CSDataBaseScript.CSSwimringData data = CSDataBaseScript.GetInstance().GetSwimringData(m_SwimringDataArray[i].m_SwimringType);
				// A type with no database entry has its item destroyed and skipped, but its index
				// is still used, so a gap is left at m_Offset*i.
				if(data == null)
				{
					Destroy(go);
					continue;
				}
				swimringItem.m_SwimringPhoto.spriteName = data.m_SwimringIconName;
				swimringItem.m_SwimringType = data.m_SwimringType;
				swimringItem.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.MOE, data.m_SwimringMoeValue);
				swimringItem.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY, data.m_SwimringSexyValue);
				swimringItem.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.ART, data.m_SwimringArtValue);
				swimringItem.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.CREATIVE, data.m_SwimringCreativeValue);
				// Only the item matching the stored selection starts with its marker shown.
				if(CSSelectScript.m_SelectSwimring.m_SwimringType == swimringItem.m_SwimringType)
				{
					swimringItem.m_SelectText.SetActiveRecursively(true);
				}
				else
				{
					swimringItem.m_SelectText.SetActiveRecursively(false);
				}

			}
			// An instance without a CSSwimringItemScript is still parented and placed, just left
			// unfilled.
			go.transform.parent = transform;
			go.transform.localPosition = m_Offset*i;
			go.transform.localScale = Vector3.one;
		}
		BoxCollider collider = GetComponent<BoxCollider>();
		if(collider)
		{
			// Width is twice the row span, and only the x offset counts: with m_Offset.x = 100 and
			// 5 entries the collider is 1000 by 450.
			collider.size = new Vector3(m_Offset.x*count*2 , 450, 0);
		}
	}

	public void CloseSwimringSelect(CSGlobalDefineScript.SWIMRING_TYPE type)
	{
		foreach(Transform trans in transform)
		{
			if(trans == null)
				continue;
			CSSwimringItemScript swimring = trans.GetComponent<CSSwimringItemScript>();
			if(swimring && swimring.m_SelectText && swimring.m_SwimringType == type)
			{
				swimring.m_SelectText.SetActiveRecursively(false);
			}
		}
	}

	public void ShowSwimringSelect(CSGlobalDefineScript.SWIMRING_TYPE type)
	{	
		
		foreach(Transform trans in transform)
		{
			if(trans == null)
				continue;
			CSSwimringItemScript swimring = trans.GetComponent<CSSwimringItemScript>();
			if(swimring && swimring.m_SelectText && swimring.m_SwimringType == type)
			{
				// The marker is set to its atlas sprite's inner width and height, then animated by
				// ScaleUpToNormal with a bounce ease; this needs a UISprite on the marker.
				swimring.m_SelectText.SetActiveRecursively(true);
				UISprite sprite = swimring.m_SelectText.GetComponent<UISprite>();
				swimring.m_SelectText.transform.localScale = new Vector3(sprite.GetAtlasSprite().inner.width, 
					sprite.GetAtlasSprite().inner.height, 1f);
				CSFunctionScript.ScaleUpToNormal(swimring.m_SelectText.transform, 1f, 10.0f, EaseType.EaseOutBounce, null);
			}
		}
	}

	void Reset()
	{
		foreach(Transform trans in transform)
		{
			CSSwimringItemScript swimring = trans.GetComponent<CSSwimringItemScript>();
			if(swimring)
			{
				// Marks exactly the children whose type equals the stored selection and clears
				// every other one.
				if(CSSelectScript.m_SelectSwimring.m_SwimringType == swimring.m_SwimringType)
				{
					swimring.m_SelectText.SetActiveRecursively(true);
				}
				else
				{
					swimring.m_SelectText.SetActiveRecursively(false);
				}
			}
		}
	}


}
