/*
 * Animates a preparation panel in and out with HOTween tweens. Awake gives the viewport the camera
 * tagged UICamera and hides the referee group and the dialog panel. FadeIn drops the main panel in
 * from 1000 units below with a bounce, slides the referee group and dialog to the origin after a
 * half-second delay, and spawns the referee panel as a child. FadeOut shrinks the main panel to
 * zero scale and slides the other two out to x = 1500. The completion callback of the main panel's
 * shrink then destroys this whole object.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSPlayPreparePanelScript : MonoBehaviour 
{
	public GameObject m_Panel;
	public GameObject m_RefereeGroup;
	public GameObject m_DialogPanel;

	public UIViewport m_Viewport;
	public GameObject m_RefereePanel;
	protected GameObject m_RefereePanelInstance;
	
	void OnDestroy()
	{
	}
		
	void Awake()
	{		
		if(m_Viewport) m_Viewport.sourceCamera = GameObject.FindGameObjectWithTag("UICamera").camera;
	
		if(m_RefereeGroup) m_RefereeGroup.SetActiveRecursively(false);
		if(m_DialogPanel) m_DialogPanel.SetActiveRecursively(false);
	}
	
	void FadeOutFinish()
	{
		Destroy(gameObject);
	}
	
	void FadeOut()
	{
		if(!m_Panel) return;
		
		//fade out main panel
		m_Panel.transform.localScale= Vector3.one;
		
		// Kills any tween still running on the main panel, so an unfinished fade-in stops moving
		// it while it shrinks.
		HOTween.Kill(m_Panel.transform);	
		
		TweenParms parms = new TweenParms();			
		parms.AutoKill(true);
		parms.Prop ("localScale", Vector3.zero);
		parms.Ease(EaseType.EaseOutSine);
		// Destruction is tied to the 0.5 s main-panel tween, so the 0.3 s slides below have
		// finished by the time it fires.
		parms.OnComplete(FadeOutFinish);
		
		HOTween.To(m_Panel.transform, 0.5f, parms);			
		
		//fade out character
		if(m_RefereeGroup != null)
		{
			parms = new TweenParms();			
			parms.AutoKill(true);
			parms.Prop ("localPosition", new Vector3(1500, 0, 0));
			parms.Ease(EaseType.EaseOutSine);
			
			HOTween.To(m_RefereeGroup.transform, 0.3f, parms);			
		}
		
		//fade out dialog
		if(m_DialogPanel != null)
		{
			parms = new TweenParms();			
			parms.AutoKill(true);
			parms.Prop ("localPosition", new Vector3(1500, 0, 0));
			parms.Ease(EaseType.EaseOutSine);
			
			HOTween.To(m_DialogPanel.transform, 0.3f, parms);
			
		}
	}
	
	void FadeIn()
	{
		if(!m_Panel) return;

		// The panel starts 1000 units below its rest position, and the bounce ease lands it at the
		// origin.
		m_Panel.transform.localPosition = new Vector3(0, -1000, 0);		
		
		HOTween.Kill(m_Panel.transform);	
		
		TweenParms parms = new TweenParms();			
		parms.AutoKill(true);
		parms.Prop ("localPosition", Vector3.zero);
		parms.Ease(EaseType.EaseOutBounce);
		
		HOTween.To(m_Panel.transform, 0.4f, parms);			
		
		if(m_RefereeGroup != null)
		{
			parms = new TweenParms();			
			parms.AutoKill(true);
			parms.Prop ("localPosition", Vector3.zero);
			parms.Ease(EaseType.EaseOutSine);
			// The 0.5 s delay lets the 0.4 s main-panel bounce finish before the referee group
			// slides in.
			parms.Delay(0.5f);
			
			HOTween.To(m_RefereeGroup.transform, 0.4f, parms);			
		}
		
		if(m_DialogPanel != null)
		{
			parms = new TweenParms();			
			parms.AutoKill(true);
			parms.Prop ("localPosition", Vector3.zero);
			parms.Ease(EaseType.EaseOutSine);
			parms.Delay(0.5f);
			
			HOTween.To(m_DialogPanel.transform, 0.4f, parms);
			
		}
		
		if(m_RefereePanel != null)
		{
			// The instance is parented here with its local position and scale reset, so it moves
			// with this panel and is destroyed along with it in FadeOutFinish.
			m_RefereePanelInstance = Instantiate(m_RefereePanel, Vector3.zero, Quaternion.identity) as GameObject;
			m_RefereePanelInstance.transform.parent = transform;
			m_RefereePanelInstance.transform.localPosition = Vector3.zero;
			m_RefereePanelInstance.transform.localScale = Vector3.one;
		}
	}
}
