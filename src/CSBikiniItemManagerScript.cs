/*
 * Spawns one bikini item per inspector entry, spaced by a fixed offset, and fills each from the
 * database record for its type. Each item gets its icon, its type, four attribute values cast to
 * whole numbers, and a select label that is shown only for the globally selected bikini. Show and
 * Close toggle that label for one type; Show also snaps the label's scale to its sprite size and
 * starts a bounce tween. Reset re-derives every label from the global selection.
 */
using UnityEngine;

public class CSBikiniItemManagerScript : MonoBehaviour 
{
  [System.Serializable]
  public class CSBikiniData
  {
    public CSGlobalDefineScript.BIKINI_TYPE m_BikiniType;
  }

  public GameObject       m_BikiniItem;
  public CSBikiniData[]   m_BikiniDataArray;
  public Vector3          m_Offset;
  
	// Use this for initialization
	void Start ()
  {
    int count = m_BikiniDataArray.Length;
    
    for(int i=0; i<count; i++)
    {
      GameObject go = Instantiate (m_BikiniItem,Vector3.zero,Quaternion.identity) as GameObject;
      
      // The prefab's name only picks which branch runs; both branches below fill the item the same
      // way.
      if(m_BikiniItem.name.Equals("BikiniItemGroup")) //is bikini group, need to display attribution index
      {
        CSBikiniItemScript script = go.GetComponent<CSBikiniItemScript>();
        if(script)
        {
          //get bikini data
          CSDataBaseScript.CSBikiniData bikiniData = CSDataBaseScript.GetInstance().GetBikiniData(m_BikiniDataArray[i].m_BikiniType);
          // A type with no database record is destroyed and skipped, which leaves its slot at
          // m_Offset * i empty.
          if (bikiniData == null) { Destroy(go); continue; }
          script.m_BikiniPhoto.spriteName   = bikiniData.m_BikiniIconName;
          script.m_BikiniType               = bikiniData.m_BikiniType;
          // Each value is cast to int for the int parameter, so a fractional value such as 3.7
          // becomes 3.
          script.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.MOE,       (int)bikiniData.m_BikiniMoeValue);
          script.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY,      (int)bikiniData.m_BikiniSexyValue);
          script.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.ART,       (int)bikiniData.m_BikiniArtValue);
          script.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.CREATIVE,  (int)bikiniData.m_BikiniCreativeValue);
      
          // Only the item whose type equals the shared selection starts with its label visible.
          if(CSSelectScript.m_SelectBikini.m_BikiniType == script.m_BikiniType)
          {
            script.m_SelectText.SetActiveRecursively(true);
          }
          else script.m_SelectText.SetActiveRecursively(false);
        }
      }
      else  //only the image of it
      {
        CSBikiniItemScript script = go.GetComponent<CSBikiniItemScript>();
        if(script)
        {
          //get bikini data
          CSDataBaseScript.CSBikiniData bikiniData = CSDataBaseScript.GetInstance().GetBikiniData(m_BikiniDataArray[i].m_BikiniType);
          if (bikiniData == null) { Destroy(go); continue; }
          script.m_BikiniPhoto.spriteName   = bikiniData.m_BikiniIconName;
          script.m_BikiniType               = bikiniData.m_BikiniType;
          script.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.MOE,       (int)bikiniData.m_BikiniMoeValue);
          script.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY,      (int)bikiniData.m_BikiniSexyValue);
          script.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.ART,       (int)bikiniData.m_BikiniArtValue);
          script.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.CREATIVE,  (int)bikiniData.m_BikiniCreativeValue);
      
          if(CSSelectScript.m_SelectBikini.m_BikiniType == script.m_BikiniType)
          {
            script.m_SelectText.SetActiveRecursively(true);
          }
          else script.m_SelectText.SetActiveRecursively(false);
        }
      }
      
      go.transform.parent = this.transform;
      go.transform.localPosition = m_Offset * i;
      go.transform.localScale = new Vector3(1,1,1);
    }//for
    
    BoxCollider collider = GetComponent<BoxCollider>();
    if(collider)
    {
      // Unlike the other managers, this uses the signed offset directly: an offset of (200,0,0)
      // and three items give a size of 1900 by 500.
      collider.size = new Vector3(m_Offset.x*count*2 + 700,m_Offset.y*count*2+500,0);
    }
    
	}

  /// <summary>
  /// Hides the select label only on children whose type matches; other children are left as they
  /// are.
  /// </summary>
  public void CloseBikiniSelect(CSGlobalDefineScript.BIKINI_TYPE type)
  {
    foreach(Transform child in transform)
    {
      if(child == null) { continue;}
      CSBikiniItemScript script = child.GetComponent<CSBikiniItemScript>();
      if(script)
      {
        if(script.m_SelectText && script.m_BikiniType == type) 
        {
          script.m_SelectText.SetActiveRecursively(false);
        }
      }
    }
  }
  
  public void ShowBikiniSelect(CSGlobalDefineScript.BIKINI_TYPE type)
  {
    foreach(Transform child in transform)
    {
      if(child == null) { continue;}
      CSBikiniItemScript script = child.GetComponent<CSBikiniItemScript>();
      if(script)
      {
        if(script.m_SelectText && script.m_BikiniType == type) 
        {
          script.m_SelectText.SetActiveRecursively(true);
          // The label is scaled to its sprite's pixel size right before the scale tween is started
          // on it.
          UISprite sprite = script.m_SelectText.GetComponent<UISprite>();
	      script.m_SelectText.transform.localScale = new Vector3(sprite.GetAtlasSprite().inner.width,sprite.GetAtlasSprite().inner.height,1);
          CSFunctionScript.ScaleUpToNormal(script.m_SelectText.transform,1,10,Holoville.HOTween.EaseType.EaseOutBounce,null);
        }
      }
    }
  }

  /// <summary>
  /// Shows the label on the child matching the global bikini selection and hides it on every other
  /// child that has the item component.
  /// </summary>
  void Reset()
  {
  	foreach(Transform child in transform)
    {
      	CSBikiniItemScript script = child.GetComponent<CSBikiniItemScript>();
		if(script)
		{
		    if(CSSelectScript.m_SelectBikini.m_BikiniType == script.m_BikiniType)
      			script.m_SelectText.SetActiveRecursively(true);
			else 
				script.m_SelectText.SetActiveRecursively(false);
		}
    }
  }
}
