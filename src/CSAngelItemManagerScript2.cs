/*
 * Builds a row or column of angel items under this object from the inspector list and fills each
 * one from the database record for its type. Each item's name is tinted by whether it matches the
 * globally selected angel. Show and Close then recolour the name of a single type, and Reset
 * recomputes every child's tint from the global selection. All three walk the children created in
 * Start through their item component.
 */
using UnityEngine;

public class CSAngelItemManagerScript2 : MonoBehaviour {

	[System.Serializable]
  	public class CSAngelData{
  		public CSGlobalDefineScript.ANGEL_TYPE m_AngelType;
  	}

	public GameObject m_AngelItem;
  	public CSAngelData[] m_AngelDataArray;
  	public Vector3 m_Offset;
   	public Color m_SelectColor = Color.white;
   	public Color m_UnSelectColor = new Color(1f/4,1f/4,1f/4,1);
  
  	// Use this for initialization
  	void Start () 
  	{
    	// Positions come from the loop index, so a type with no database record is destroyed and
    	// leaves its slot empty: with an offset of (0,-100,0), a skipped second entry leaves
    	// nothing at y = -100, and the third item still sits at -200.
    	int count = m_AngelDataArray.Length;
		for(int i=0; i<count; i++)
	    {
	      	GameObject go = Instantiate (m_AngelItem,Vector3.zero,Quaternion.identity) as GameObject;
	   	 	CSAngelItemScript2 script = go.GetComponent<CSAngelItemScript2>();
	   	 	if(script)
	    	{
	      		//get angel data
	      		CSDataBaseScript.CSAngelData angelData = CSDataBaseScript.GetInstance().GetAngelData(m_AngelDataArray[i].m_AngelType);
	      		if (angelData == null) { Destroy(go); continue; }
	      		script.m_AngelPhoto.spriteName = angelData.m_AngelIconName;
	     	 	//setting name
	     	 	if(angelData.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01)
	     	 	{
	     	 		script.m_AngelName.spriteName = "CLOUDYNAME";
	     	 	}
	     	 	else if(angelData.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02)
	     	 	{
	     	 		script.m_AngelName.spriteName = "SUNNYNAME";
	     	 	}
	     	 	else if(angelData.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03)
	     	 	{
	     	 		script.m_AngelName.spriteName = "HEATNAME";
	     	 	}
	      		script.m_AngelType = angelData.m_AngelType;
	     		//setting color
	     		if(CSSelectScript.m_SelectAngel.m_AngelType == script.m_AngelType)
	     		{
	       			script.m_AngelName.color = m_SelectColor;
	     		}
	     		else
	     		{
	       			script.m_AngelName.color = m_UnSelectColor;
	     		}
			}
    
    		 go.transform.parent = this.transform;
    		 go.transform.localPosition = m_Offset * i;
    		 go.transform.localScale = new Vector3(1,1,1);

			if(script)
			{
				// Sizes the photo to the pixel width and height of its sprite's inner rectangle in
				// the atlas, using the sprite name that was set above.
				script.m_AngelPhoto.transform.localScale = new Vector3(script.m_AngelPhoto.GetAtlasSprite().inner.width,script.m_AngelPhoto.GetAtlasSprite().inner.height,1);
			}
		}//for
		
		BoxCollider collider = GetComponent<BoxCollider>();
    			if(collider)
    			{
    				// The box is shifted 175 units along x and grows with the item count: an
    				// offset of (0,-200,0) and three items give a size of 400 by 1800.
    				collider.center = new Vector3(Mathf.Abs(175),0,0);
      				collider.size = new Vector3(Mathf.Abs(m_Offset.x)*count*2+400,Mathf.Abs(m_Offset.y)*count*2+600,0);
				}
	}

	public void CloseAngelSelect(CSGlobalDefineScript.ANGEL_TYPE type)
	{
    	// Changes only the name tint of children whose type matches and leaves other items
    	// untouched, so moving the highlight needs this call for the old type and Show for the new
    	// one.
    	foreach(Transform child in transform)
    	{
      		if(child == null) { continue;}
      		CSAngelItemScript2 script = child.GetComponent<CSAngelItemScript2>();
      		if(script)
      		{
        		if(script.m_AngelName && script.m_AngelType == type) 
        		{
        			script.m_AngelName.color = m_UnSelectColor;
        		}
      		}
    	}
  	}
  
  	public void ShowAngelSelect(CSGlobalDefineScript.ANGEL_TYPE type)
  	{
    	foreach(Transform child in transform)
    	{
      		if(child == null) { continue;}
      		CSAngelItemScript2 script = child.GetComponent<CSAngelItemScript2>();
      		
      		if(script)
      		{
        		if(script.m_AngelName && script.m_AngelType == type) 
        		{
          			script.m_AngelName.color = m_SelectColor;
        		}
      		}
    	}
  	}

	void Reset()
	{
		foreach(Transform child in transform)
		{
			CSAngelItemScript2 script = child.GetComponent<CSAngelItemScript2>();
		
	  		if(script)
			{
	    		if(CSSelectScript.m_SelectAngel.m_AngelType == script.m_AngelType)
	      			script.m_AngelName.color = m_SelectColor;
	    		else 
	    			script.m_AngelName.color = m_UnSelectColor;
			}
		}
	}
}
