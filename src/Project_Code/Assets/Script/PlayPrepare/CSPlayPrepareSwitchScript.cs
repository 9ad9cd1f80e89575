/*
 * Switches a tabbed page between the bikini, angel, scene and swimring panels, and keeps the
 * visible one in m_CurrentPanel. Start shows the angel and bikini panels and marks bikini as
 * current. Switch matches the given name by substring, deactivates the current panel, activates
 * the chosen one and moves m_PinkPage beside the matching button. The angel panel stays visible
 * with the bikini and swimring tabs and is hidden with the scene tab. After a switch, Reset is
 * sent to the new panel's first child.
 */
using UnityEngine;

public class CSPlayPrepareSwitchScript : MonoBehaviour 
{
	public GameObject m_BikiniPanel;
	public GameObject m_AngelPanel;
	public GameObject m_ScenePanel;
	public GameObject m_SwimringPanel;
	public GameObject m_PinkPage;

	public GameObject m_BikiniButton;
	public GameObject m_GirlButton;
	public GameObject m_SceneButton;
	public GameObject m_SwimringButton;
	
	protected GameObject m_CurrentPanel;
	
	void Start()
	{
		NGUITools.SetActive(m_AngelPanel, true);
		NGUITools.SetActive(m_ScenePanel, false);
		NGUITools.SetActive(m_SwimringPanel, false);
				
		if (m_BikiniPanel) NGUITools.SetActive(m_BikiniPanel, true);
		
		m_CurrentPanel = m_BikiniPanel;
		
		m_GirlButton.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// The checks run in order, so a name containing both Angel and Scene selects Angel. A name
	/// matching none of the four changes nothing but still sends Reset to the current panel's first
	/// child.
	/// </summary>
	void Switch(string name)
	{
		if(name.Contains("Angel"))
		{
			// Choosing the tab that is already open returns before anything is deactivated, so no
			// Reset is sent.
			if (m_CurrentPanel == m_AngelPanel)
				return;
			
			NGUITools.SetActive(m_CurrentPanel, false);
			NGUITools.SetActive(m_AngelPanel, true);
			
			m_CurrentPanel = m_AngelPanel;			
			
			// The highlight sits 9 units left of the chosen button. For example, a button at (200,
			// 40, 0) puts m_PinkPage at (191, 40, 0).
			m_PinkPage.transform.localPosition = m_GirlButton.transform.localPosition + new Vector3(-9, 0, 0);
		}
		else if(name.Contains("Bikini"))
		{
			if (m_CurrentPanel == m_BikiniPanel)
				return;
			
			NGUITools.SetActive(m_CurrentPanel, false);
			
			NGUITools.SetActive(m_BikiniPanel, true);
			if (m_AngelPanel.active == false)
				NGUITools.SetActive(m_AngelPanel, true);
			
			m_CurrentPanel = m_BikiniPanel;			
			
			m_PinkPage.transform.localPosition = m_BikiniButton.transform.localPosition + new Vector3(-9, 0, 0);
			
		}
		else if(name.Contains("Scene"))
		{
			if(m_CurrentPanel == m_ScenePanel)
				return;
			
			NGUITools.SetActive(m_CurrentPanel, false);
			NGUITools.SetActive(m_ScenePanel, true);
			if(m_AngelPanel.active == true)
				NGUITools.SetActive(m_AngelPanel, false);

			m_CurrentPanel = m_ScenePanel;			
			
			m_PinkPage.transform.localPosition = m_SceneButton.transform.localPosition + new Vector3(-9, 0, 0);			
		}
		else if(name.Contains("Swimring"))
		{
			if(m_CurrentPanel == m_SwimringPanel)
				return;
			
			NGUITools.SetActive(m_CurrentPanel, false);
			NGUITools.SetActive(m_SwimringPanel, true);
			
			if(m_AngelPanel.active == false)
				NGUITools.SetActive(m_AngelPanel, true);
						
			m_CurrentPanel = m_SwimringPanel;			
			
			m_PinkPage.transform.localPosition = m_SwimringButton.transform.localPosition + new Vector3(-9, 0, 0);			
		}
		
		//reset the animation
		m_CurrentPanel.transform.GetChild(0).gameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		
	}

	
}
