/*
 * Handles the four result-screen buttons. Home and Retry hide the sub panel and, when no fade is
 * running, do one of two things: if the socket is down they switch to the reconnect module,
 * otherwise they fade in and change module in the fade's finish callback. Save writes the selected
 * screenshot to the photo album. Upload posts it to Facebook with PostHandler as the callback, and
 * m_IsUpload stops either action from repeating.
 */
using UnityEngine;

public class CSResultButtonScript : MonoBehaviour
{
    public enum RESULTBUTTON_TYPE
    {
        HOME, RETRY, SAVE, UPLOAD
    }

    public RESULTBUTTON_TYPE m_ButtonType;

    public GameObject m_Notification;
    public GameObject m_Root;

    public string m_Message;
    public string m_MessageError;
    public string m_FBUpload;
    
    public UIButton m_Retry;
    public UIButton m_Home;

    protected CSAngelScript m_AngelScript;
    /// <summary>
    /// Set after a successful save or while a post runs; Save and Upload return early while it is
    /// true.
    /// </summary>
    protected bool m_IsUpload;

    // Use this for initialization
    void Start()
    {
        // Save and Upload start disabled unless the gameplay fever flag is set.
        if (!CSHUDScript.m_GameplayFever)
        {
            if(m_ButtonType == RESULTBUTTON_TYPE.SAVE ||
            m_ButtonType == RESULTBUTTON_TYPE.UPLOAD)
            {
                UIButton buttonScript = GetComponent<UIButton>();
                buttonScript.isEnabled = false;
            }
        }

        // The inspector values are string-table keys and are replaced here by display text.
        m_Message = CSStringTableManagerScript.GetString(m_Message);
        m_MessageError = CSStringTableManagerScript.GetString(m_MessageError);
        m_FBUpload = CSStringTableManagerScript.GetString(m_FBUpload);

        m_IsUpload = false;
    }

	void OnDestroy()
	{
		// The handler lives on the shared Facebook singleton. It is cleared here so a late result
		// cannot call into this destroyed button.
		CSFacebookEventHandler.Instance.PostImageHandler = null;
	}

    void OnClick()
    {
        if (m_ButtonType == RESULTBUTTON_TYPE.HOME)
        {
            CSPanelControllerScript.HideSubPanel();

            // Home advances the tutorial before the fade check: PRESS_HOME_BUTTON goes to
            // PRESS_PLAY_SECOND and TUTORIAL_OVER goes to END, each saved at once.
            if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_HOME_BUTTON)
            {
                CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND;
                CSTutorialStepScript.ChangeStep(false);
                CSSaveDataScript.SaveStepTutorial();
            }
            else if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_OVER)
            {
                CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.END;
                CSTutorialStepScript.ChangeStep(false);
                CSSaveDataScript.SaveStepTutorial();
            }
            

