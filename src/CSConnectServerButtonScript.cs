/*
 * Handles a button on the server-connect screen. The retry type reconnects, CANCEL and NOTFACEBOOK
 * move on through ChangeModule, and LINKFACEBOOK starts a Facebook login. A click sound plays for
 * every type. Login progress comes back through FacebookLoginCompleted, which moves on after the
 * login and stops listening once friend scores arrive.
 */
using UnityEngine;

public class CSConnectServerButtonScript : MonoBehaviour 
{
    public enum BUTTON_TYPE
    {
        TRYANGIN,
        CANCEL,
        LINKFACEBOOK,
        NOTFACEBOOK
    }

    public BUTTON_TYPE m_Type;

    public CSConnectServerControlScript m_ConnectServerControlScript;

	private void OnClick()
    {
        if (m_Type == BUTTON_TYPE.TRYANGIN)
        {
            m_ConnectServerControlScript.ConnectServer();
        }
        else if (m_Type == BUTTON_TYPE.CANCEL)
        {
            m_ConnectServerControlScript.ChangeModule();
        }
        else if (m_Type == BUTTON_TYPE.LINKFACEBOOK)
        {
            Debug.Log("facebook connect.");
            CSFlurryEventHandler.Instance.FB_Linked("Title_Popout");
            // Removing the handler before adding it keeps a single subscription when the button is
            // clicked more than once.
            CSFacebookEventHandler.Instance.OnLoginCompleted -= FacebookLoginCompleted;
            CSFacebookEventHandler.Instance.OnLoginCompleted += FacebookLoginCompleted;
            FacebookAndroid.init(true);
            Debug.Log("facebook run work queue.");
            // The queue is set in this order: friend scores, login, user id. RunWorkQueue then
            // starts it.
            CSFacebookEventHandler.Instance.m_workQueue = new int[] { 
                (int)CSFacebookEventHandler.FB_METHOD.FB_GETFRIENDSCORE, 
                (int)CSFacebookEventHandler.FB_METHOD.FB_LOGIN, 
                (int)CSFacebookEventHandler.FB_METHOD.FB_GETUID   
            };
            CSFacebookEventHandler.Instance.RunWorkQueue();
        }
        else if (m_Type == BUTTON_TYPE.NOTFACEBOOK)
        {
            m_ConnectServerControlScript.ChangeModule();
        }
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
	}

    /// <summary>
    /// FB_LOGIN changes module. FB_GETFRIENDSCORE fetches the player's picture and rank, then
    /// unsubscribes. Other methods are ignored.
    /// </summary>
    private void FacebookLoginCompleted(CSFacebookEventHandler.FB_METHOD currentWork)
    {
        switch (currentWork)
        {
            case CSFacebookEventHandler.FB_METHOD.FB_LOGIN:
                Debug.Log("Facebook Login Completed");
                m_ConnectServerControlScript.ChangeModule();
                break;

            case CSFacebookEventHandler.FB_METHOD.FB_GETFRIENDSCORE:
                CSFacebookEventHandler.Instance.GetMePicture();
                CSSaveDataScript.GetRank();
                //facebook登入取得朋友分數後，可進入遊戲中，把接收facebook url的Botton傳訊關閉
                CSFacebookEventHandler.Instance.OnLoginCompleted -= FacebookLoginCompleted;
                break;
        }
    }
}
