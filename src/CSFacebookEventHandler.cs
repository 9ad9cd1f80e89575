using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Facebook login, friend scores, pictures and photo upload
/// </summary>
public class CSFacebookEventHandler : MonoBehaviour
{
	//work ids of m_workQueue (CSFacebookButtonScript queues FB_LOGIN2, FB_GETFRIENDSCORE, FB_GETUID: login, friend score, me picture)
	public enum FB_METHOD
	{
		FB_GETFRIENDSCORE = 0,
		FB_GETUID = 1,
		FB_LOGIN = 2,
		FB_LOGIN2 = 4,
	}

	public delegate void LoginCompletedDelegate(FB_METHOD currentWork);
	public delegate void PostImageDelegate(string error, object result);
	public delegate void ProfilePictureDelegate(string fid, Texture2D texture);

	public static bool s_IsLoggedIn = false;
	protected static CSFacebookEventHandler m_Instance;

	public event LoginCompletedDelegate OnLoginCompleted;
	public event ProfilePictureDelegate GetProfilePictureHandler;
	public PostImageDelegate PostImageHandler;

	public int[] m_workQueue;
	public int m_Fblink_type = 0;
	public string m_FbID;
	public ArrayList m_FriendScoreList = new ArrayList();
	public Dictionary<string, Texture2D> m_ProfileImages = new Dictionary<string, Texture2D>();

	//photo post message (string table key)
	public string m_PostMessage = "FB_POST_MESSAGE";

	protected Texture2D m_PostTexture;

	//next work of m_workQueue to run
	protected int m_WorkIndex;

	//friend score work waits for the getFS reply
	protected bool m_WaitFriendScore = false;

	public static CSFacebookEventHandler Instance
	{
		get
		{
			return m_Instance;
		}
	}

	public Texture2D PostTexture
	{
		get
		{
			return m_PostTexture;
		}
		set
		{
			m_PostTexture = value;
		}
	}

	void Awake()
	{
		m_Instance = this;
	}

	//runs m_workQueue in order, every work raises OnLoginCompleted when it finishes
	public void RunWorkQueue()
	{
		m_WorkIndex = 0;
		m_WaitFriendScore = false;
		DoWork();
	}

	protected void DoWork()
	{
		for(; m_WorkIndex < m_workQueue.Length; m_WorkIndex++)
		{
			FB_METHOD work = (FB_METHOD)m_workQueue[m_WorkIndex];

			//every work needs the facebook session
			if(!Login())
			{
				Debug.Log("facebook login failed.");
				return;
			}

			if(work == FB_METHOD.FB_GETFRIENDSCORE)
			{
				//finishes when the server sends the scores (ChangeWork)
				Hashtable cmdData = new Hashtable();
				cmdData.Add("fid", FacebookAndroid.getUserId());
				cmdData.Add("actk", FacebookAndroid.getAccessToken());
				CSSocketClient.Instance.SendData(CSGlobalDefineScript.METHOD_FRIENDSCORE, MiniJSON.jsonEncode(cmdData));
				m_WaitFriendScore = true;
				continue;
			}

			if(work == FB_METHOD.FB_GETUID)
			{
				m_FbID = FacebookAndroid.getUserId();
			}

			WorkCompleted(work);
		}
	}

	protected bool Login()
	{
		if(!FacebookAndroid.isSessionValid())
		{
			FacebookAndroid.login();
		}

		s_IsLoggedIn = FacebookAndroid.isSessionValid();
		return s_IsLoggedIn;
	}

	protected void WorkCompleted(FB_METHOD work)
	{
		if(OnLoginCompleted != null)
		{
			OnLoginCompleted(work);
		}
	}

	//friend scores received (CSSaveDataScript getFS)
	public void ChangeWork()
	{
		if(!m_WaitFriendScore)
			return;

		m_WaitFriendScore = false;
		WorkCompleted(FB_METHOD.FB_GETFRIENDSCORE);
	}

	public void GetMePicture()
	{
		GetProfilePicture(m_FbID);
	}

	//GetProfilePictureHandler gets the picture, kept in m_ProfileImages
	public void GetProfilePicture(string fid)
	{
		if(string.IsNullOrEmpty(fid))
			return;

		if(m_ProfileImages.ContainsKey(fid))
		{
			if(GetProfilePictureHandler != null)
				GetProfilePictureHandler(fid, m_ProfileImages[fid]);
			return;
		}

		Facebook.instance.fetchProfileImageForUserId(fid, texture =>
		{
			m_ProfileImages[fid] = texture;
			if(GetProfilePictureHandler != null)
				GetProfilePictureHandler(fid, texture);
		});
	}

	//posts PostTexture, PostImageHandler gets the answer
	public bool PostImage()
	{
		if(m_PostTexture == null)
			return false;

		Facebook.instance.postImage(m_PostTexture.EncodeToPNG(), CSStringTableManagerScript.GetString(m_PostMessage), PostImageCompleted);
		return true;
	}

	protected void PostImageCompleted(string error, object result)
	{
		if(PostImageHandler != null)
			PostImageHandler(error, result);
	}
}
