/*
 * Clicking this object hides the sub panel through CSPanelControllerScript.
 */
using UnityEngine;

public class CSRefereeClickScript : MonoBehaviour
{
    void OnClick()
    {
        CSPanelControllerScript.HideSubPanel();
    }
}
