/*
 * Drives the paged tutorial popup. Pages start inactive. FadeIn scales the popup up from zero with
 * a bounce; when that finishes, it activates every page and sends each one a FirstUpdate message,
 * which CSTutorialPageScript uses to lay itself out. Each frame, Update reads which child
 * UICenterOnChild has centered and ticks the matching page checkbox. FadeOut shrinks the popup,
 * then destroys it, restores normal time scale and saves tutorial progress.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;


public class CSTutorialControlScript : MonoBehaviour 
{
	public Transform m_LeftAnchor;
	public Transform m_LeftTopAnchor;
	public Transform m_LeftBottomAnchor;
	
	public Transform m_RightAnchor;
	public Transform m_RightTopAnchor;
	public Transform m_RightBottomAnchor;
	
	public UICheckbox[] m_PageCheckArray;
	public GameObject[] m_PageArray;
	
	public UICenterOnChild m_CenterOnChild;
	
	/// <summary>
	/// Zero-based index of the page shown by the checkboxes; Update sets it from the centered
	/// page's name.
	/// </summary>
	protected int m_PageIndex;

	protected bool m_IsFirst = true;
	
	// Use this for initialization
	void Start () 
	{
		foreach(GameObject obj in m_PageArray)
		{
			obj.SetActiveRecursively(false);
		}
	}
	
	private void ChangeCheckBox()
	{
		for(int i = 0; i < m_PageCheckArray.Length ; i++)
		{
			if( i == m_PageIndex)
			{
				m_PageCheckArray[i].isChecked = true;
			}
			else
			{
				m_PageCheckArray[i].isChecked = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_CenterOnChild.centeredObject)
		{
			// The digits are checked in order 1 to 4, so a name containing several digits takes
			// the first match. A centered child with none of these digits leaves the index and
			// checkboxes unchanged.
			if(m_CenterOnChild.centeredObject.name.Contains("1"))
			{
				m_PageIndex = 0;
				ChangeCheckBox();
			}
			else if(m_CenterOnChild.centeredObject.name.Contains("2"))
			{
				m_PageIndex = 1;
				ChangeCheckBox();
			}
			else if(m_CenterOnChild.centeredObject.name.Contains("3"))
			{
				m_PageIndex = 2;
				ChangeCheckBox();
			}
			else if(m_CenterOnChild.centeredObject.name.Contains("4"))
			{
				m_PageIndex = 3;
				ChangeCheckBox();
			}
		}
	}
	
	private void LateUpdate()
	{

	}
	
	private void FadeIn()
	{
		transform.localScale = Vector3.zero;
		CSFunctionScript.LocalScaleTo(transform, Vector3.one, 0.75f, EaseType.EaseOutBounce, FadeInFinish, 0f, true);
	}
	
	private void FadeInFinish()
	{
		foreach(GameObject obj in m_PageArray)
		{
			obj.SetActiveRecursively(true);
			obj.SendMessage("FirstUpdate", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void FadeOut()
	{
		CSFunctionScript.LocalScaleTo(transform, Vector3.zero, 0.75f, EaseType.EaseInBack, FadeOutFinish, 0f, true);
	}
	
	private void FadeOutFinish()
	{
		Destroy(gameObject);
		// Destroy takes effect at the end of the frame, so the time-scale reset and the save below
		// still run.
		Time.timeScale = 1.0f;
		
		CSSaveDataScript.SaveTutorial();
	}
}
