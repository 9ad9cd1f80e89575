/*
 * Drives the game through EngineHost against a GameServer that StartServer brings up, and checks
 * what the client takes from it: the login reply, saved values sent up and read back on a new
 * start, the version check, the dated catalogue, a remote banner image and the two kinds of
 * connection error. StartConnected is the shared wait, so each test begins once login and the
 * bargain tables are done. StartFreshDevice wipes local data but keeps the uid, so the next login
 * finds the record written before.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// The game server: connect, sync, the remote catalogue, errors.
public class ServerTests : GameTest
{
	/// <summary>
	/// Written back right after the prefs file is deleted, so the next start reports the same uid
	/// and the login matches the record saved earlier.
	/// </summary>
	const string UidKey = "UnityEngine.SystemInfo.deviceUniqueIdentifier";

	// The start with the server up, until the login reply is applied and the catalogue is in.
	static void StartConnected()
	{
		// Cleared first so the uid wait cannot pass on a URL left from an earlier start; it ends
		// only when this start's login has written one ending in the uid.
		CSSaveDataScript.m_CouponUrl = string.Empty;
		Application.LoadLevel(0);
		EngineHost.Run(1);
		string uid = SystemInfo.deviceUniqueIdentifier;
		RunUntil(() => CSSaveDataScript.m_CouponUrl.EndsWith(uid));
		CSDataBaseScript db = CSDataBaseScript.GetInstance();
		// The login reply alone is not the end of the start: the three bargain tables fill
		// separately. The wait goes on until each holds an entry, and tests that read db straight
		// after StartConnected rely on this.
		RunUntil(() => db.m_BargainItems.Count > 0 && db.m_BargainBikinis.Count > 0 && db.m_BargainSwimrings.Count > 0);
	}

	// The start on a fresh device: nothing saved but the same uid (which the stand-in keeps in PlayerPrefs).
	static void StartFreshDevice(string uid)
	{
		// Reset first, then the prefs file goes and only the uid is restored, so any value checked
		// after StartConnected can only have come back from the server record.
		EngineHost.Reset();
		File.Delete(EngineHost.PlayerPrefsPath);
		PlayerPrefs.SetString(UidKey, uid);
		StartConnected();
	}

	[Fact]
	public void Connect_AppliesLoginAsksWeeklyMissionAndAnnouncementThenMainMenu()
	{
		StartServer();
		StartConnected();
		// Two more replies follow login: the weekly mission reward type leaves -1 and the
		// announcement URL gets its gid=1 query. Both are awaited before the menu is checked.
		RunUntil(() => CSMissionScript.Instance.WeekMissionRewardType != -1 && CSSaveDataScript.m_AnnounceUrl.EndsWith("gid=1"));
		RunUntil(() => Play.Find("NotFacebook") != null);
		Assert.Equal(DateTime.Today, CSSaveDataScript.m_serverDate);
		Assert.Equal(1, CSSaveDataScript.m_AnnounceCount);
		Assert.Null(CSFacebookEventHandler.Instance.m_FbID);	// no Facebook link yet: the record has no fid
		Assert.Equal("Link Facebook to see your friends' scores?", Label("FacebookText"));
		// Not now closes the Facebook prompt; the three seconds let it go and the menu settle
		// before the checks.
		Click("NotFacebook");
		EngineHost.Run(3);
		Assert.Null(Play.Find("NotFacebook"));
		Assert.Equal("500", Label("CoinLabel"));
	}

	[Fact]
	public void Sync_SavedValuesGoToTheServerAndComeBackOnAFreshDevice()
	{
		StartServer();
		StartConnected();
		// Read after StartConnected, so it is the uid the server record is kept under.
		string uid = SystemInfo.deviceUniqueIdentifier;
		// what play saves: the tutorial's end, coins, items, a bikini, a swim ring, an angel, a level, missions
		CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.END;
		CSSaveDataScript.SaveStepTutorial();
		CSSaveDataScript.m_TotalCoins = 1234; CSSaveDataScript.m_TotalChildhoodCoins = 56;
		CSSaveDataScript.SaveCoins();
		CSSaveDataScript.m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE].m_Count = 3;
		CSSaveDataScript.SaveItem();
		CSSaveDataScript.m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_05].m_Count = -1;
		CSSaveDataScript.SaveBikini();
		CSSaveDataScript.m_SwimringSaveArray[(int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_03].m_Count = 2;
		CSSaveDataScript.SaveSwimring();
		CSSaveDataScript.m_AngelSaveArray[(int)CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02].m_Count = -1;
		CSSaveDataScript.SaveAngel();
		CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_LevelUnLock[1] = true;
		CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_BestScore[0] = 777;
		CSSaveDataScript.SaveScene();
		CSSaveDataScript.m_dailyMissionStatus = "0101"; CSSaveDataScript.m_tutorialMissionStatus = "11"; CSSaveDataScript.m_challengeMissionStatus = "01";
		CSSaveDataScript.SaveMissionRecord();
		JsonObject rec = null;
		// Polls the record every step. msn holds the daily, tutorial and challenge strings joined
		// by tabs, and the other fields are asserted only once it has arrived.
		RunUntil(() => (rec = ServerRecord(uid))?["msn"]?.ToString() == "0101\t11\t01");
		// Fields in the order of the saves above: tu is 25 for step END, then game coins,
		// childhood coins, the bubble count, BIKINI_05 owned (-1), SWIMRING_03 count 2, ANGEL_02
		// owned (-1) and the sea best score.
		Assert.Equal("25 1234 56 3 -1 2 -1 777", string.Join(" ", rec["tu"], rec["gc"], rec["cc"], rec["bu"], rec["cl05"], rec["sr03"], rec["ro02"], rec["sc01"]));
		Assert.StartsWith("1100", rec["en"].ToString());

		StartFreshDevice(uid);
		RunUntil(() => Play.Find("NotFacebook") != null);
		Click("NotFacebook");
		RunUntil(() => Play.Find("CoinLabel")?.GetComponent<UILabel>().text == "1234");	// the login reply comes on the socket
		Assert.Equal("56", Label("DiamondLabel"));
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.END, CSSaveDataScript.m_TutorialStep);
		// Counts come back into PlayerPrefs under their enum names, with -1 kept for owned
		// entries.
		Assert.Equal(3, PlayerPrefs.GetInt("ITEM_BUBBLE"));
		Assert.Equal(-1, PlayerPrefs.GetInt("BIKINI_05"));
		Assert.Equal(2, PlayerPrefs.GetInt("SWIMRING_03"));
		Assert.Equal(-1, PlayerPrefs.GetInt("ANGEL_02"));
		Assert.True(CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_LevelUnLock[1]);
		Assert.Equal(777, CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_BestScore[0]);
	}

	[Fact]
	public void Sync_AnotherServerVersionShowsTheUpdateMessage()
	{
		StartServer();
		// Set before connecting, so the very first login meets a version that differs from the
		// client's.
		GameServer.Server.Version = 2;
		StartConnected();
		Assert.Equal(new[] { "New Version", "A new version of Sliding Angel is available. Please update the game.", "Update", "" }, EtceteraAndroid.PendingAlert);
	}

	[Fact]
	public void RemoteCatalogue_EnabledAndBargainsFollowTheServersDate()
	{
		StartServer();
		StartConnected();
		CSDataBaseScript db = CSDataBaseScript.GetInstance();
		// The enabled lists and the download reward fill separately from the bargains
		// StartConnected waits for, so they need their own wait.
		RunUntil(() => db.m_enabledAngel.Count > 0 && db.m_enabledBikini.Count > 0 && db.m_enabledSwimring.Count > 0 && db.m_downloadReward.Count > 0);
		// today: angel 4, bikinis 25-26, swim rings 9-12 are on sale (ids 1-based in the files); bargains that end in 2099 hold
		Assert.Contains(3, db.m_enabledAngel); Assert.DoesNotContain(4, db.m_enabledAngel);
		Assert.Contains(24, db.m_enabledBikini); Assert.Contains(25, db.m_enabledBikini); Assert.DoesNotContain(26, db.m_enabledBikini);
		Assert.Contains(11, db.m_enabledSwimring); Assert.DoesNotContain(12, db.m_enabledSwimring);
		Assert.Equal(200, db.m_BargainBikinis[3].m_BuyPrice); Assert.False(db.m_BargainBikinis.ContainsKey(4));
		Assert.Equal(15, db.m_BargainSwimrings[1].m_RentPrice); Assert.False(db.m_BargainSwimrings.ContainsKey(2));
		Assert.Equal(50, db.m_BargainItems[0].m_BuyPrice); Assert.False(db.m_BargainItems.ContainsKey(3));
		Assert.Equal(100, db.m_downloadReward[0].m_count);

		// a server whose date is 2013: nothing new on sale yet, the bargains that end in 2014 still hold
		EngineHost.Reset();
		// Set after Reset and before the level loads, so the whole start, login and catalogue
		// alike, runs on the 2013 date.
		GameServer.Server.Date = new DateTime(2013, 6, 1);
		Application.LoadLevel(0);
		EngineHost.Run(1);
		db = CSDataBaseScript.GetInstance();
		// The wait checks exact counts, so the date changes which bargains exist: with 2013,
		// bikini 4 is a bargain again, though it is missing today.
		RunUntil(() => db.m_BargainBikinis.Count == 2 && db.m_BargainSwimrings.Count == 2 && db.m_BargainItems.Count == 2);
		Assert.Equal(new DateTime(2013, 6, 1), CSSaveDataScript.m_serverDate);
		Assert.Equal(20, db.m_BargainBikinis[4].m_RentPrice);
		Assert.Empty(db.m_enabledAngel);
		Assert.Empty(db.m_enabledBikini);
	}

	[Fact]
	public void RemoteImage_TheBannerLoadsItsImageAndSlidesIn()
	{
		// No server is involved: the banner is handed the PNG through the file URI that
		// Uri.AbsoluteUri gives for this path under Temp.
		string png = Path.Combine(Temp, "banner.png");
		File.WriteAllBytes(png, new Texture2D(6, 4).EncodeToPNG());
		GameObject banner = new GameObject("Banner");
		// A material with a null shader gives UITexture something to draw with. The width of 6
		// checked below can only come from the file.
		banner.AddComponent<UITexture>().material = new Material((Shader)null);
		banner.AddComponent<CSBrowserImage>().m_BrowerImageURLArray = new[] { new Uri(png).AbsoluteUri };
		RunUntil(() => Time.time > 3f);	// the download, then the 2 s slide in
		Assert.True(banner.activeSelf);
		Assert.Equal(6, banner.GetComponent<UITexture>().mainTexture.width);
		// x 400 is the banner's place once the slide has finished, before the three-second mark.
		Assert.Equal(400f, banner.transform.localPosition.x);
	}

	[Fact]
	public void Login_MarksEveryBoughtTheme()
	{
		StartServer();
		StartConnected();
		string uid = SystemInfo.deviceUniqueIdentifier;
		CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.END;
		CSSaveDataScript.SaveStepTutorial();
		// Unlocking level 1 of a theme is what this save records. After a fresh-device login each
		// such theme is marked bought, while SKYPARK, left locked, is not.
		foreach (CSGlobalDefineScript.SCENE_TYPE t in new[] { CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC, CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE })
			CSSaveDataScript.m_ThemeSceneSaveData[(int)t].m_LevelUnLock[0] = true;
		CSSaveDataScript.SaveScene();
		// Waits for the unlock flags to reach the record before wiping the device; otherwise the
		// fresh start could log in before the record holds them.
		RunUntil(() => ServerRecord(uid)?["en"] != null);
		StartFreshDevice(uid);
		Assert.True(CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC].m_IsBuy);
		Assert.False(CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK].m_IsBuy);
		Assert.True(CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE].m_IsBuy);
	}

	[Fact]
	public void Errors_RefusedConnectionShowsTheConnectScreenBrokenSocketTheNotification()
	{
		// Overrides the socket's port before the game starts, so the very first connect is
		// refused.
		EngineHost.FieldSettings["CSSocketClient.m_Port"] = RefusingPort().ToString();
		StartGame();
		RunUntil(() => Play.Find("FailText") != null);
		Assert.Equal("Cannot connect to the server.", Label("FailText"));
		Assert.NotNull(Play.Find("TryAgain"));
		// Reset between the halves, so the second starts without the connect screen left over.
		EngineHost.Reset();

		StartServer();
		StartConnected();
		RunUntil(() => Play.Find("NotFacebook") != null);
		Click("NotFacebook");
		EngineHost.Run(3);
		// Stopped only after the menu is up, so an open socket breaks mid-play rather than a
		// connect failing.
		GameServer.Server.Stop();
		RunUntil(() => Play.Find("Message") != null);
		Assert.Equal("The connection to the server was lost.", Label("Message"));
		Assert.False(CSSocketClient.Instance.Connected());
	}
}
