/*
 * At start, gives the attached UIAnchor the camera tagged UICamera, which is looked up once and
 * kept in a static shared by every instance.
 */
using UnityEngine;

public class CSAnchorScript : MonoBehaviour 
{
	protected static Camera m_UICamera = null;
	
	// Use this for initialization
	void Start() 
	{
		if ( m_UICamera == null )
		{
			m_UICamera = GameObject.FindGameObjectWithTag( "UICamera" ).camera;
		}
		UIAnchor _anchor = GetComponent<UIAnchor>();
		_anchor.uiCamera = m_UICamera;
	}
}
