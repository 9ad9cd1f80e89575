/*
 * Lays out one tutorial page when the controller sends FirstUpdate after its fade-in. For each
 * side anchor that is assigned, it disables the UIAnchor so it no longer repositions itself, then
 * copies the position and scale of the controller's matching anchor. Pages after the first are
 * then shifted right by twice the controller's right-anchor position for each step of the index.
 */
using UnityEngine;

public class CSTutorialPageScript : MonoBehaviour 
{
	
	public UIAnchor m_LeftAnchor;
	public UIAnchor m_LeftTopAnchor;
	public UIAnchor m_LeftBottomAnchor;
	
	public UIAnchor m_RightAnchor;
	public UIAnchor m_RightTopAnchor;
	public UIAnchor m_RightBottomAnchor;
	
	/// <summary>
	/// Zero-based page order; page 0 keeps its own position.
	/// </summary>
	public int m_Index;
	
	public CSTutorialControlScript m_TutorialControlScript;
	
	private void FirstUpdate()
	{
		if(m_LeftAnchor)
		{
			m_LeftAnchor.enabled = false;
			m_LeftAnchor.transform.localPosition = m_TutorialControlScript.m_LeftAnchor.transform.localPosition;
			m_LeftAnchor.transform.localScale = m_TutorialControlScript.m_LeftAnchor.transform.localScale;
		}
		
		if(m_LeftTopAnchor)
		{
			m_LeftTopAnchor.enabled = false;
			m_LeftTopAnchor.transform.localPosition = m_TutorialControlScript.m_LeftTopAnchor.transform.localPosition;
			m_LeftTopAnchor.transform.localScale = m_TutorialControlScript.m_LeftTopAnchor.transform.localScale;
		}
		
		if(m_LeftBottomAnchor)
		{
			m_LeftBottomAnchor.enabled = false;
			m_LeftBottomAnchor.transform.localPosition = m_TutorialControlScript.m_LeftBottomAnchor.transform.localPosition;
			m_LeftBottomAnchor.transform.localScale = m_TutorialControlScript.m_LeftBottomAnchor.transform.localScale;
		}
		
		if(m_RightAnchor)
		{
			m_RightAnchor.enabled = false;
			m_RightAnchor.transform.localPosition = m_TutorialControlScript.m_RightAnchor.transform.localPosition;
			m_RightAnchor.transform.localScale = m_TutorialControlScript.m_RightAnchor.transform.localScale;
		}
		
		if(m_RightTopAnchor)
		{
			m_RightTopAnchor.enabled = false;
			m_RightTopAnchor.transform.localPosition = m_TutorialControlScript.m_RightTopAnchor.transform.localPosition;
			m_RightTopAnchor.transform.localScale = m_TutorialControlScript.m_RightTopAnchor.transform.localScale;
		}
		
		if(m_RightBottomAnchor)
		{
			m_RightBottomAnchor.enabled = false;
			m_RightBottomAnchor.transform.localPosition = m_TutorialControlScript.m_RightBottomAnchor.transform.localPosition;
			m_RightBottomAnchor.transform.localScale = m_TutorialControlScript.m_RightBottomAnchor.transform.localScale;
		}
		
		if(m_Index > 0)
		{
			// For example, a right anchor at (480,0,0) with index 2 gives 480*2*2+50, so
			// (1970,0,0); index 1 gives (1010,0,0).
			transform.localPosition = m_TutorialControlScript.m_RightAnchor.transform.localPosition * 2 * m_Index + new Vector3(50,0,0);
		}
	}
}
