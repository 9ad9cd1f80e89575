/*
 * Shows a timed tutorial hint that points at one or two HUD elements. SetContent stores the
 * duration, the string-table key and the target, and Start then fills the label from that key and
 * hides the child anchors. After FadeIn's scale-up, FadeInFinish shows the targeted anchors with a
 * flashing sprite and starts the countdown in Update, which closes the sub panel once time runs
 * out. FadeOut hides the anchors again, shrinks the hint and destroys it.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class CSTutorialHintScript : MonoBehaviour {
	
	public UIAnchor m_Score;
	public UIAnchor m_Timer;
	public UIAnchor m_Pause;
	
	public UIAnchor m_LeftArrow;
	public UIAnchor m_RightArrow;
	
	public UIAnchor m_Combo;
	public UIAnchor m_LikeBar;
	
	public UIAnchor m_BubbleItm;
	public UIAnchor m_MagenticItem;
	public UIAnchor m_WingItem;
		
	private float m_time;
	private string m_hint = string.Empty;

	private UI_POINTER m_pointer;	
	
	/// <summary>
	/// Stays false until the fade-in completes and is cleared again by FadeOut, so the countdown
	/// covers only the time the hint is fully shown.
	/// </summary>
	bool m_canUpdate = false;
	
	public enum UI_POINTER
	{
		NONE = 0,
		PAUSE_BUTTON,
		BUBBLE_ITEM_BUTTON,
		MAGNETIC_ITEM_BUTTON,
		WING_ITEM_BUTTON,
		ARROW_BUTTON,
		LIKE_BAR,
		COMBO,
		SCORE,
		TIMER
	}
	
	private UIAnchor[] m_anchors;
	
	// Use this for initialization
	void Start () {
	
		UILabel label = GetComponentInChildren<UILabel>();
		
		if( label != null )
		{
			// m_hint is read here, so SetContent has to run before Start for the hint text to
			// appear.
			label.text = CSStringTableManagerScript.GetString(m_hint);
		}
		
		// Cached so that FadeOut can hide the same anchors.
		m_anchors = GetComponentsInChildren<UIAnchor>();
		
		foreach(UIAnchor item in m_anchors)
			item.gameObject.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!m_canUpdate) return;
		m_time -= Time.deltaTime;
		
		if( m_time < 0 )
		{
			CSPanelControllerScript.HideSubPanel();
		}
	}
	
	private void FadeIn()
	{
		transform.localScale = Vector3.zero;
		CSFunctionScript.LocalScaleTo(transform, Vector3.one, 0.2f, EaseType.Linear, FadeInFinish, 0f, true);
	}
	
	private void FadeInFinish()
	{
		// Two slots because the arrow hint lights both arrows. Every other pointer fills only slot
		// 0, and NONE leaves both slots empty, so no anchor is shown.
		UIAnchor[] temp = new UIAnchor[2];
		
		switch(m_pointer)
		{
		case UI_POINTER.PAUSE_BUTTON:
			temp[0] = m_Pause;
			break;
		case UI_POINTER.BUBBLE_ITEM_BUTTON:
			temp[0] = m_BubbleItm;
			break;
		case UI_POINTER.MAGNETIC_ITEM_BUTTON:
			temp[0] = m_MagenticItem;
			break;
		case UI_POINTER.WING_ITEM_BUTTON:
			temp[0] = m_WingItem;
			break;
		case UI_POINTER.ARROW_BUTTON:
			temp[0] = m_LeftArrow;
			temp[1] = m_RightArrow;
			break;
		case UI_POINTER.LIKE_BAR:
			temp[0] = m_LikeBar;
			break;
		case UI_POINTER.COMBO:
			temp[0] = m_Combo;
			break;
		case UI_POINTER.SCORE:
			temp[0] = m_Score;
			break;
		case UI_POINTER.TIMER:
			temp[0] = m_Timer;
			break;
		}
		
		foreach(UIAnchor anchor in temp)
		{
			if(anchor != null)
			{
				anchor.gameObject.SetActiveRecursively(true);
				UISprite child = anchor.GetComponentInChildren<UISprite>();
				
				if(child != null)
				{
					// The sprite starts red and tweens to black and back forever, 0.4 s each way.
					child.color = new Color(1,0,0,1f);
					HOTween.To(child, 0.4f, new TweenParms().Prop("color", new Color(0,0,0,1f),false).AutoKill(true).Ease(EaseType.Linear).Delay(0).Loops(-1,LoopType.Yoyo));
				}
			}
		}
		
		m_canUpdate = true;
	}
	
	private void FadeOut()// 消失
	{
		m_canUpdate = false;
		foreach(UIAnchor item in m_anchors)
			item.gameObject.SetActiveRecursively(false);
		CSFunctionScript.LocalScaleTo(transform, Vector3.zero, 0.3f, EaseType.EaseInBack, FadeOutFinish, 0f, true);
	}
	
	private void FadeOutFinish()
	{
		Destroy(gameObject);
	}
	
	public void SetContent(float time, string hint,UI_POINTER pointer)
	{
		m_time = time;
		m_hint = hint;
		
		m_pointer = pointer;
	}
}
