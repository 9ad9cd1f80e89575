/*
 * Runs the two buttons of the Facebook prompt. NGUI sends OnClick. The connect button subscribes
 * FacebookLoginCompleted to the handler's OnLoginCompleted event, queues login, friend score and
 * UID work, and starts that queue. The handler then reports each finished step back through the
 * event. The other button only closes the prompt. OnDestroy and the friend-score step both
 * unsubscribe, so the event never keeps calling this object.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSFacebookButtonScript : MonoBehaviour 
{
	public enum BUTTON_TYPE
	{
		FACEBOOK_CONNECT,
		NEXT_TIME,
	}
	
	public BUTTON_TYPE m_Button;

	private void OnDestroy()
	{		
		CSFacebookEventHandler.Instance.OnLoginCompleted -= FacebookLoginCompleted;
	}

	private void OnClick()
	{
		if(m_Button == BUTTON_TYPE.FACEBOOK_CONNECT)
		{
			Debug.Log("facebook connect.");
			
			// The link type only picks the analytics label. Any other value logs nothing but still
			// connects.
			if(CSFacebookEventHandler.Instance.m_Fblink_type == 1) // option panel
			{
				CSFlurryEventHandler.Instance.FB_Linked("Option");
			}
			else if(CSFacebookEventHandler.Instance.m_Fblink_type == 2) // photo upload
			{	
				CSFlurryEventHandler.Instance.FB_Linked("Photo_Upload");
			}
			
			// Removing before adding keeps one subscription, so repeated clicks do not make each
			// step report twice.
			CSFacebookEventHandler.Instance.OnLoginCompleted -= FacebookLoginCompleted;
			CSFacebookEventHandler.Instance.OnLoginCompleted += FacebookLoginCompleted;
			
			CSFacebookEventHandler.Instance.m_workQueue = new int[] { (int)CSFacebookEventHandler.FB_METHOD.FB_LOGIN2, (int)CSFacebookEventHandler.FB_METHOD.FB_GETFRIENDSCORE, (int)CSFacebookEventHandler.FB_METHOD.FB_GETUID }; // login , friend score , me picture
			Debug.Log("facebook run work queue.");
			CSFacebookEventHandler.Instance.RunWorkQueue();
		}
		else if(m_Button == BUTTON_TYPE.NEXT_TIME)
		{
			// From the main menu the prompt returns to the settings panel; elsewhere it is simply
			// hidden.
			if(CSModuleSystemInterface.Instance.CurrentModuleIndex() == (int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE)
			{
				CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.SETTING_PANEL);
			}
			else
			{
				CSPanelControllerScript.HideSubPanel();
			}
			
			CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.PANEL_CLOSE);
		}
		
	}
	
	/// <summary>
	/// Called once per finished work item. Steps other than the two below fall through the switch
	/// and are ignored.
	/// </summary>
	private void FacebookLoginCompleted(CSFacebookEventHandler.FB_METHOD currentWork)
	{
		switch(currentWork)
		{
			case CSFacebookEventHandler.FB_METHOD.FB_LOGIN2:
			{
				Debug.Log("Facebook Login Completed");
				// Slides the parent panel to x = -1500, the same off-screen spot
				// CSFacebookPanelControlScript parks it at.
				CSFunctionScript.LocalMoveTo(transform.parent, new Vector3(-1500.0f, 0.0f, 0.0f), 0.5f, EaseType.EaseInBack);
				break;
			}
			case CSFacebookEventHandler.FB_METHOD.FB_GETFRIENDSCORE:
			{
				CSFacebookEventHandler.Instance.GetMePicture();
				CSSaveDataScript.GetRank();
				CSPanelControllerScript.HideSubPanel();
				// Friend score is the last handled step, so the subscription made in OnClick ends
				// here.
				CSFacebookEventHandler.Instance.OnLoginCompleted -= FacebookLoginCompleted;
				break;
			}
		}
	}
}
