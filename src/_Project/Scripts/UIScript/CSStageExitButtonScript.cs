/*
 * On click, tells the menu root to fade out while the theme selection is showing, and otherwise to
 * go back to the theme group. SendMessage expects a method of that name on m_MenuRoot's
 * components.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSStageExitButtonScript : MonoBehaviour 
{
    public GameObject           m_MenuRoot = null;


    private void OnClick()
    {
        if ( this.m_MenuRoot == null )
            return;

        if ( CSStageMenuControlScript.m_IsThemeSelect )
        {
            this.m_MenuRoot.SendMessage("FadeOut");
        }
        else
        {
            this.m_MenuRoot.SendMessage("ChangeToThemeGroup");
        }
    }

}
