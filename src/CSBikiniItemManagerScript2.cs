/*
 * Spawns one bikini item per inspector entry and fills its icon, type and four attribute bars from
 * the database. On the first Update it sets every background to the unselected colour, hides every
 * buy button and highlights the globally selected type. Show and Close recolour the background of
 * one type, and Reset repeats the first-frame pass.
 */
using UnityEngine;

public class CSBikiniItemManagerScript2 : MonoBehaviour 
{
  [System.Serializable]
  public class CSBikiniData
  {
    public CSGlobalDefineScript.BIKINI_TYPE m_BikiniType;
  }

  public GameObject       m_BikiniItem;
  public CSBikiniData[]   m_BikiniDataArray;
  public Vector3          m_Offset;
  public Color			  m_UnSelectColor = new Color(1,1,1,0.5f);
  public Color			  m_SelectColor = new Color(1,0,0,0.5f);
  /// <summary>
  /// Stays set until the first Update has run its one-time pass, then is cleared so that pass does
  /// not repeat.
  /// </summary>
  protected bool m_IsFirstUpdate = true;
  
  // Use this for initialization
  void Start ()
  {
    int count = m_BikiniDataArray.Length;
    
    for(int i=0; i<count; i++)
    {
      GameObject go = Instantiate (m_BikiniItem,Vector3.zero,Quaternion.identity) as GameObject;

	  CSBikiniItemScript2 script = go.GetComponent<CSBikiniItemScript2>();
	  if(script)
      {
        //get bikini data
        CSDataBaseScript.CSBikiniData bikiniData = CSDataBaseScript.GetInstance().GetBikiniData(m_BikiniDataArray[i].m_BikiniType);
        // A type with no database record is destroyed and skipped, so its slot at m_Offset * i
        // stays empty.
        if (bikiniData == null) { Destroy(go); continue; }
        script.m_BikiniPhoto.spriteName   = bikiniData.m_BikiniIconName;
        script.m_BikiniType               = bikiniData.m_BikiniType;
        // Values go in as floats here, so the item can pass the raw value on to its bar's slider.
        script.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.MOE,       bikiniData.m_BikiniMoeValue);
        script.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY,      bikiniData.m_BikiniSexyValue);
        script.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.ART,       bikiniData.m_BikiniArtValue);
        script.SetAttributeIndex(CSGlobalDefineScript.ATTRIBUTE_TYPE.CREATIVE,  bikiniData.m_BikiniCreativeValue);
      }
	  go.transform.parent = this.transform;
      go.transform.localPosition = m_Offset * i;
      go.transform.localScale = new Vector3(1,1,1);
    }//for
    
    BoxCollider collider = GetComponent<BoxCollider>();
    if(collider)
    	{
			// The box is shifted 175 units toward negative x and sized from the absolute offset:
			// (0,-150,0) with four items gives 400 by 1700.
			collider.center = new Vector3(-Mathf.Abs(175),0,0);
      		collider.size = new Vector3(Mathf.Abs(m_Offset.x)*count*2+400,Mathf.Abs(m_Offset.y)*count*2+500,0);
		}

    
  }

  void Update()
  {
	if(m_IsFirstUpdate)
	{
		// Clearing every background first means only the type passed to ShowBikiniSelect ends up
		// highlighted.
		foreach(Transform child in transform)
	    {
	      if(child == null) { continue;}
	      CSBikiniItemScript2 script = child.GetComponent<CSBikiniItemScript2>();
	      if(script)
	      {
	        if(script.m_Background) 
	        {
				script.m_Background.color = m_UnSelectColor;
	        }
	        if(script.m_BuyButton)
	        {
	        	script.m_BuyButton.SetActiveRecursively(false);
	 	    }
	      }
	    }
		ShowBikiniSelect(CSSelectScript.m_SelectBikini.m_BikiniType);
		m_IsFirstUpdate = false;
	}	
  }
  
  /// <summary>
  /// Resets the background of matching children to the unselected colour; pair it with Show on the
  /// new type to move the highlight.
  /// </summary>
  public void CloseBikiniSelect(CSGlobalDefineScript.BIKINI_TYPE type)
  {
    foreach(Transform child in transform)
    {
      if(child == null) { continue;}
      CSBikiniItemScript2 script = child.GetComponent<CSBikiniItemScript2>();
      if(script)
      {
        if(script.m_Background && script.m_BikiniType == type) 
        {
			script.m_Background.color = m_UnSelectColor;
        }
      }
    }
  }
  
  public void ShowBikiniSelect(CSGlobalDefineScript.BIKINI_TYPE type)
  {
    foreach(Transform child in transform)
    {
      if(child == null) { continue;}
      CSBikiniItemScript2 script = child.GetComponent<CSBikiniItemScript2>();
      if(script)
      {
        if(script.m_Background && script.m_BikiniType == type) 
        {
			script.m_Background.color = m_SelectColor;
	      }
      }
    }
  }

  /// <summary>
  /// Gives the same result as the first-frame pass in Update, but decides each child's colour in a
  /// single loop.
  /// </summary>
  void Reset()
  {
	  	foreach(Transform child in transform)
	    {
	      	CSBikiniItemScript2 script = child.GetComponent<CSBikiniItemScript2>();
			if(script)
			{
		    	if(CSSelectScript.m_SelectBikini.m_BikiniType == script.m_BikiniType)
	      			script.m_Background.color = m_SelectColor;
				else 
					script.m_Background.color = m_UnSelectColor;	
				if(script.m_BuyButton)
				{
	        		script.m_BuyButton.SetActiveRecursively(false);
		 	    }
			}
	    }
  }
}
