/*
 * Drives the game frame by frame through its Facebook sign-in paths against a local game server
 * that holds one linked friend. After each path it checks what is left behind: the friend score
 * list, the player's id and picture, the ranks, the analytics events and which panels are open.
 * StartServerWithFriend writes the server's records file before StartServer runs.
 * StartReturningToMainMenu writes PlayerPrefs before StartGame, because the game reads them on
 * load. Linked is the shared wait condition, and AssertFriendScore reads the entry that sign-in
 * stores once Linked holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FacebookTests : GameTest
{
	/// <summary>
	/// Read on each use rather than kept, so every access sees the handler of the current run; it
	/// can be null before the game makes one, which Linked checks first.
	/// </summary>
	static CSFacebookEventHandler Fb => CSFacebookEventHandler.Instance;

	// a friend who linked Facebook before, with a best score on the first track, and the server pointed at
	void StartServerWithFriend()
	{
		// The records file has to be in place before StartServer is given this folder;
		// CreateDirectory does nothing if the folder already exists.
		Directory.CreateDirectory(Path.Combine(Temp, "server"));
		// A single record keyed "friend" with fid 100002 and 1200 under sc01; AssertFriendScore
		// expects these two values back as the first friend entry.
		File.WriteAllText(Path.Combine(Temp, "server", "records.json"), "{\"friend\":{\"fid\":\"100002\",\"sc01\":1200}}");
		StartServer();
		// Zeroing the ranks means Linked's test of rank 0 being 2 can only pass once the sign-in
		// has filled them in.
		Array.Clear(CSSaveDataScript.m_ScoreRank);
	}

	// the returning player: tutorial over (the top bar's buttons work), today's login reward taken
	void StartReturningToMainMenu()
	{
		// Both keys are written before StartGame so the first frames already see the tutorial as
		// finished and the login reward as taken.
		PlayerPrefs.SetInt("Tutorial", 1);
		PlayerPrefs.SetString("LoginRewardDate", DateTime.Now.Ticks.ToString());
		StartGame();
		// Without a kept session the title offers the link prompt; NotFacebook declines it.
		RunUntil(() => Play.Find("NotFacebook") != null);
		Click("NotFacebook");
		RunUntil(() => Play.Find("MainMenu(Clone)") != null);
		EngineHost.Run(4);	// the menu's buttons slide in
		// The callers click the top bar next, so no menu fade may still be running here.
		Assert.False(CSPanelControllerScript.IsMenuFading);
	}

	// signed in: the friend's scores, the player's picture and the ranks came
	static bool Linked() => Fb != null && Fb.m_FriendScoreList.Count == 16 && Fb.m_ProfileImages.ContainsKey("100001") && CSSaveDataScript.m_ScoreRank[0] == 2;

	/// <summary>
	/// The friend list holds ArrayLists of Hashtables; the seeded record comes back as the first
	/// Hashtable of the first list.
	/// </summary>
	static void AssertFriendScore()
	{
		Hashtable first = (Hashtable)((ArrayList)Fb.m_FriendScoreList[0])[0];
		Assert.Equal("100002", first["fid"].ToString());
		Assert.Equal("1200", first["sc"].ToString());
		Assert.Equal("100001", Fb.m_FbID);
	}

	/// <summary>
	/// The title prompt path: sign-in finishes, the connect panel is gone, FB_Linked is logged with
	/// Title_Popout, and the server record for this device's id gains the player's fid.
	/// </summary>
	[Fact]
	public void LinkFromTheTitlePromptSignsInAndGoesOnToTheMainMenu()
	{
		StartServerWithFriend();
		StartGame();
		RunUntil(() => Play.Find("LinkFacebook") != null);
		Click("LinkFacebook");
		RunUntil(() => Linked() && Play.Find("MainMenu(Clone)") != null);

		AssertFriendScore();
		Assert.True(CSFacebookEventHandler.s_IsLoggedIn);
		Assert.Null(Play.Find("ConnectServerPanel(Clone)"));
		Assert.Contains("logEvent FB_Linked {Linked_Position=Title_Popout}", FlurryAndroid.Log);
		// Polled, because ServerRecord returns null while the server's thread is still rewriting
		// the file.
		RunUntil(() => ServerRecord(SystemInfo.deviceUniqueIdentifier)?["fid"]?.ToString() == "100001");
	}

	[Fact]
	public void AKeptTokenSignsInByItselfOnTheConnectScreen()
	{
		// A login before Reset leaves a session for the next run, so the connect screen signs in
		// by itself.
		FacebookAndroid.login();
		EngineHost.Reset();	// the next run of the game
		StartServerWithFriend();
		StartGame();
		bool prompted = false;
		// prompted is sampled on every frame, so a prompt that shows even briefly and then goes
		// away still fails the test.
		RunUntil(() => { prompted |= Play.Find("LinkFacebook") != null; return Linked() && Play.Find("MainMenu(Clone)") != null; });

		Assert.False(prompted);
		AssertFriendScore();
	}

	[Fact]
	public void LinkFromSettingsClosesThePanelAndNextTimeGoesBack()
	{
		StartServerWithFriend();
		StartReturningToMainMenu();
		Click("SettingButton");
		RunUntil(() => Play.Find("FacebookButton") != null);
		Click("FacebookButton");
		RunUntil(() => Play.Find("NextTime") != null);
		// NextTime closes the panel without signing in, as the session check below confirms.
		Click("NextTime");
		RunUntil(() => Play.Find("FacebookButton") != null && Play.Find("FacebookPanel(Clone)") == null);
		Assert.False(FacebookAndroid.isSessionValid());

		Click("FacebookButton");
		RunUntil(() => Play.Find("FacebookConnect") != null);
		Click("FacebookConnect");
		RunUntil(() => Linked() && Play.Find("FacebookPanel(Clone)") == null);

		AssertFriendScore();
		Assert.Null(Play.Find("SettingPanel(Clone)"));
		Assert.Contains("logEvent FB_Linked {Linked_Position=Option}", FlurryAndroid.Log);
	}

	[Fact]
	public void LinkFromTheResultsUploadClosesThePanel()
	{
		StartServerWithFriend();
		StartReturningToMainMenu();
		// what the result's Upload does while signed out (CSResultButtonScript)
		Fb.m_Fblink_type = 2;
		CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.FACEBOOK_PANEL);
		RunUntil(() => Play.Find("FacebookConnect") != null);
		Click("FacebookConnect");
		RunUntil(() => Linked() && Play.Find("FacebookPanel(Clone)") == null);

		Assert.True(FacebookAndroid.isSessionValid());
		Assert.Contains("logEvent FB_Linked {Linked_Position=Photo_Upload}", FlurryAndroid.Log);
	}

	[Fact]
	public void CouponOpensThePageWithThePlayersIdAndMailTheComposer()
	{
		StartServer();
		StartReturningToMainMenu();
		Click("CouponButton");
		Click("MailButton");

		// Both calls are recorded in order; the coupon page carries this device's id as uid.
		Assert.Equal(new[] {
			"showWebView http://127.0.0.1:" + GameServer.Server.HttpPort + "/CSGameServer/coupon?uid=" + SystemInfo.deviceUniqueIdentifier,
			"showEmailComposer  | Sliding Angel | " }, EtceteraAndroid.Log);
	}

	[Fact]
	public void TheFirstTutorialStartIsLoggedOnceAndSettingsButtonsLogTheirClicks()
	{
		StartToMainMenu();
		EngineHost.Run(3);
		// The first start logs Tutorial_01_Start exactly once; after Reset, with the tutorial
		// still unfinished, it must not be logged again.
		Assert.Single(FlurryAndroid.Log, "logEvent Tutorial_01_Start");

		EngineHost.Reset();	// the next run, tutorial not done yet
		StartToMainMenu();
		EngineHost.Run(3);
		Assert.DoesNotContain("logEvent Tutorial_01_Start", FlurryAndroid.Log);

		EngineHost.Reset();
		StartServer();
		StartReturningToMainMenu();
		Click("SettingButton");
		RunUntil(() => Play.Find("CreditButton") != null);
		Click("BulletinButton");
		Click("CreditButton");
		// Only the "Clicked" events are compared, in click order.
		Assert.Equal(new[] { "logEvent Announce_Clicked", "logEvent Credit_Clicked" }, FlurryAndroid.Log.Where(l => l.Contains("Clicked")));
	}

	[Fact]
	public void BothQueueOrdersReachTheirCallbacks()
	{
		StartServerWithFriend();
		StartGame();
		// The friend score step waits for the server's answer, so the socket has to be connected
		// first.
		RunUntil(() => CSSocketClient.Instance != null && CSSocketClient.Instance.Connected());
		List<CSFacebookEventHandler.FB_METHOD> done = new List<CSFacebookEventHandler.FB_METHOD>();
		Fb.OnLoginCompleted += done.Add;

		// the connect screen's order: friend score, login, uid; the friend score finishes when the server answers
		Fb.m_workQueue = new int[] { 0, 2, 1 };
		Fb.RunWorkQueue();
		RunUntil(() => done.Count == 3);
		// Callbacks arrive in completion order, not queue order: the friend score step is queued
		// first but reported last because it waits on the server.
		Assert.Equal(new[] { CSFacebookEventHandler.FB_METHOD.FB_LOGIN, CSFacebookEventHandler.FB_METHOD.FB_GETUID, CSFacebookEventHandler.FB_METHOD.FB_GETFRIENDSCORE }, done);

		// the Facebook panel's order: login, friend score, me
		done.Clear();
		// Leading with code 4 reports FB_LOGIN2 in place of FB_LOGIN; the other two steps report
		// as before.
		Fb.m_workQueue = new int[] { 4, 0, 1 };
		Fb.RunWorkQueue();
		RunUntil(() => done.Count == 3);
		Assert.Equal(new[] { CSFacebookEventHandler.FB_METHOD.FB_LOGIN2, CSFacebookEventHandler.FB_METHOD.FB_GETUID, CSFacebookEventHandler.FB_METHOD.FB_GETFRIENDSCORE }, done);
		Fb.OnLoginCompleted -= done.Add;
	}

	[Fact]
	public void ACancelledSignInKeepsThePromptAndNotNowGoesOn()
	{
		StartServerWithFriend();
		StartGame();
		RunUntil(() => Play.Find("LinkFacebook") != null);
		FacebookAndroid.User = null;	// the player cancels Facebook's sign-in
		Click("LinkFacebook");
		// A fixed two seconds rather than RunUntil, since the point is that nothing changes.
		EngineHost.Run(2);

		Assert.NotNull(Play.Find("LinkFacebook"));
		Assert.False(CSFacebookEventHandler.s_IsLoggedIn);
		Assert.Equal(string.Empty, FacebookAndroid.getAccessToken());
		// A cancelled sign-in leaves no token and no friend scores.
		Assert.Empty(Fb.m_FriendScoreList);

		Click("NotFacebook");
		RunUntil(() => Play.Find("MainMenu(Clone)") != null);
	}
}
