// Stand-in for Prime31's Facebook Android plug-in: a local sign-in. login() signs in the user chosen by the host or a
// test (FacebookAndroid.User, default "100001") and hands out the token "token-<user id>"; the session lasts for the
// run, until logout or EngineHost.Reset. Friend data comes from the game server stand-in.
using UnityEngine;

public static class FacebookAndroid
{
	public const string DefaultUser = "100001";
	public static string User = DefaultUser;	// host/tests: who signs in at the next login
	static string s_session;	// the signed-in user's id, null when signed out

	static FacebookAndroid() { EngineHost.OnReset += () => { User = DefaultUser; s_session = null; }; }

	public static void init(bool debug) { }

	public static void login()
	{
		s_session = User;
		Debug.Log("Facebook: login " + User);
	}

	public static void logout() { s_session = null; }

	public static bool isSessionValid() { return s_session != null; }

	public static string getAccessToken() { return s_session == null ? string.Empty : "token-" + s_session; }

	public static string getUserId() { return s_session; }
}
