using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Facebook login, friend scores, pictures and photo upload (behaviour: issue "Facebook")
/// </summary>
public class CSFacebookEventHandler : MonoBehaviour
{
	//work ids of m_workQueue (CSFacebookButtonScript: {4, 0, 1} = login, friend score, me picture)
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

	protected Texture2D m_PostTexture;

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

	public void RunWorkQueue()
	{
	}

	public void ChangeWork()
	{
	}

	public void GetMePicture()
	{
	}

	public void GetProfilePicture(string fid)
	{
	}

	public bool PostImage()
	{
		return false;
	}
}