            if (CSFadeUIScript.FadeType == CSFadeUIScript.FADE_TYPE.FADE_NONE)
            {
			    // When the socket is down, CheckNeedConnect has already switched to the
			    // connect-server module. ModuleType is then set to the main menu, and the fade and
			    // sound are skipped.
			    if (CheckNeedConnect()) 
			    {
				    CSConnectServerControlScript.ModuleType = CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE;
				    return;	
			    }

                Time.timeScale = 1.0f;
                CSFadeUIScript.Instance.SetActiveRecursively(true);
                CSFadeUIScript.CallFadeIn(FinishForHome, 1f);
            
                CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.PANEL_CLOSE);
            }
        }
        else if (m_ButtonType == RESULTBUTTON_TYPE.RETRY)
        {
            CSPanelControllerScript.HideSubPanel();

            if (CSFadeUIScript.FadeType == CSFadeUIScript.FADE_TYPE.FADE_NONE)
            {
			    if (CheckNeedConnect()) 
			    {
				    CSConnectServerControlScript.ModuleType = CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE;
				    return;	
			    }

                Time.timeScale = 1.0f;
                CSFadeUIScript.Instance.SetActiveRecursively(true);
                CSFadeUIScript.CallFadeIn(FinishForRetry, 1f);

                CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.PANEL_CLOSE);
            }
        }
        else if (m_ButtonType == RESULTBUTTON_TYPE.SAVE)
        {
            CSPanelControllerScript.HideSubPanel();

            if (m_IsUpload)
                return;

            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);

            if (m_AngelScript == null)
            {
                m_AngelScript = GameObject.FindGameObjectWithTag("Angel").GetComponent<CSAngelScript>();
            }

            // The analytics value is PoseIndex plus PoseLevelIndex of the object tagged Angel,
            // which is found once and cached.
            CSFlurryEventHandler.Instance.Photo_Saved(m_AngelScript.PoseIndex + m_AngelScript.PoseLevelIndex);

            // On success this button disables itself and the flag also blocks Upload. On failure
            // both stay usable and the error text is shown.
            if (CSNativeUtil.SaveImageToAlbum(CSScreenShotDataScript.m_SelectTexture))
            {
                m_IsUpload = true; //﹟用同一張截圖，不去判斷其它照片

                UIButton saveButton = GetComponent<UIButton>();
                if (saveButton != null)
                {
                    saveButton.isEnabled = false;
                }

                ShowNotification(m_Message);
            }
            else
            {
                ShowNotification(m_MessageError);
            }
        }
        else if (m_ButtonType == RESULTBUTTON_TYPE.UPLOAD)
        {
            if (m_IsUpload)
                return;

            // Set before posting, so a second click while waiting is ignored.
            m_IsUpload = true;

            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
            CSFacebookEventHandler.Instance.PostImageHandler = PostHandler;
            CSFacebookEventHandler.Instance.PostTexture = CSScreenShotDataScript.m_SelectTexture;

            if (FacebookAndroid.isSessionValid())
            {
                if (m_Retry != null)
                {
                    m_Retry.isEnabled = false;
                }

                if (m_Home != null)
                {
                    m_Home.isEnabled = false;
                }

                // A false return is routed through PostHandler with an error string, so the same
                // recovery runs as for a failed post.
                if (CSFacebookEventHandler.Instance.PostImage())
                {
                    ShowNotification(m_FBUpload);
                }
                else
                {
                    PostHandler("PostImage failed", null);
                }

            }
            else
            {
                // With no valid session, the flag is cleared and the Facebook panel opens with
                // link type 2.
                m_IsUpload = false;
                CSFacebookEventHandler.Instance.m_Fblink_type = 2;
                CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.FACEBOOK_PANEL);
            }
        }
    }

    void FinishForHome()
    {
        CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE);
        CSMainMenuControlScript.SetOpenStageMenu();

        // Removes this callback from the fade's finish actions, then fades back out over 0.5 s.
        CSFadeUIScript.DestoryFadeInAction(FinishForHome);
        CSFadeUIScript.CallFadeOut(null, 0.5f);
    }

    void FinishForRetry()
    {
        // Retry goes back to gameplay only when IsItemOver reports ITEMBOTHHAVE; otherwise it
        // opens the item-over module.
        if (CSItemOverControlScript.IsItemOver() == CSItemOverControlScript.ITEMOVER_TYPE.ITEMBOTHHAVE)
        {
            CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE);
        }
        else
        {
            CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.ITEMOVER_MODULE);
        }
        CSFadeUIScript.DestoryFadeInAction(FinishForRetry);
        CSFadeUIScript.CallFadeOut(null, 0.5f);
    }

    /// <summary>
    /// A non-null error clears m_IsUpload and shows the error text. Otherwise the Facebook upload
    /// mission is credited and the success text shown. In both cases the share is logged and Retry
    /// and Home are re-enabled.
    /// </summary>
    void PostHandler( string error, object result ) 
	{
        if (error != null)
        {
            m_IsUpload = false;
            ShowNotification(m_MessageError);
            Debug.LogError(error);
        }
        else
        {
            CSMissionScript.Instance.SetUploadFacebook();
            CSMissionScript.Instance.UpdateMission(true);

            ShowNotification(m_Message);
        }

        if (m_AngelScript == null)
        {
            m_AngelScript = GameObject.FindGameObjectWithTag("Angel").GetComponent<CSAngelScript>();
        }

        CSFlurryEventHandler.Instance.Photo_Shared(m_AngelScript.PoseIndex + m_AngelScript.PoseLevelIndex);

        UIButton saveButton = GetComponent<UIButton>();
        if (saveButton != null)
        {
            // This is the Upload button's own UIButton. It is enabled again after a failure so the
            // post can be retried, and left disabled after a success.
            saveButton.isEnabled = error != null;
        }

        if(m_Retry != null)
        {
            m_Retry.isEnabled = true;
        }

        if(m_Home != null)
        {
            m_Home.isEnabled = true;
        }
    }

    void ShowNotification(string message)
    {
        // Each notification is a new copy placed under m_Root's parent at z -5, and Show is sent
        // without requiring a receiver.
        GameObject temp = Instantiate(m_Notification, Vector3.zero, Quaternion.identity) as GameObject;
        temp.transform.parent = m_Root.transform.parent;
        temp.transform.localPosition = new Vector3(0, 0, -5);
        temp.transform.localScale = Vector3.one;
        temp.SendMessage("Show", message, SendMessageOptions.DontRequireReceiver);
    }
	
	bool CheckNeedConnect()
	{
		// On a lost connection it flags the data for re-upload, closes the socket and switches to
		// the connect-server module. It then returns true so the caller stops.
		if(!CSSocketClient.Instance.Connected())
		{
			CSSaveDataScript.m_ReUploadData = true;
			CSSocketClient.Instance.Close();
			CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.CONNECTSERVER_MODULE);
			return true;
		}	
		return false;
	}
}
