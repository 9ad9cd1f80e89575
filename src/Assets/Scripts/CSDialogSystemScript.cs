/*
 * Shows a dialog: ShowDialog activates the whole object tree, fills the title and info labels,
 * then positions or hides the yes and no buttons according to the requested button type.
 */
using UnityEngine;

public class CSDialogSystemScript : MonoBehaviour 
{
	public enum YESNOBUTTON
	{
		YES_BUTTON,
		NO_BUTTON,
		YESNO_BUTTON
	};

    public UILabel m_DialogInfo;
    public UILabel m_DialogTitle;
    public GameObject m_YesButton;
    public GameObject m_NoButton;

    public void ShowDialog(string title, string info, YESNOBUTTON type)
    {
        // Reactivating the whole tree also brings back a button that a previous single-button call
        // hid.
        this.gameObject.SetActiveRecursively(true);
        m_DialogInfo.text = info;
        m_DialogTitle.text = title;

		if( type == YESNOBUTTON.YESNO_BUTTON )
		{
			m_YesButton.transform.localPosition = new Vector3(-60,-165,0);
			m_NoButton.transform.localPosition = new Vector3(60, -165, 0);
		}
		else if( type == YESNOBUTTON.YES_BUTTON )
		{
			m_YesButton.transform.localPosition = new Vector3(0,-165,0);
			m_NoButton.SetActiveRecursively(false);
		}
		else if( type == YESNOBUTTON.NO_BUTTON )
		{
			m_NoButton.transform.localPosition = new Vector3(0,-165,0);
			m_YesButton.SetActiveRecursively(false);
		}
    }
	
}
