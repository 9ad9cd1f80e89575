/*
 * On Awake, stretches the attached UIStretch over both axes and turns off any button, scale or
 * offset behaviours present.
 */
using UnityEngine;

[RequireComponent(typeof(UIStretch))]
public class CSBackMaskScript : MonoBehaviour {


	// Use this for initialization
	void Awake () 
	{
		UIStretch stre = GetComponent<UIStretch>();
		if(stre)
		{
			stre.style = UIStretch.Style.Both;
		}
		
		// Each button behaviour is checked separately, so any combination may be absent.
		UIButton btn = GetComponent<UIButton>();
		if(btn)
		{
			btn.enabled  = false;
		}
		UIButtonScale scl = GetComponent<UIButtonScale>();
		if(scl)
		{
			scl.enabled  = false;
		}
		UIButtonOffset off= GetComponent<UIButtonOffset>();
		if(off)
		{
			off.enabled  = false;
		}
	}
}
