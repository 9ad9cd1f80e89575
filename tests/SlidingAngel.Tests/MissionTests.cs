/*
 * Tests the game's mission system end to end. Each test seeds PlayerPrefs with a player and
 * daily-slot records, then starts the game, with or without the test server. It then acts through
 * UI clicks or direct calls on the mission singleton and checks the task rows, badges, saved
 * strings and save data. Slot records are written before the game starts or before
 * LoadMissionRecord, which reads them back. UpdateMission(false) completes only counted-record
 * missions, while run conditions need UpdateMission(true); server round trips are waited out with
 * RunUntil instead of fixed frame counts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using STAR = CSGlobalDefineScript.STARRNAK_TYPE;

public class MissionTests : GameTest
{
	/// <summary>
	/// Key prefixes for daily slots 0, 1 and 2, indexed by slot number. They must match the game's
	/// save keys letter for letter, since the tests read keys such as DIALYMissionStartDay back.
	/// </summary>
	static readonly string[] s_Slots = { "DIALY", "DIALY_2", "DIALY_3" };
	/// <summary>
	/// Whole local days since DateTime's epoch. Integer division truncates, so any two times on the
	/// same day give one number, and Today - 1 makes a record look a day old.
	/// </summary>
	static int Today => (int)(DateTime.Now.Ticks / TimeSpan.TicksPerDay);
	static CSMissionScript Missions => CSMissionScript.Instance;

	// A player past the tutorial (its runs left every daily mission started) whose login reward is taken today.
	static void Player(string daily = null)
	{
		PlayerPrefs.SetInt("Tutorial", 1);
		PlayerPrefs.SetString("LoginRewardDate", DateTime.Now.Ticks.ToString());
		// One character per pool mission, at the pool index: '1' started, '2' completed, '3'
		// claimed, as the assertions below read them. For example, "111" followed by 22 zeros
		// marks only pool missions 0, 1 and 2 as started.
		PlayerPrefs.SetString("CompletedDailyMission", daily ?? new string('1', 25));
	}

	// Daily slot 0..2 holds pool mission `mission`, as SaveMissionRecord writes it.
	static void Slot(int slot, int mission, bool completed = false, int startDay = -1)
	{
		// Slot must be 0 to 2, or the array index throws.
		string cls = s_Slots[slot];
		PlayerPrefs.SetInt(cls + "MissionIndex", mission);
		// A completed slot is written as phase 2 with finish 1, and an open one as phase 1 with
		// finish 0.
		PlayerPrefs.SetInt(cls + "MissionPhase", completed ? 2 : 1);
		PlayerPrefs.SetInt(cls + "MissionFinish", completed ? 1 : 0);
		// The default of -1 stands for today, so the slot counts as current and is not redrawn on
		// load.
		PlayerPrefs.SetInt(cls + "MissionStartDay", startDay == -1 ? Today : startDay);
		// Every counter of the slot is zeroed, so the finish-condition test can reuse a slot
		// across rounds without counts carrying over.
		foreach (string key in new[] { "GetCoinCount", "GetGreatPhotoCount", "GetExcellentPhotoCount", "SpendCoins", "SpendChildhoodCoins", "2StarCount", "3StarCount" })
			PlayerPrefs.SetInt(cls + "Mission" + key, 0);
	}

	// The server's answer comes on a real socket: run frames until `button` shows, then tap it.
	void StartUntil(string button)
	{
		// The button appears only after the server has answered, so the test polls frames until it
		// exists; the five frames after the tap let the click take effect.
		StartGame();
		RunUntil(() => Play.Find(button) != null);
		Click(button);
		EngineHost.Run(5);
	}

	/// <summary>
	/// Only tests that call StartServer first use this.
	/// </summary>
	void StartWithServer() => StartUntil("NotFacebook");

	// the main menu's buttons are in (and take taps) a few seconds after Cancel
	void StartToMenu()
	{
		StartToMainMenu();
		EngineHost.Run(3);
	}

	/// <summary>
	/// Child order of the task list is display order, which the weekly index check relies on. A
	/// child without a CSTaskContentScript yields a null entry.
	/// </summary>
	static CSTaskContentScript[] Rows() =>
		CSTaskContentManagerScript.m_Instance.transform.Cast<Transform>().Select(t => t.GetComponent<CSTaskContentScript>()).ToArray();

	/// <summary>
	/// Joins name, description, icon sprite, count and whether the claim button is active, so one
	/// string compares a whole row.
	/// </summary>
	static string Row(CSTaskContentScript row) =>
		row.m_TaskName.text + "|" + row.m_TaskDesc.text + "|" + row.m_RewardIcon.spriteName + "|" + row.m_RewardCount.text + "|" + (row.m_RewardButton.gameObject.activeSelf ? "claim" : "no");

	static bool Badge(string name) => Play.Find(name) != null;

	/// <summary>
	/// Throws if no reward notification is open, because Find returns null.
	/// </summary>
	static string Popup() => Play.Find("RewardNotification(Clone)").transform.Find("Root/Desc").GetComponent<UILabel>().text;

	[Fact]
	public void TheMissionButtonOpensTheListOfTutorialWeeklyDailyAndChallengeMissions()
	{
		StartServer();
		Player();
		// Slot 0 holds completed pool 0 and should show a claim button; slots 1 and 2 hold open
		// pool missions 2 and 20.
		Slot(0, 0, completed: true);
		Slot(1, 2);
		Slot(2, 20);
		StartWithServer();

		Click("MissionButton");
		EngineHost.Run(1);

		CSTaskContentScript[] rows = Rows();
		// Expected order: the tutorial row, then the three daily slots in slot order, then the
		// challenge. Weekly rows are filtered out here and checked separately.
		Assert.Equal(new[] {
			"Tutorial Mission|Unlock tutorial level 2.|UICOIN|x200|no",
			"Daily Mission|Collect 300 coins.|UICOIN|x100|claim",
			"Daily Mission|Make a combo of 20.|UICOIN|x150|no",
			"Daily Mission|Get 3 stars on Sea Park level 1.|UIBikini04|x1|no",
			"Challenge Mission|Unlock the Titanic.|UICOIN|x500|no" }, rows.Where(r => r.m_TaskName.text != "Weekly Mission").Select(Row));
		// last week's reward waits to be claimed, this week's is under way
		CSTaskContentScript[] weekly = rows.Where(r => r.m_TaskName.text == "Weekly Mission").ToArray();
		Assert.Equal(2, weekly.Length);
		Assert.Equal(new[] { true, false }, weekly.Select(r => r.m_RewardButton.gameObject.activeSelf));
		// The claimable weekly row sits at index 1, right after the tutorial row and before the
		// daily rows.
		Assert.Equal(1, Array.IndexOf(rows, weekly[0]));
	}

	[Fact]
	public void DailySlotsGetMissionsOfThreeGroupsAndANewDayBringsNewOnes()
	{
		Player();
		// A start day of yesterday makes slot 0 stale, so starting the game draws all three slots
		// again.
		Slot(0, 0, startDay: Today - 1);
		StartToMenu();

		int[] picked = Enumerable.Range(0, 3).Select(i => Missions.GetDailyMissionInfo(i).m_missionIndex).ToArray();
		Assert.All(Enumerable.Range(0, 3), i => Assert.True(Missions.IsDailyMissionValid(i)));
		// Pool 0 was in slot 0, so a nonzero index shows the stale mission was replaced.
		Assert.NotEqual(0, picked[0]);
		Assert.Equal(3, picked.Select(m => Missions.m_dailyMissionList[m].m_group).Distinct().Count());
		// The redraw stamps today as the new start day.
		Assert.Equal(Today, PlayerPrefs.GetInt("DIALYMissionStartDay"));
	}

	[Fact]
	public void ADailyMissionOfAGroupAlreadyDrawnOrNotStartedIsNotDrawnAndASlotMayStayEmpty()
	{
		// started: 0 and 1 (both group 1) and 2 (group 2); slot 1 holds 0
		Player("111" + new string('0', 22));
		Slot(0, 0);
		StartToMenu();

		// Slot 0 is current and keeps pool 0. Pool 1 shares its group, so slot 1 gets pool 2, the
		// only started mission left, and slot 2 has nothing to draw.
		Assert.Equal(2, Missions.GetDailyMissionInfo(1).m_missionIndex);
		Assert.False(Missions.IsDailyMissionValid(2));
	}

	[Fact]
	public void ARunAPurchaseAndPhotosCompleteMissionsAndTheStatusIsSavedAndComesBack()
	{
		StartServer();
		Player();
		Slot(0, 0);     // collect 300 coins
		Slot(1, 16);    // spend 500 coins
		Slot(2, 11);    // take 2 great photos
		StartWithServer();
		// Nothing is completed yet, so no badge shows.
		Assert.False(Badge("MissionBadge"));

		// the result screen after a run
		Missions.CountCoinRecord(300);
		// Pool 11 needs two great photos, so one leaves slot 2 open while the 300 coins complete
		// slot 0.
		Missions.CountGreatPhoto();
		Missions.UpdateMission(true);
		Assert.True(Missions.GetDailyMissionInfo(0).m_completed);
		Assert.False(Missions.GetDailyMissionInfo(2).m_completed);
		Assert.True(Badge("MissionBadge"));

		// a store
		Missions.CountSpendCoinsRecord(500);
		// A purchase outside a run still completes a counted spend record.
		Missions.UpdateMission(false);
		Assert.True(Missions.GetDailyMissionInfo(1).m_completed);

		// a second photo
		Missions.CountExcellentPhoto();
		Missions.UpdateMission(true);
		Assert.True(Missions.GetDailyMissionInfo(2).m_completed);

		string saved = PlayerPrefs.GetString("CompletedDailyMission");
		// Completion is stored at each mission's pool index, so positions 0, 11 and 16 each become
		// '2'.
		Assert.Equal(new[] { '2', '2', '2' }, new[] { saved[0], saved[11], saved[16] });
		// Waits until the server holds the record, whose msn field starts with the same string
		// followed by a tab.
		RunUntil(() => ServerRecord(SystemInfo.deviceUniqueIdentifier)?["msn"]?.ToString().StartsWith(saved + "\t") == true);

		// The restart must rebuild the completion state and both badges from what was saved.
		EngineHost.Reset();
		StartWithServer();
		Assert.Equal(new[] { true, true, true }, Enumerable.Range(0, 3).Select(i => Missions.GetDailyMissionInfo(i).m_completed));
		Assert.True(Badge("MissionBadge"));
		Assert.True(Badge("MenuMissionBadge"));
	}

	[Fact]
	public void ClaimingGrantsTheRewardShowsItAndTheNextTutorialMissionFollows()
	{
		StartServer();
		Player();
		Slot(0, 0, completed: true);
		StartWithServer();
		// The coin baseline is read before the claim so the grant can be checked as +100.
		int coins = CSSaveDataScript.m_TotalCoins;
		Click("MissionButton");
		EngineHost.Run(1);

		CSTaskContentScript daily = Rows().First(r => r.m_TaskName.text == "Daily Mission" && r.m_RewardButton.gameObject.activeSelf);
		// Calls the button's OnClick handler directly instead of simulating a tap.
		daily.m_RewardButton.SendMessage("OnClick");
		EngineHost.Run(1);
		// Reads the Game Coin pref, so the grant must already be saved, not only held in memory.
		Assert.Equal(coins + 100, PlayerPrefs.GetInt("Game Coin"));
		Assert.Equal("Reward x100", Popup());
		// Claiming moves pool 0 from completed '2' to claimed '3'.
		Assert.Equal('3', PlayerPrefs.GetString("CompletedDailyMission")[0]);
		Assert.DoesNotContain(Rows(), r => r.m_TaskDesc.text == "Collect 300 coins.");
		Click("RewardOK");
		EngineHost.Run(1);
		Assert.Null(Play.Find("RewardNotification(Clone)"));

		// last week's reward: the server grants it
		CSMissionInfo week = Missions.GetWeeklyMissionInfo(true);
		Rows().First(r => r.m_TaskName.text == "Weekly Mission").m_RewardButton.SendMessage("OnClick");
		RunUntil(() => Missions.GetWeeklyMissionInfo(true) == null);
		Assert.Equal("Reward x" + week.m_rewardCount, Popup());
		// Only the current week's row remains after the claim.
		Assert.Single(Rows(), r => r.m_TaskName.text == "Weekly Mission");
		// The server record gets a wk field once the claim is stored.
		RunUntil(() => ServerRecord(SystemInfo.deviceUniqueIdentifier)?["wk"] != null);
	}

	[Fact]
	public void EachRewardKindIsGrantedAsItIsShown()
	{
		Player();
		StartToMenu();
		// mission: pool index; granted: what the save data holds afterwards
		(int mission, MISSION_REWARD shown, Func<int> granted, int expected)[] cases = {
			(1, MISSION_REWARD.CHILDHOODCOIN, () => CSSaveDataScript.m_TotalChildhoodCoins, CSSaveDataScript.m_TotalChildhoodCoins + 1),
			(3, MISSION_REWARD.ITEM, () => CSSaveDataScript.m_ItemSaveArray[0].m_Count, CSSaveDataScript.m_ItemSaveArray[0].m_Count + 1),
			(12, MISSION_REWARD.SWIMRING, () => CSSaveDataScript.m_SwimringSaveArray[1].m_Count, CSSaveDataScript.m_SwimringSaveArray[1].m_Count + 1),
			(20, MISSION_REWARD.BIKINI, () => CSSaveDataScript.m_BikiniSaveArray[3].m_Count, CSSaveDataScript.m_BikiniSaveArray[3].m_Count + 1),
		};
		// a reward of two kinds: the icon shows the one granted (the bikini)
		Missions.m_dailyMissionList[20].m_reward.m_itemType = CSMissionScript.MISSION_REWARD_ITEM.WING;
		// Expected values are computed before any grant. Only pool 3 adds to item 0, so a final
		// count of baseline + 1 shows pool 20's wing reward was not granted.
		int wings = CSSaveDataScript.m_ItemSaveArray[0].m_Count + 1;
		foreach (var c in cases)
		{
			// Reloading shows the newly written mission in slot 0.
			Slot(0, c.mission, completed: true);
			Missions.LoadMissionRecord();
			CSMissionInfo info = Missions.GetDailyMissionInfo(0);
			Assert.Equal(c.shown, info.m_rewardClass);
			Missions.ObtainMissionReward(info);
			Assert.Equal(c.expected, c.granted());
			// A claimed mission leaves its slot empty.
			Assert.False(Missions.IsDailyMissionValid(0));
		}
		Assert.Equal(wings, CSSaveDataScript.m_ItemSaveArray[0].m_Count);
	}

	[Fact]
	public void TheMissionBadgesShowWhileARewardWaits()
	{
		Player();
		Slot(0, 0, completed: true);
		StartToMenu();
		Assert.True(Badge("MissionBadge"));
		Assert.True(Badge("MenuMissionBadge"));

		Click("MissionButton");
		EngineHost.Run(1);
		Click("RewardButton");
		EngineHost.Run(1);
		Assert.False(Badge("MissionBadge"));
		Assert.False(Badge("MenuMissionBadge"));
	}

	[Fact]
	public void TheTutorialLeadsFromPlayToTheMissionButtonTheRewardAndClosingThePanel()
	{
		// The tutorial step is set before start so the menu opens at the second-play step.
		PlayerPrefs.SetInt("TutorialStep", (int)CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND);
		StartToMenu();

		Click("PlayButton");
		EngineHost.Run(2);
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_MISSION_BUTTON, CSSaveDataScript.m_TutorialStep);
		Click("MissionButton");
		EngineHost.Run(1);
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.GET_MISSIONREWARD, CSSaveDataScript.m_TutorialStep);
		// Claiming the tutorial reward should grant three of bikini index 2, matching the
		// UIBikini03 icon and x3 count.
		Assert.Equal("Tutorial Mission|Finish the tutorial slide.|UIBikini03|x3|claim", Row(Rows()[0]));

		Click("RewardButton");
		EngineHost.Run(1);
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.TASK_COLSE, CSSaveDataScript.m_TutorialStep);
		Assert.Equal(3, CSSaveDataScript.m_BikiniSaveArray[2].m_Count);
		Assert.Equal("Tutorial Mission|Unlock tutorial level 2.|UICOIN|x200|no", Row(Rows()[0]));

		// No frames run between these clicks; TaskClose is expected to advance the step at once.
		Click("RewardOK");
		Click("TaskClose");
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME2, CSSaveDataScript.m_TutorialStep);
	}

	[Fact]
	public void EachFinishConditionHoldsOnlyWhenItsCountIsReached()
	{
		Player();
		StartToMenu();
		CSSelectScript.CSSelectScene scene = CSSelectScript.m_SelectScene;
		// Sets the scene, level and star rank that finish conditions read as the result of a run.
		Action<CSGlobalDefineScript.SCENE_TYPE, int, STAR> run = (type, level, rank) => { scene.m_SceneType = type; scene.m_SceneLevel = level; CSSaveDataScript.m_GameplayRank = rank; };
		// pool index, short of it, enough, completes outside a run (counted records)
		(int mission, Action shortOf, Action enough, bool anytime)[] cases = {
			(0, () => Missions.CountCoinRecord(299), () => Missions.CountCoinRecord(1), true),
			(2, () => CSSaveDataScript.m_GameplayCombo = 19, () => CSSaveDataScript.m_GameplayCombo = 20, false),
			(3, () => Missions.m_getItemCount = 4, () => Missions.m_getItemCount = 5, false),
			(4, () => { run(CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA, 2, STAR.RANK_1STAR); Missions.m_hitObstacleCount = 3; }, () => Missions.m_hitObstacleCount = 2, false),
			(5, () => CSSaveDataScript.m_GameplayTime = 60001, () => CSSaveDataScript.m_GameplayTime = 60000, false),
			(6, () => CSSaveDataScript.m_GameplayUseItem = true, () => CSSaveDataScript.m_GameplayUseItem = false, false),
			(7, () => Missions.m_wingUseCount = 1, () => Missions.m_wingUseCount = 2, false),
			(8, () => Missions.m_bubbleUseCount = 0, () => Missions.m_bubbleUseCount = 1, false),
			(9, () => Missions.m_magneticUseCount = 0, () => Missions.m_magneticUseCount = 1, false),
			(10, () => Missions.m_isGetGoodPhoto = false, () => Missions.m_isGetGoodPhoto = true, false),
			(11, () => Missions.CountGreatPhoto(), () => Missions.CountExcellentPhoto(), true),
			(12, () => Missions.CountGreatPhoto(), () => Missions.CountExcellentPhoto(), true),
			(13, () => Missions.m_isPhotoAndRefereeAreMatch = false, () => Missions.m_isPhotoAndRefereeAreMatch = true, false),
			(14, () => CSHUDScript.m_GameplayFever = false, () => CSHUDScript.m_GameplayFever = true, false),
			(15, () => { }, () => Missions.SetUploadFacebook(), false),
			(16, () => Missions.CountSpendCoinsRecord(499), () => Missions.CountSpendCoinsRecord(1), true),
			(17, () => Missions.CountSpendChildhoodCoinsRecord(4), () => Missions.CountSpendChildhoodCoinsRecord(1), true),
			(18, () => { Missions.CountRankRecord(STAR.RANK_2STAR); Missions.CountRankRecord(STAR.RANK_2STAR); Missions.CountRankRecord(STAR.RANK_1STAR); }, () => Missions.CountRankRecord(STAR.RANK_3STAR), true),
			(19, () => Missions.CountRankRecord(STAR.RANK_3STAR), () => Missions.CountRankRecord(STAR.RANK_3STAR), true),
			(20, () => run(CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA, 1, STAR.RANK_2STAR), () => run(CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA, 1, STAR.RANK_3STAR), false),
			(21, () => run(CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA, 1, STAR.RANK_2STAR), () => run(CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC, 1, STAR.RANK_2STAR), false),
			(22, () => CSSelectScript.m_SelectBikini.m_BikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01, () => CSSelectScript.m_SelectBikini.m_BikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_02, false),
			(23, () => CSSelectScript.m_SelectSwimring.m_SwimringType = CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_02, () => CSSelectScript.m_SelectSwimring.m_SwimringType = CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_01, false),
			(24, () => run(CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC, 1, STAR.RANK_1STAR), () => run(CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA, 3, STAR.RANK_1STAR), false),
		};
		// three at a time, one a daily slot, grouped so that one's counters don't meet another's condition
		int[][] rounds = { new[] { 0, 2, 3 }, new[] { 4, 5, 6 }, new[] { 7, 8, 9 }, new[] { 10, 13, 14 }, new[] { 11, 15, 16 },
			new[] { 12, 17, 22 }, new[] { 18, 23, 24 }, new[] { 19, 20 }, new[] { 21 } };
		// Each case appears in exactly one round, because sorted duplicates or gaps would make the
		// sequences differ.
		Assert.Equal(cases.Select(c => c.mission).OrderBy(m => m), rounds.SelectMany(r => r).OrderBy(m => m));
		foreach (int[] round in rounds)
		{
			var these = round.Select(m => cases.Single(c => c.mission == m)).ToArray();
			// a plain run: no scene matched, slow, with items, one star
			run(CSGlobalDefineScript.SCENE_TYPE.SCENE_NONE, 0, STAR.RANK_1STAR);
			CSSaveDataScript.m_GameplayTime = 999999; CSSaveDataScript.m_GameplayCombo = 0; CSSaveDataScript.m_GameplayUseItem = true;
			CSHUDScript.m_GameplayFever = false;
			CSSelectScript.m_SelectBikini.m_BikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01;
			CSSelectScript.m_SelectSwimring.m_SwimringType = CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_03;
			for (int k = 0; k < these.Length; k++) Slot(k, these[k].mission);
			// Reload picks up the new slot missions and their zeroed counters.
			Missions.LoadMissionRecord();

			foreach (var c in these) c.shortOf();
			Missions.UpdateMission(true);
			for (int k = 0; k < these.Length; k++) Assert.False(Missions.GetDailyMissionInfo(k).m_completed, "short of mission " + these[k].mission);
			foreach (var c in these) c.enough();
			Missions.UpdateMission(false);
			// Only counted-record missions ("anytime") may complete in an update outside a run.
			for (int k = 0; k < these.Length; k++) Assert.True(these[k].anytime == Missions.GetDailyMissionInfo(k).m_completed, "outside a run, mission " + these[k].mission);
			Missions.UpdateMission(true);
			// A run update then completes every mission in the round.
			for (int k = 0; k < these.Length; k++) Assert.True(Missions.GetDailyMissionInfo(k).m_completed, "mission " + these[k].mission);
		}
	}

	[Fact]
	public void ChallengesOpenOnTheirStartConditionsAndCompleteOnTheirFinish()
	{
		Player();
		StartToMenu();
		CSSaveDataScript.CSThemeSceneSaveData[] themes = CSSaveDataScript.m_ThemeSceneSaveData;
		CSSaveDataScript.CSThemeSceneSaveData sea = themes[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA];
		CSSaveDataScript.CSThemeSceneSaveData titanic = themes[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC];
		// Five characters, one per challenge: '-' not open, '1' open, '2' completed.
		Func<string> open = () => string.Concat(Enumerable.Range(0, 5).Select(i => !Missions.IsChallengeMissionValid(i) ? "-" : Missions.GetChallengeMissionInfo(i).m_completed ? "2" : "1"));
		Assert.Equal("1----", open());

		// buying the Titanic completes "Unlock the Titanic" (it only checks the stage)
		titanic.m_IsBuy = true;
		// Unlocking level 1 of the bought Titanic is enough for the first challenge.
		titanic.m_LevelUnLock[0] = true;
		Missions.UpdateMission(false);
		Assert.Equal("2----", open());

		// Sea Park level 4 opens its challenge; three stars there complete it, and that opens the Galaxy one
		sea.m_LevelUnLock[3] = true;
		Missions.UpdateMission(false);
		Assert.Equal("21---", open());
		CSSelectScript.m_SelectScene.m_SceneType = CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA;
		CSSelectScript.m_SelectScene.m_SceneLevel = 4;
		CSSaveDataScript.m_GameplayRank = STAR.RANK_3STAR;
		// Levels are numbered from 1 while save arrays start at 0, so level 4 is index 3.
		sea.m_BestRank[3] = STAR.RANK_3STAR;
		Missions.UpdateMission(true);
		Assert.Equal("22---", open());

		// a claimed challenge leaves the list
		Missions.ObtainMissionReward(Missions.GetChallengeMissionInfo(0));
		// The claimed challenge drops to '-' and the next challenge becomes open.
		Assert.Equal("-2-1-", open());
		// The saved string adds '3' for claimed; '0' marks a challenge not yet opened.
		Assert.Equal("32010", PlayerPrefs.GetString("CompletedChallengeMission"));
	}

	[Fact]
	public void AChallengeForCollectedCoinsCompletesOnlyOnceTheyAreCollected()
	{
		Player();
		StartToMenu();
		// Replaces challenge 0's finish condition in memory with a coin target of 300, so 299
		// falls one short.
		Missions.m_challengeMissionList[0].m_finishCondition = new CSMissionScript.MissionFinishCondition { m_getCoinCount = 300 };
		Missions.CountCoinRecord(299);
		Missions.UpdateMission(true);
		Assert.False(Missions.GetChallengeMissionInfo(0).m_completed);
		Missions.CountCoinRecord(1);
		Missions.UpdateMission(true);
		Assert.True(Missions.GetChallengeMissionInfo(0).m_completed);
	}

	[Fact]
	public void ADailyMissionForAScoreOrAPurchaseWaitsForIt()
	{
		Player();
		StartToMenu();
		Missions.m_dailyMissionList[0].m_finishCondition = new CSMissionScript.MissionFinishCondition { m_getScore = 5000 };
		// Pool 1 now waits for a bikini purchase that never happens, so it stays incomplete while
		// the score completes pool 0.
		Missions.m_dailyMissionList[1].m_finishCondition = new CSMissionScript.MissionFinishCondition { m_buyBikiniType = CSMissionScript.MISSION_REWARD_BIKINI.BIKINI_05 };
		Slot(0, 0);
		Slot(1, 1);
		Missions.LoadMissionRecord();
		Missions.CountScoreRecord(4999);
		Missions.UpdateMission(true);
		Assert.False(Missions.GetDailyMissionInfo(0).m_completed);
		Assert.False(Missions.GetDailyMissionInfo(1).m_completed);
		Missions.CountScoreRecord(1);
		Missions.UpdateMission(true);
		Assert.True(Missions.GetDailyMissionInfo(0).m_completed);
	}
}
