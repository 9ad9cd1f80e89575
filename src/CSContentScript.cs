/*
 * Places a clipped, draggable content panel and switches it between a trophy view and a credit
 * view. Start shows the trophy side by hiding the credit root. Both Start and Switch reset the
 * panel to local y 127, restrict dragging to bounds and move the clip centre to y -177.
 */
using UnityEngine;

public class CSContentScript : MonoBehaviour {

  public GameObject  m_ThophyRoot;
  public GameObject  m_CreditRoot;
  protected GameObject  m_CurrentContent;

	void Start ()
	{
		// Only the credit root is hidden here, so the trophy root keeps its scene state.
		if(m_CreditRoot != null)
    {
      m_CreditRoot.SetActiveRecursively(false);
    }
    
		transform.localPosition = new Vector3(0,127,0);
		
		UIDraggablePanel dragPanel = GetComponent<UIDraggablePanel>();
    if(dragPanel)
    {
      dragPanel.RestrictWithinBounds(false);
    }
    UIPanel panel = GetComponent<UIPanel>();
    if(panel)
    {
      Vector4 clip = panel.clipRange;
      //important for 1280*768
      clip.y = -177;
      panel.clipRange = clip;
    }
	}
  
  private void Switch(string name)
  {
    // A null name throws here. Names other than "Credit" or "Trophy" leave both roots as they are
    // but still reset the layout below.
    if(name.Equals("Credit"))
    {
      NGUITools.SetActive(m_CreditRoot,true);
      NGUITools.SetActive(m_ThophyRoot,false);
    }
    else if(name.Equals("Trophy"))
    {
      NGUITools.SetActive(m_CreditRoot,false);
      NGUITools.SetActive(m_ThophyRoot,true);
    }
    
			// Resetting after every switch keeps the new content aligned to the same clip window.
			transform.localPosition = new Vector3(0,127,0);
		
		UIDraggablePanel dragPanel = GetComponent<UIDraggablePanel>();
    if(dragPanel)
    {
      dragPanel.RestrictWithinBounds(false);
    }
    UIPanel panel = GetComponent<UIPanel>();
    if(panel)
    {
      Vector4 clip = panel.clipRange;
      //important for 1280*768
      clip.y = -177;
      panel.clipRange = clip;

    }
  }
}
