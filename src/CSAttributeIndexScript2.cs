/*
 * Adds one attribute bar under this object each time it is called. The prefab is instantiated at
 * local (30,0,0), its child named Foreground gets a sprite chosen by attribute type, and its
 * slider takes the given value. Repeated calls stack further bars at the same spot.
 */
using UnityEngine;

public class CSAttributeIndexScript2 : MonoBehaviour
{
  public GameObject m_AtrributeIndexBar; 
  
	public void SetIndexNumber(CSGlobalDefineScript.ATTRIBUTE_TYPE att,float val) 
	{
	    // An attribute type outside the four handled below keeps this empty sprite name.
	    string SpriteName = string.Empty;
	    if(att == CSGlobalDefineScript.ATTRIBUTE_TYPE.ART)
	    {
	      SpriteName = "UIARTBAR";
	    }
	    else if(att == CSGlobalDefineScript.ATTRIBUTE_TYPE.CREATIVE)
	    {
	      SpriteName = "UICREATIVEBAR";
	    }
	    else if(att == CSGlobalDefineScript.ATTRIBUTE_TYPE.MOE)
	    {
	      SpriteName = "UIMOEBAR";
	    }
	    else if(att == CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY)
	    {
	      SpriteName = "UISEXYBAR";
	    }
	    GameObject go = Instantiate (m_AtrributeIndexBar,Vector3.zero,Quaternion.identity) as GameObject;
	    go.transform.parent = this.transform;
		go.transform.localPosition = new Vector3(30,0,0);
		go.transform.localScale = new Vector3(1,1,1);
	    UISprite foreground = CSFunctionScript.GetChildByEquals(go.transform,"Foreground").GetComponent<UISprite>();
	    if(foreground != null)
	    {
	      foreground.spriteName = SpriteName;
	    }
	    UISlider slider = go.GetComponent<UISlider>();
	    if(slider != null)
	    {
	      slider.sliderValue = val;
	    }
  	}
}
