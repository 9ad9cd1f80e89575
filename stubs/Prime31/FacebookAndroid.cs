// Stand-in for Prime31's Facebook Android plug-in (FacebookAndroid, and its Facebook graph helper): a local sign-in.
// login() signs in the user chosen by the host or a test (FacebookAndroid.User, default "100001"; null or empty: the
// user cancels) and hands out the token "token-<user id>". As the device's Facebook SDK keeps its token, the session is
// kept in <persistent data>/FacebookSession until logout. Friend data comes from the game server stand-in. Profile
// pictures are blank placeholders named after the user; posted photos are recorded (Facebook.Posts) and printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class FacebookAndroid
{
	public const string DefaultUser = "100001";
	public static string User = DefaultUser;	// host/tests: who signs in at the next login
	static string s_session;	// the signed-in user's id, null when signed out (read from the kept file after a reset)
	static bool s_read;

	static FacebookAndroid() { EngineHost.OnReset += () => { User = DefaultUser; s_session = null; s_read = false; }; }

	static string SessionFile => Path.Combine(EngineHost.PersistentDataPath, "FacebookSession");

	static string Session
	{
		get
		{
			if (!s_read) { s_read = true; s_session = File.Exists(SessionFile) ? File.ReadAllText(SessionFile) : null; }
			return s_session;
		}
		set
		{
			s_read = true; s_session = value;
			if (value == null) File.Delete(SessionFile); else File.WriteAllText(SessionFile, value);
		}
	}

	public static void init(bool debug) { }

	public static void login()
	{
		if (string.IsNullOrEmpty(User)) { Debug.Log("Facebook: login cancelled"); return; }
		Session = User;
		Debug.Log("Facebook: login " + User);
	}

	public static void logout() { Session = null; }

	public static bool isSessionValid() { return Session != null; }

	public static string getAccessToken() { return Session == null ? string.Empty : "token-" + Session; }

	public static string getUserId() { return Session; }
}

public class Facebook
{
	public static readonly Facebook instance = new Facebook();
	// what was posted since the last EngineHost.Reset: the user, the message and the PNG bytes
	public static readonly List<KeyValuePair<string, byte[]>> Posts = new List<KeyValuePair<string, byte[]>>();

	static Facebook() { EngineHost.OnReset += () => Posts.Clear(); }

	// answers on a later frame, as the graph request's reply reaches Unity
	public void postImage(byte[] image, string message, Action<string, object> completionHandler)
	{
		string user = FacebookAndroid.getUserId();
		if (user == null)
		{
			DeviceCallbacks.Post(() => completionHandler("The user is not logged in", null));
			return;
		}
		Posts.Add(new KeyValuePair<string, byte[]>(user + ": " + message, image));
		Debug.Log("Facebook: postImage " + user + " \"" + message + "\" (" + image.Length + " bytes)");
		Hashtable result = new Hashtable();
		result["id"] = user + "_" + Posts.Count;
		DeviceCallbacks.Post(() => completionHandler(null, result));
	}

	public void fetchProfileImageForUserId(string userId, Action<Texture2D> completionHandler)
	{
		Texture2D picture = new Texture2D(50, 50);
		picture.name = "facebook/" + userId + "/picture";
		DeviceCallbacks.Post(() => completionHandler(picture));
	}
}
