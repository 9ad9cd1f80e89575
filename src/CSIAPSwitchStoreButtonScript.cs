/*
 * Toggle for the store's 1758 mode. Each click flips the shared flag, rebuilds the linked store
 * list and relabels itself with one fixed text per flag state.
 */
using UnityEngine;

public class CSIAPSwitchStoreButtonScript : MonoBehaviour 
{
    public CSIAPStoreScript m_iapStoreScript;
    public UILabel m_buttonLabel;

	void Start() 
    {
        SetButtonText();

        //taiwan or not show this window
	    gameObject.SetActiveRecursively(LocalizedString.Language == LocalizedString.LANGUAGE.CHINESE_CHT);
        //Temp
        gameObject.SetActiveRecursively(false);

	}
	
	void OnClick()
	{
        // The flag is flipped before Initial so the rebuilt list reads the matching descriptions.
        CSIAPStoreScript.Is1758(!CSIAPStoreScript.Is1758());
        m_iapStoreScript.Initial();
        SetButtonText();
    }

    private void SetButtonText()
    {
         //google or 1758 test
        if (CSIAPStoreScript.Is1758())
        {
            m_buttonLabel.text = "Google Play";
        }
        else
        {
            m_buttonLabel.text = "1758";
        }
    }
}
