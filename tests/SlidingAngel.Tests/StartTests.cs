/*
 * Plays the start of the game through EngineHost the way a player meets it: splash, connect
 * screen, main menu, its panels, the tutorial guidance and the daily login reward. Most tests run
 * offline, and a server is used only where the test starts one. State carries between starts
 * through PlayerPrefs. ReturningPlayer writes prefs before a start, and Restart starts again on
 * the same prefs, so what one run saved is what the next reads.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The start: from the splash to the main menu and its panels, as a player meets them.
public class StartTests : GameTest
{
	// a player who closed the tutorial pages before (step END); rewardToday: the login reward already taken now
	static void ReturningPlayer(bool rewardToday)
	{
		// 1 is the value the TutorialClose button saves on a first run, so the tutorial pages are
		// not shown again.
		PlayerPrefs.SetInt("Tutorial", 1);
		// The reward date is kept as DateTime ticks in a string. Writing now means a day has not
		// passed, so no reward panel opens.
		if (rewardToday) PlayerPrefs.SetString("LoginRewardDate", DateTime.Now.Ticks.ToString());
	}

	// play again with the same saved data
	void Restart()
	{
		// PlayerPrefs outlive Reset, which the checks after every Restart depend on. The four
		// seconds let the menu and any reward panel come up.
		EngineHost.Reset();
		StartToMainMenu();
		EngineHost.Run(4);
	}

	static bool Shown(string name) => Play.Find(name) != null;

	[Fact]
	public void StartWithoutServerReportsTheFailureAndCancelLeadsToTheMainMenu()
	{
		// Set before StartGame, so the first connect already fails.
		EngineHost.FieldSettings["CSSocketClient.m_Port"] = RefusingPort().ToString();
		StartGame();
		// StartGame has moved to level 1 before any connect result is known.
		Assert.Equal(1, Application.loadedLevel);
		RunUntil(() => Shown("TryAgain"));
		Assert.Equal("Cannot connect to the server.", Label("FailText"));
		// TryAgain hides the failure at once; with the port still refusing, it comes back.
		Click("TryAgain");
		Assert.False(Shown("TryAgain"));
		RunUntil(() => Shown("TryAgain"));

		// Cancel gives up on the server and goes on to the main menu module offline.
		Click("Cancel");
		EngineHost.Run(2);
		Assert.Equal((int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE, CSModuleSystemInterface.Instance.CurrentModuleIndex());
		Assert.False(Shown("ConnectServerPanel(Clone)"));
		Assert.True(Shown("PlayButton"));
	}

	[Fact]
	public void TryAgainAfterAFailureConnectsOnceTheServerIsUp()
	{
		// The refused port is kept, so the server can later be started on the very port the client
		// tries.
		int port = RefusingPort();
		EngineHost.FieldSettings["CSSocketClient.m_Port"] = port.ToString();
		StartGame();
		RunUntil(() => Shown("TryAgain"));

		// Started only after the failure is on screen, so TryAgain is what makes the connection.
		GameServer.Server.Start(port, 0, Path.Combine(Temp, "server"));
		try
		{
			Click("TryAgain");
			RunUntil(() => Shown("NotFacebook"));
			Click("NotFacebook");
			EngineHost.Run(2);
			Assert.Equal((int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE, CSModuleSystemInterface.Instance.CurrentModuleIndex());
		}
		finally { GameServer.Server.Stop(); }
	}

	[Fact]
	public void TheMainMenuButtonsSlideInAfterTheLogoAndPlayOpensTheThemeMenu()
	{
		StartToMainMenu();
		GameObject play = Play.Find("PlayButton");
		// Straight after StartToMainMenu the button still sits off to the side at x 700. Three
		// seconds later it has slid to 250 and the menu fade is over.
		Assert.Equal(700f, play.transform.localPosition.x);
		EngineHost.Run(3);
		Assert.Equal(250f, play.transform.localPosition.x);
		Assert.False(CSPanelControllerScript.IsMenuFading);

		Click("PlayButton");
		EngineHost.Run(1);
		GameObject stageMenu = GameObject.FindGameObjectWithTag("StageMenu");
		Assert.NotNull(stageMenu);
		// Only x and y are compared; z is subtracted out, so the stage menu's depth can be
		// anything.
		Assert.Equal(Vector3.zero, stageMenu.transform.localPosition - new Vector3(0, 0, stageMenu.transform.localPosition.z));
		Assert.Equal("SELECT THEME", Label("Title"));
	}

	[Fact]
	public void TheMissionBadgeShowsWhileCSMissionScriptHasACompletedMission()
	{
		ReturningPlayer(true);
		// Read at start as the completed challenge mission state. The badge follows
		// CSMissionScript rather than this key.
		PlayerPrefs.SetString("CompletedChallengeMission", "21");
		StartToMainMenu();
		EngineHost.Run(3);
		Assert.True(CSMissionScript.Instance.GetChallengeMissionInfo(0).m_completed);
		Assert.True(Shown("MissionBadge"));

		// No frame runs before the check, so the badge goes within the reward call itself.
		CSMissionScript.Instance.ObtainMissionReward(CSMissionScript.Instance.GetChallengeMissionInfo(0));
		Assert.False(Shown("MissionBadge"));
	}

	[Fact]
	public void AFirstRunShowsTheTutorialPagesClosingSavesAndTheGuidanceFollowsTheStep()
	{
		// No prefs are set, so this is a first run and the tutorial pages open.
		StartToMainMenu();
		EngineHost.Run(3);
		Assert.True(Shown("TutorialClose"));
		Assert.Equal("Tap PLAY to start the tutorial.", Label("PRESS_PLAY_FIRST"));

		Click("TutorialClose");
		EngineHost.Run(1);
		Assert.False(Shown("TutorialClose"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));

		// Play after closing the pages moves the step to SELECT_TUTORIAL_THEME and swaps the
		// guidance label.
		Click("PlayButton");
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME, CSSaveDataScript.m_TutorialStep);
		Assert.False(Shown("PRESS_PLAY_FIRST"));
		Assert.Equal("Choose the Tutorial theme.", Label("SELECT_TUTORIAL_THEME"));
	}

	[Fact]
	public void TheGuidanceShowsOnlyTheCurrentStepAndNoneWhenTheNextScreenIsNotUpYet()
	{
		StartToMainMenu();
		Transform guidance = Play.Find("TutorialStep").transform;
		// Names of the guidance's active children; each child is named after a tutorial step.
		Func<string[]> shown = () => guidance.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();

		CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.VIEW_REFEREE;
		CSTutorialStepScript.ChangeStep(true);
		Assert.Equal(new[] { "VIEW_REFEREE" }, shown());
		// RefereeOK moves the step on by itself, and the guidance follows without a ChangeStep
		// call.
		Click("RefereeOK");
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_SCENELV1, CSSaveDataScript.m_TutorialStep);
		Assert.Equal(new[] { "SELECT_TUTORIAL_SCENELV1" }, shown());

		CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_HOME_BUTTON;
		// Called with false, even a step with its own child shows nothing.
		CSTutorialStepScript.ChangeStep(false);
		Assert.Empty(shown());

		CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.END;
		// END shows no child even when called with true.
		CSTutorialStepScript.ChangeStep(true);
		Assert.Empty(shown());

		// the server says the tutorial is over: the guidance goes for good
		CSPanelControllerScript.DestroyTutorialPanel();
		// One frame lets the destroyed panel go before it is looked for.
		EngineHost.RunFrame();
		Assert.False(Shown("TutorialStep"));
		// Called again with the guidance gone; the test passes only if this does not throw.
		CSTutorialStepScript.ChangeStep(true);
	}

	[Fact]
	public void TheSettingsSwitchesAreSavedAndBackAfterARestartAndCreditsOpens()
	{
		ReturningPlayer(true);
		StartToMainMenu();
		EngineHost.Run(3);
		Click("SettingButton");
		EngineHost.Run(1);
		Assert.Equal("ON", Play.Find("MusicSwitch").transform.Find("OnOff").GetComponent<UILabel>().text);
		Click("MusicSwitch");
		Click("SoundSwitch");
		// ControlSwitch changes the control mode; after the restart GyroText shows in place of
		// HandText.
		Click("ControlSwitch");
		// Each switch saves at once, without waiting for a restart.
		Assert.Equal(0, PlayerPrefs.GetInt("Music Enable"));
		Assert.Equal(0, PlayerPrefs.GetInt("Sound Enable"));

		Click("CreditButton");
		EngineHost.Run(1);
		Assert.True(Shown("CreditClose"));
		Click("CreditClose");
		EngineHost.Run(1);
		// Closing the credits returns to the settings panel.
		Assert.Equal("SETTINGS", Label("Title"));

		Restart();
		Click("SettingButton");
		EngineHost.Run(1);
		Assert.Equal("OFF", Play.Find("MusicSwitch").transform.Find("OnOff").GetComponent<UILabel>().text);
		Assert.Equal("OFF", Play.Find("SoundSwitch").transform.Find("OnOff").GetComponent<UILabel>().text);
		Assert.True(Shown("GyroText"));
		Assert.False(Shown("HandText"));
	}

	[Fact]
	public void BulletinOpensTheServersAnnouncementPage()
	{
		ReturningPlayer(true);
		// Needs the server: the page opened is at its address, on its HTTP port.
		StartServer();
		StartGame();
		RunUntil(() => Shown("NotFacebook"));
		Click("NotFacebook");
		EngineHost.Run(5);
		Click("SettingButton");
		EngineHost.Run(1);
		Click("BulletinButton");
		// EtceteraAndroid.Log records plug-in calls, and the web view call is looked for among its
		// lines.
		Assert.Contains("showWebView http://127.0.0.1:" + GameServer.Server.HttpPort + "/CSGameServer/announce", string.Join("\n", EtceteraAndroid.Log));
	}

	[Fact]
	public void TheFirstStartOfADayGrantsTheLoginRewardAndASecondStartShowsNone()
	{
		// No reward date is stored, so this start counts as a new day.
		ReturningPlayer(false);
		StartToMainMenu();
		int coins = CSSaveDataScript.m_TotalCoins;
		EngineHost.Run(4);
		Assert.True(Shown("RewardClose"));
		// Day 1's 100 coins go into memory and are saved at once, and the day counter becomes 1.
		Assert.Equal(coins + 100, CSSaveDataScript.m_TotalCoins);
		Assert.Equal(coins + 100, PlayerPrefs.GetInt("Game Coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("LoginReward"));
		Click("RewardOK");
		Click("RewardClose");

		// Restarting the same day: the saved date now holds, so no panel opens and the coins stay.
		Restart();
		Assert.False(Shown("RewardClose"));
		Assert.Equal(coins + 100, CSSaveDataScript.m_TotalCoins);
	}

	[Fact]
	public void TheRewardComesAgainADayAfterTheLastAndGrantsEachKindAndAFullWeekStartsTheNextGroup()
	{
		// reward date: a day since the last one on the device's clock (23 hours is not yet a day)
		ReturningPlayer(false);
		PlayerPrefs.SetString("LoginRewardDate", DateTime.Now.AddHours(-23).Ticks.ToString());
		StartToMainMenu();
		EngineHost.Run(4);
		Assert.False(Shown("RewardClose"));

		// Counts before the loop, which grants the rewards of days 2 and 3; together they add one
		// childhood coin and one wing.
		int[] before = { CSSaveDataScript.m_TotalChildhoodCoins, CSSaveDataScript.m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_WING].m_Count };
		for (int day = 1; day < 3; day++)
		{
			// The counter holds the last day taken; with a date 25 hours old the start grants the
			// next day and saves day + 1.
			PlayerPrefs.SetInt("LoginReward", day);
			PlayerPrefs.SetString("LoginRewardDate", DateTime.Now.AddHours(-25).Ticks.ToString());
			Restart();
			Assert.True(Shown("RewardClose"));
			Assert.Equal(day + 1, PlayerPrefs.GetInt("LoginReward"));
		}
		Assert.Equal(before[0] + 1, PlayerPrefs.GetInt("Childhood Coin"));
		Assert.Equal(before[1] + 1, PlayerPrefs.GetInt(CSGlobalDefineScript.ITEM_TYPE.ITEM_WING.ToString()));

		int swimring = CSSaveDataScript.m_SwimringSaveArray[(int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_02].m_Count;
		int bikini = CSSaveDataScript.m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_02].m_Count;
		// Days 5 and 6 are granted here, adding one SWIMRING_02 and one BIKINI_02; a two-day-old
		// date still makes the reward due.
		for (int day = 4; day < 6; day++)
		{
			PlayerPrefs.SetInt("LoginReward", day);
			PlayerPrefs.SetString("LoginRewardDate", DateTime.Now.AddDays(-2).Ticks.ToString());
			Restart();
		}
		Assert.Equal(swimring + 1, PlayerPrefs.GetInt(CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_02.ToString()));
		Assert.Equal(bikini + 1, PlayerPrefs.GetInt(CSGlobalDefineScript.BIKINI_TYPE.BIKINI_02.ToString()));

		// after day 7 the next group's day 1
		PlayerPrefs.SetInt("LoginReward", 7);
		// One day and a minute ago, just over a day, so the reward is due.
		PlayerPrefs.SetString("LoginRewardDate", DateTime.Now.AddDays(-1).AddMinutes(-1).Ticks.ToString());
		int coins = PlayerPrefs.GetInt("Game Coin");
		Restart();
		// After day 7 the counter wraps to 1 and the group becomes 1. Its day 1 gives 150 coins,
		// against the 100 of the first test's day 1.
		Assert.Equal(1, PlayerPrefs.GetInt("LoginRewardGroup"));
		Assert.Equal(1, PlayerPrefs.GetInt("LoginReward"));
		Assert.Equal(coins + 150, PlayerPrefs.GetInt("Game Coin"));
	}

	[Fact]
	public void CoinsItemsAndOptionsOfOneRunAreThereInTheNext()
	{
		ReturningPlayer(false);
		// Counter 2 with no date stored: this start grants day 3's reward.
		PlayerPrefs.SetInt("LoginReward", 2);
		StartToMainMenu();
		EngineHost.Run(4);
		Click("RewardOK");
		Click("RewardClose");
		EngineHost.Run(1);
		Click("SettingButton");
		EngineHost.Run(1);
		Click("MusicSwitch");
		int coins = CSSaveDataScript.m_TotalCoins;
		int wings = CSSaveDataScript.m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_WING].m_Count;

		// Memory is overwritten after the saves, music included, so what shows after Restart can
		// only come from PlayerPrefs.
		CSSaveDataScript.m_TotalCoins = 0;
		CSSaveDataScript.m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_WING].m_Count = 0;
		CSSaveDataScript.m_OptionSaveData.m_MusicOn = true;
		Restart();
		Assert.Equal(coins.ToString(), Label("CoinLabel"));
		Assert.Equal(wings, CSSaveDataScript.m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_WING].m_Count);
		Assert.False(CSSaveDataScript.m_OptionSaveData.m_MusicOn);
	}

	[Fact]
	public void TheNotificationToastShowsItsMessageAndGoes()
	{
		StartToMainMenu();
		// ShowNotification returns the toast, and Show is sent to it as a message. It is up within
		// half a second and gone by three.
		CSPanelControllerScript.ShowNotification().SendMessage("Show", "Hello", SendMessageOptions.DontRequireReceiver);
		EngineHost.Run(0.5f);
		Assert.Equal("Hello", Label("Message"));
		EngineHost.Run(2.5f);
		Assert.False(Shown("Message"));
	}

	[Fact]
	public void TheBackKeyOnTheTitleAsksToQuitAndOKEndsPlay()
	{
		StartToMainMenu();
		// One frame lets the back key be read; the alert then stays pending until answered.
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.RunFrame();
		Assert.Equal("Quit Sliding Angel?", EtceteraAndroid.PendingAlert[0]);
		// Cancel leaves the game running, so a second press must raise the alert again.
		EtceteraAndroid.AnswerAlert("Cancel");
		Assert.False(EngineHost.QuitRequested);

		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.RunFrame();
		EtceteraAndroid.AnswerAlert("OK");
		Assert.True(EngineHost.QuitRequested);
	}
}
