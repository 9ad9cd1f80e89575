/*
 * Checks the result screen without playing a run. Finish writes the score, coins, time, combo and
 * selection statics that a finished run leaves. It opens the screenshot module when there is a
 * photo, sets the chosen photo and switches to the result module. Assertions then read the panel's
 * labels, stars and buttons through small path helpers, along with the saved PlayerPrefs keys and
 * the gallery files. Offline tests start straight at the main menu. Online tests start against a
 * game server whose records file is written under Temp beforehand, and they sign in by hand where
 * friend ranks or uploads need it. Static flags such as s_IsLoggedIn are reset in finally blocks
 * because they outlive a test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using ATTR = CSGlobalDefineScript.ATTRIBUTE_TYPE;
using MODULE = CSGlobalDefineScript.GAMEMODULE_TYPE;
using RANK = CSGlobalDefineScript.PHOTORANK_TYPE;
using STAR = CSGlobalDefineScript.STARRNAK_TYPE;
using STEP = CSSaveDataScript.TUTORIALSTEP_TYPE;

// The result after a run: rank, coins and records, friend ranks, save/upload, home and retry.
// A run is not played here: the test opens the photo shoot as the flight does, leaves what the shoot leaves (CSSelectPhotoScript)
// and opens the RESULT module; PhotoTests plays a run through the shoot to the result.
public class ResultTests : GameTest
{
	/// <summary>
	/// The sea scene's save slot. Its arrays are indexed by level minus one, so [0] is level 1 and
	/// [1] is level 2.
	/// </summary>
	static CSSaveDataScript.CSThemeSceneSaveData Sea => CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA];

	// A player past the tutorial, login reward taken today; nothing waits to be sent again (a new program).
	static void Player()
	{
		// This flag is static, and the offline Home and Retry tests leave it true, so it is
		// cleared here.
		CSSaveDataScript.m_ReUploadData = false;
		PlayerPrefs.SetInt("Tutorial", 1);
		PlayerPrefs.SetString("LoginRewardDate", DateTime.Now.Ticks.ToString());
	}

	void Offline()
	{
		Player();
		StartToMainMenu();
	}

	// With the server: the answer comes on a real socket, so frames run until the Facebook prompt shows.
	void Online()
	{
		Player();
		StartGame();
		// Choosing NotFacebook declines sign-in, and the 3 seconds let the main menu that follows
		// settle.
		RunUntil(() => Play.Find("NotFacebook") != null);
		Click("NotFacebook");
		EngineHost.Run(3);
	}

	// The end of a run on Sea Park level 1 (referee Lulufan, who prefers CREATIVE), as the photo shoot leaves it.
	static void Finish(int score, int sceneCoins, RANK photo = RANK.GREAT, ATTR attribute = ATTR.ART, float time = 42.5f)
	{
		CSSaveDataScript.m_GameplayScore = score;
		CSSaveDataScript.m_GameplaySceneTotalCoins = sceneCoins;
		CSSaveDataScript.m_GameplayTime = time;
		CSSaveDataScript.m_GameplayMaxCombo = 12;
		CSSelectScript.m_SelectScene.m_SceneType = CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA;
		CSSelectScript.m_SelectScene.m_SceneLevel = 1;
		CSSelectScript.SelectReferee = CSGlobalDefineScript.REFEREE_TYPE.REFEREE_LULUFAN;
		// RANK.MAX stands for no shoot at all: the screenshot module is skipped, and both the
		// texture and the attribute are cleared.
		if (photo != RANK.MAX) CSModuleSystemInterface.Instance.ChangeModule((int)MODULE.SCREENSHOT_MODULE);
		// The texture is 8 by 6, 48 pixels, all red. Saved and posted PNGs can then be checked by
		// their first pixel.
		Texture2D texture = new Texture2D(8, 6, TextureFormat.RGB24, false);
		texture.SetPixels(Enumerable.Repeat(Color.red, 48).ToArray());
		CSScreenShotDataScript.m_SelectTexture = photo != RANK.MAX ? texture : null;
		CSSelectScript.m_SelectPhotoAttribute = photo != RANK.MAX ? attribute : ATTR.MAX;
		CSSelectScript.m_SelectPhotoRank = photo;
		CSModuleSystemInterface.Instance.ChangeModule((int)MODULE.RESULT_MODULE);
		// Three seconds let the result panel fill in its stars, reward and rank rows before
		// anything is read.
		EngineHost.Run(3);
	}

	/// <summary>
	/// Every helper below goes through this lookup relative to the result panel clone, so all of
	/// them need that panel open.
	/// </summary>
	static GameObject In(string path) => Play.Find("ResultPanel(Clone)").transform.Find(path).gameObject;
	static string Text(string path) => In(path).GetComponent<UILabel>().text;
	static bool Shown(string path) => In(path).activeInHierarchy;
	/// <summary>
	/// A star counts as lit only when its sprite colour is exactly white.
	/// </summary>
	static bool Lit(string star) => In("Stars/" + star).GetComponent<UISprite>().color == Color.white;
	static bool Enabled(string button) => In(button).GetComponent<UIButton>().isEnabled;
	static int Module => CSModuleSystemInterface.Instance.CurrentModuleIndex();

	// Save and upload tell the analytics the angel's pose: the angel the menus place in scene 1.
	static void Angel()
	{
		// Returns early, so calling it twice in one test still leaves a single tagged angel.
		if (GameObject.FindGameObjectWithTag("Angel") != null) return;
		GameObject angel = new GameObject("Angel");
		angel.tag = "Angel";
		angel.AddComponent<CSAngelScript>();
	}

	// What the server stand-in knows before it starts.
	void WriteRecords(JsonObject records)
	{
		// The server reads records.json from Temp/server when it starts, so the file must be
		// written first.
		Directory.CreateDirectory(Path.Combine(Temp, "server"));
		File.WriteAllText(Path.Combine(Temp, "server", "records.json"), records.ToJsonString());
	}

	[Fact]
	public void TheResultShowsRankCommentCoinsAndPhotoAndSavesCoinsRecordsAndTheFinishedLevel()
	{
		Offline();
		int coins = CSSaveDataScript.m_TotalCoins;
		Finish(3500, 50, RANK.GREAT, ATTR.CREATIVE);   // 3 stars: 100 x 8; the photo: 50 x 1.5 (the referee's taste) x 4 (great)

		Assert.True(Lit("Star1") && Lit("Star2") && Lit("Star3"));
		Assert.Equal("UIReferee01", In("RefereeFace").GetComponent<UISprite>().spriteName);
		// The judge line comes from a set, so any of the four lines is accepted.
		Assert.Contains(Text("RefereeJudge"), new[] { "Perfect!", "Amazing!", "What a star!", "Wonderful!" });
		Assert.Equal("1100", Text("Reward/RewardCoin"));
		Assert.Same(CSScreenShotDataScript.m_SelectTexture, In("Photo").GetComponent<UITexture>().mainTexture);
		Assert.Equal("UIRank_2", In("Photo/PhotoRank").GetComponent<UISprite>().spriteName);
		Assert.False(Shown("FallWaterPic"));
		// Twelve seconds cover the coin animation into the total.
		EngineHost.Run(12);
		Assert.Equal((coins + 1100).ToString(), Text("Reward/TotalCoin"));   // the coins fly into the total

		// offline: only the player's row, with the best score of the level
		Assert.True(Shown("RankRoot/RankPlayer/TempPhoto"));
		Assert.Equal("3500", Text("RankRoot/RankPlayer/Score"));
		// An empty rank row shows a run of dashes instead of a score.
		Assert.Equal("- - - - - - - - - - - -", Text("RankRoot/Rank1/Score"));

		Assert.Equal(coins + 1100, PlayerPrefs.GetInt("Game Coin"));
		// Level keys join the scene name, the field and the level index, so level 1 gives
		// SCENE_SEAScore0.
		Assert.Equal(3500, PlayerPrefs.GetInt("SCENE_SEAScore0"));
		Assert.Equal(42.5f, PlayerPrefs.GetFloat("SCENE_SEATime0"));
		Assert.Equal(12, PlayerPrefs.GetInt("SCENE_SEACombo0"));
		Assert.Equal(1100, PlayerPrefs.GetInt("SCENE_SEACoin0"));
		Assert.Equal((int)STAR.RANK_3STAR, PlayerPrefs.GetInt("SCENE_SEARank0"));
		Assert.Equal(1, PlayerPrefs.GetInt("SCENE_SEAFinish0"));   // level 2 can be opened now
	}

	[Fact]
	public void WithNoPhotoWidgetTheResultStillRanksPaysAndSaves()
	{
		// Overrides the panel's m_SelectPhoto field with null before the result opens, so the
		// panel has no photo widget.
		EngineHost.FieldSettings["CSResultPanelControlScript.m_SelectPhoto"] = "null";
		Offline();
		int coins = CSSaveDataScript.m_TotalCoins;
		Finish(3500, 50);

		Assert.True(Shown("FallWaterPic"));
		// The reward is the 800 for three stars plus the GREAT ART photo's 50 x 4 = 200, with no
		// referee half. The bonus is paid even with no widget.
		Assert.Equal("1000", Text("Reward/RewardCoin"));
		Assert.Equal(coins + 1000, PlayerPrefs.GetInt("Game Coin"));
		Assert.Equal(3500, PlayerPrefs.GetInt("SCENE_SEAScore0"));
	}

	[Fact]
	public void WithTheServerAndASignedInPlayerTheRowsShowTheFriendsAndThePlayersRankOnTheTrack()
	{
		// sc01 holds each friend's level-1 score. With 5000 and 1500, the player's 3500 lands
		// between them.
		WriteRecords(new JsonObject {
			["friendA"] = new JsonObject { ["fid"] = "200001", ["sc01"] = 5000 },
			["friendB"] = new JsonObject { ["fid"] = "200002", ["sc01"] = 1500 } });
		StartServer();
		Online();
		// signed in as "Facebook" leaves it: the session, the flag and the friends' scores (getFS)
		FacebookAndroid.login();
		CSFacebookEventHandler.s_IsLoggedIn = true;
		CSSocketClient.Instance.SendData("getFS", "{}");
		RunUntil(() => CSFacebookEventHandler.Instance.m_FriendScoreList.Count == 16);
		try
		{
			Finish(3500, 50);
			RunUntil(() => Shown("RankRoot/RankPlayer"));
			EngineHost.Run(3);

			Assert.Equal("1", Text("RankRoot/Rank1/Order"));
			Assert.Equal("5000", Text("RankRoot/Rank1/Score"));
			Assert.Equal("2", Text("RankRoot/RankPlayer/Order"));
			Assert.Equal("3500", Text("RankRoot/RankPlayer/Score"));
			Assert.Equal("3", Text("RankRoot/Rank2/Order"));
			Assert.Equal("1500", Text("RankRoot/Rank2/Score"));
			Assert.Equal("- - - - - - - - - - - -", Text("RankRoot/Rank3/Score"));
			// Rows are placed by order, 80 units apart from y = 200, so the player's second place
			// sits at 120.
			Assert.Equal(new[] { 200f, 120f, 40f }, new[] { "Rank1", "RankPlayer", "Rank2" }.Select(r => In("RankRoot/" + r).transform.localPosition.y));
		}
		finally { CSFacebookEventHandler.s_IsLoggedIn = false; }
	}

	[Fact]
	public void SavePhotoWritesThePngToTheGalleryAndUploadWithoutSignInOpensTheFacebookPanel()
	{
		Offline();
		Angel();
		Finish(3500, 50);
		Click("SaveButton");
		EngineHost.Run(0.2f);

		// Single requires exactly one PNG in the gallery folder.
		string png = Directory.GetFiles(EngineHost.GalleryPath, "*.png").Single();
		Texture2D saved = new Texture2D(1, 1);
		Assert.True(saved.LoadImage(File.ReadAllBytes(png)));
		Assert.Equal(Color.red, saved.GetPixels()[0]);
		Assert.Equal("The photo was saved to your album.", Label("Message"));
		// A successful save disables the button. After a failed save it stays enabled, as the
		// offline retry test checks.
		Assert.False(Enabled("SaveButton"));

		Click("UploadButton");
		// Without sign-in, Upload sets the link type to 2 and hands the chosen texture to
		// PostTexture.
		Assert.Equal(2, CSFacebookEventHandler.Instance.m_Fblink_type);
		Assert.Same(CSScreenShotDataScript.m_SelectTexture, CSFacebookEventHandler.Instance.PostTexture);
	}

	[Fact]
	public void UploadWhileSignedInPostsThePhotoAndItsMessageShowsSuccessAndFinishesTheUploadMission()
	{
		Player();
		PlayerPrefs.SetString("CompletedDailyMission", new string('1', 25));
		PlayerPrefs.SetInt("DIALYMissionIndex", 15);	// today's first daily mission: post a photo to Facebook
		PlayerPrefs.SetInt("DIALYMissionPhase", 1);
		// The start day is today's day count from the tick clock, so the stored mission phase
		// counts as today's.
		PlayerPrefs.SetInt("DIALYMissionStartDay", (int)(DateTime.Now.Ticks / TimeSpan.TicksPerDay));
		StartToMainMenu();
		Angel();
		FacebookAndroid.login();
		Finish(3500, 50);
		Click("UploadButton");
		EngineHost.Run(0.2f);

		var post = Assert.Single(Facebook.Posts);
		// The post key joins the user id and the message text.
		Assert.Equal("100001: My photo from Sliding Angel!", post.Key);
		Texture2D sent = new Texture2D(1, 1);
		Assert.True(sent.LoadImage(post.Value));
		Assert.Equal(Color.red, sent.GetPixels()[0]);
		Assert.Contains("The photo was posted to Facebook.", EngineHost.AllObjects().Where(g => g.name == "Message").Select(g => g.GetComponent<UILabel>().text));
		Assert.True(Enabled("RetryButton"));
		Assert.True(CSMissionScript.Instance.GetDailyMissionInfo(0).m_completed);
		Assert.Contains(FlurryAndroid.Log, l => l.StartsWith("logEvent Photo_Shared"));
	}

	[Fact]
	public void AnUploadThatCannotStartShowsTheErrorNotSuccess()
	{
		Offline();
		Angel();
		FacebookAndroid.login();
		Finish(3500, 50);
		// Clearing the texture after the result has opened leaves the upload nothing to send.
		CSScreenShotDataScript.m_SelectTexture = null;
		Click("UploadButton");
		EngineHost.Run(0.2f);

		Assert.Empty(Facebook.Posts);
		// Only the error label exists, with no success message beside it.
		Assert.Equal(new[] { "Something went wrong with the photo. Please try again." }, EngineHost.AllObjects().Where(g => g.name == "Message").Select(g => g.GetComponent<UILabel>().text));
	}

	[Fact]
	public void RetryPlaysTheLevelAgainOrShowsItemOverAndHomeOpensTheStageMenu()
	{
		StartServer();
		Online();
		CSSaveDataScript.m_BikiniSaveArray[(int)CSSelectScript.m_SelectBikini.m_BikiniType].m_Count = 2;
		// With counts 2 and 1, the first Retry can start a run. The second Retry finds the
		// swimring used up and opens ITEMOVER.
		CSSaveDataScript.m_SwimringSaveArray[(int)CSSelectScript.m_SelectSwimring.m_SwimringType].m_Count = 1;	// the run below uses it up
		Finish(3500, 50);
		Click("RetryButton");
		EngineHost.Run(2);
		Assert.Equal((int)MODULE.GAMEPLAY_MODULE, Module);
		Assert.Equal(1, CSSelectScript.m_SelectScene.m_SceneLevel);

		Finish(3500, 50);
		Click("RetryButton");
		EngineHost.Run(2);
		Assert.Equal((int)MODULE.ITEMOVER_MODULE, Module);

		Finish(3500, 50);
		Click("HomeButton");
		EngineHost.Run(3);
		Assert.Equal((int)MODULE.MAINMENU_MODULE, Module);
		Assert.NotNull(Play.Find("StageMenu(Clone)"));
	}

	[Fact]
	public void OfflineHomeGoesThroughTheConnectScreenAndTheResultIsSentAgainOnceConnected()
	{
		Offline();
		// The port is read from the same field setting the client uses, so the server started
		// later listens where the client connects.
		int port = int.Parse(EngineHost.FieldSettings["CSSocketClient.m_Port"]);
		Finish(3500, 50);   // 1000 coins, saved here only
		Click("HomeButton");
		EngineHost.Run(1);
		Assert.Equal((int)MODULE.CONNECTSERVER_MODULE, Module);
		// Offline Home marks the result for resending and opens the connect screen instead of the
		// menu.
		Assert.True(CSSaveDataScript.m_ReUploadData);
		RunUntil(() => Play.Find("TryAgain") != null);

		// the server comes back: it knows the player with 700 coins
		WriteRecords(new JsonObject { [SystemInfo.deviceUniqueIdentifier] = new JsonObject { ["fid"] = "100001", ["gc"] = 700 } });
		// The server starts only now, after the client has failed to reach it and shows TryAgain.
		GameServer.Server.Start(port, 0, Path.Combine(Temp, "server"));
		try
		{
			Click("TryAgain");
			RunUntil(() => !CSSaveDataScript.m_ReUploadData);
			// 1700 is the server's 700 plus the 1000 earned offline, added when the result is sent
			// again.
			Assert.Equal(1700, CSSaveDataScript.m_TotalCoins);
			RunUntil(() => ServerRecord(SystemInfo.deviceUniqueIdentifier)?["sc01"] != null);
			JsonObject record = ServerRecord(SystemInfo.deviceUniqueIdentifier);
			Assert.Equal(1700, (int)record["gc"]);
			Assert.Equal(3500, (int)record["sc01"]);
			Assert.StartsWith("1", record["fi"].ToString());

			RunUntil(() => Play.Find("NotFacebook") != null);
			Click("NotFacebook");
			EngineHost.Run(3);
			Assert.Equal((int)MODULE.MAINMENU_MODULE, Module);
		}
		finally { GameServer.Server.Stop(); }
	}

	[Fact]
	public void InTheTutorialTheResultSavesNothingOnlyHomeTakesTapsAndMovesTheStepOn()
	{
		Offline();
		CSSaveDataScript.m_TutorialStep = STEP.PRESS_HOME_BUTTON;
		Finish(3500, 50);
		Assert.False(Enabled("UploadButton") || Enabled("SaveButton") || Enabled("RetryButton"));
		Assert.True(Enabled("HomeButton"));
		// No score key exists: the first tutorial result writes nothing to PlayerPrefs.
		Assert.False(PlayerPrefs.HasKey("SCENE_SEAScore0"));
		Click("HomeButton");
		Assert.Equal(STEP.PRESS_PLAY_SECOND, CSSaveDataScript.m_TutorialStep);
		// The new step is also stored under TutorialStep.
		Assert.Equal((int)STEP.PRESS_PLAY_SECOND, PlayerPrefs.GetInt("TutorialStep"));

		CSSaveDataScript.m_TutorialStep = STEP.TUTORIAL_OVER;   // the second tutorial run: saved, Home ends the tutorial
		Finish(3500, 50);
		Assert.False(Enabled("RetryButton"));
		Assert.Equal(3500, PlayerPrefs.GetInt("SCENE_SEAScore0"));
		Click("HomeButton");
		Assert.Equal(STEP.END, CSSaveDataScript.m_TutorialStep);
	}

	[Fact]
	public void TheRankFollowsTheScoreTableOfTheLevelsCoinsAndTheStarsShowIt()
	{
		Offline();
		CSDataBaseScript db = CSDataBaseScript.GetInstance();
		// GetRank takes a score and the level's coin count. With 99 coins the bands start at 1000
		// and 3000; with 100 coins they start at 3000 and 8000.
		Assert.Equal(new[] { STAR.RANK_1STAR, STAR.RANK_2STAR, STAR.RANK_2STAR, STAR.RANK_3STAR },
			new[] { 999, 1000, 2999, 3000 }.Select(s => db.GetRank(s, 99)));
		Assert.Equal(new[] { STAR.RANK_1STAR, STAR.RANK_2STAR, STAR.RANK_3STAR },
			new[] { 2999, 3000, 8000 }.Select(s => db.GetRank(s, 100)));
		Assert.Equal(STAR.RANK_MAX, db.GetRank(99999, 100000));   // no table for that many coins

		// Finish passes 50 coins, so 1500 earns two stars and 500 earns one.
		Finish(1500, 50);
		Assert.Equal(new[] { true, true, false }, new[] { "Star1", "Star2", "Star3" }.Select(Lit));
		Finish(500, 50);
		Assert.Equal(new[] { true, false, false }, new[] { "Star1", "Star2", "Star3" }.Select(Lit));
		// 100000 coins has no table and gives RANK_MAX. No star is lit, while the photo rank still
		// shows.
		Finish(500, 100000);
		Assert.Equal(new[] { false, false, false }, new[] { "Star1", "Star2", "Star3" }.Select(Lit));
		Assert.Equal("UIRank_2", In("Photo/PhotoRank").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void ThePhotoBonusGrowsWithThePhotosRankAndByHalfWhenItIsTheRefereesAttribute()
	{
		Offline();
		// Each pair runs Finish with a score of 500, one star, and reads the reward. EXCELLENT
		// pays 50 x 6 = 300, and CREATIVE, the referee's attribute, raises that by half to 450.
		int[] reward = new[] {
			(RANK.EXCELLENT, ATTR.ART), (RANK.EXCELLENT, ATTR.CREATIVE), (RANK.GOOD, ATTR.CREATIVE), (RANK.BAD, ATTR.ART), (RANK.MAX, ATTR.MAX)
		}.Select(p => { Finish(500, 50, p.Item1, p.Item2); return CSSaveDataScript.m_GameplayReward; }).ToArray();
		Assert.Equal(new[] { 100 + 300, 100 + 450, 100 + 150, 100 + 50, 100 }, reward);   // 1 star: 100; photo base 50
	}

	[Fact]
	public void BestRecordsKeepTheBestOfEachRunAndTheCoinsAddUp()
	{
		Offline();
		int coins = CSSaveDataScript.m_TotalCoins;
		Finish(3500, 50, RANK.GREAT, ATTR.ART, 40f);
		// The second run's 35 seconds beat 40 despite a worse score. Time keeps the lowest value;
		// score, rank and coins keep the highest. Both rewards, 1000 and 150, add to the total.
		Finish(500, 50, RANK.BAD, ATTR.ART, 35f);
		Assert.Equal(3500, Sea.m_BestScore[0]);
		Assert.Equal(35f, Sea.m_BestTime[0]);
		Assert.Equal(STAR.RANK_3STAR, Sea.m_BestRank[0]);
		Assert.Equal(1000, Sea.m_BestCoin[0]);
		Assert.Equal(coins + 1000 + 150, PlayerPrefs.GetInt("Game Coin"));
		// Only level 1 was finished, so level 2's flag at index 1 stays false.
		Assert.False(Sea.m_IsFinishFirst[1]);
	}

	[Fact]
	public void OfflineRetryAlsoGoesThroughTheConnectScreenAndASavingErrorIsShown()
	{
		Offline();
		Angel();
		Finish(3500, 50);
		CSScreenShotDataScript.m_SelectTexture = null;
		Click("SaveButton");
		// A failed save shows the error and leaves Save enabled for another try.
		Assert.Equal("Something went wrong with the photo. Please try again.", Label("Message"));
		Assert.True(Enabled("SaveButton"));

		Click("RetryButton");
		EngineHost.Run(1);
		Assert.Equal((int)MODULE.CONNECTSERVER_MODULE, Module);
		// The connect screen stores GAMEPLAY as the module that Retry asked for.
		Assert.Equal(MODULE.GAMEPLAY_MODULE, CSConnectServerControlScript.ModuleType);
		Assert.True(CSSaveDataScript.m_ReUploadData);
	}

	[Fact]
	public void APlayerRowWithNoServerReplySitsAtTheBottom()
	{
		StartServer();
		Online();
		CSFacebookEventHandler.s_IsLoggedIn = true;   // signed in, but no token: GetSingleRank answers at once
		CSSaveDataScript.m_ScoreRank[0] = 0;
		try
		{
			Finish(3500, 50);
			// With no reply, the player row drops to y = -200, below the 200, 120 and 40 used by
			// ranked rows.
			Assert.Equal(-200f, In("RankRoot/RankPlayer").transform.localPosition.y);
		}
		finally { CSFacebookEventHandler.s_IsLoggedIn = false; }
	}
}
