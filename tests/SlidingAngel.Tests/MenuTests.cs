/*
 * Walks from the main menu through the theme and level menus into character select. It checks what
 * each screen shows and what its buttons change: the selection statics, save data, PlayerPrefs
 * keys, tutorial steps, the angel model and its animation. ToMainMenu resets the static selection
 * state first, because statics live on from earlier tests. ToCharacterSelect adds the three clicks
 * that reach level 1 of the first theme. Nearly every click is followed by EngineHost.Run so
 * slides and fades end before the next lookup. The last two tests put single UI scripts on bare
 * objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Theme and level menus, character select and the angel model.
public class MenuTests : GameTest
{
	// A new user on the main menu; tutorialOver: the tutorial steps are done (themes for sale, levels enabled).
	void ToMainMenu(bool tutorialOver)
	{
		// The selection holders are static and outlive a test; new instances drop whatever an
		// earlier test chose.
		CSSelectScript.m_SelectScene = new CSSelectScript.CSSelectScene();
		CSSelectScript.m_SelectAngel = new CSSelectScript.CSSelectAngel();
		CSSelectScript.m_SelectBikini = new CSSelectScript.CSSelectBikini();
		CSSelectScript.m_SelectSwimring = new CSSelectScript.CSSelectSwimring();
		// Character select keeps its current tab in a static, so it is put back to the angel tab.
		CSCharacterSelectMenuControlScript.m_CurrentButtonType = CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.ANGEL;
		CSMainMenuControlScript.m_directOpenStageMenu = false;
		if (tutorialOver)
			PlayerPrefs.SetInt("Tutorial", 1);
		StartToMainMenu();
		if (!tutorialOver)
			Click("TutorialClose");
		EngineHost.Run(3);
	}

	void ToCharacterSelect()
	{
		ToMainMenu(true);
		Click("PlayButton");
		EngineHost.Run(1.5f);
		Click("ThemeGroup");
		EngineHost.Run(1.5f);
		Click("Level1");
		EngineHost.Run(1.5f);
	}

	/// <summary>
	/// Components of type T on active objects, in AllObjects' order; the tests index the theme
	/// groups by it, Sea Park first.
	/// </summary>
	static T[] All<T>() where T : Component =>
		EngineHost.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();

	/// <summary>
	/// Play.Find only finds active objects, so a hidden object counts as not shown.
	/// </summary>
	static bool Active(string what) => Play.Find(what) != null;

	/// <summary>
	/// Transform.Find looks up by name under the parent and finds inactive children too; the parent
	/// itself must be active.
	/// </summary>
	static GameObject Child(string parent, string child) => Play.Find(parent).transform.Find(child).gameObject;

	/// <summary>
	/// Looked up by tag on each use, so after a switch or a menu rebuild it is the angel object now
	/// in the scene.
	/// </summary>
	static CSAngelScript Angel => GameObject.FindGameObjectWithTag("Angel").GetComponent<CSAngelScript>();

	[Fact]
	public void PlayOpensTheThemeMenuWithOnlyTheTutorialThemeDuringTheTutorialAndEveryThemeAfterIt()
	{
		ToMainMenu(false);
		Click("PlayButton");
		EngineHost.Run(1.5f);
		Assert.Equal(CSPanelControllerScript.MENU_TYPE.THEME_MENU, CSPanelControllerScript.MenuType);
		// During the tutorial only the Tutorial group exists, and opening the menu moves the step
		// to SELECT_TUTORIAL_THEME.
		Assert.Equal(new[] { "Tutorial" }, All<CSThemeGroupScript>().Select(g => g.m_ThemeName.text));
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME, CSSaveDataScript.m_TutorialStep);

		Click("ThemeGroup");
		EngineHost.Run(1.5f);
		Assert.Equal(CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL, CSSelectScript.m_SelectScene.m_SceneType);
		Assert.Equal("UISceneTutorial", Play.Find("Photo1").GetComponent<UISprite>().spriteName);
		// Choosing the tutorial theme moves the step on to viewing the referee.
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.VIEW_REFEREE, CSSaveDataScript.m_TutorialStep);
	}

	[Fact]
	public void ABoughtThemeOpensItsLevelsAndAnUnboughtOneShowsItsPriceOrItsLock()
	{
		ToMainMenu(true);
		// With Sea Park's level index 3 finished, Titanic shows its buy button and price, while
		// Sky Park still shows its lock.
		CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_IsFinishFirst[3] = true;
		Click("PlayButton");
		EngineHost.Run(1.5f);
		CSThemeGroupScript[] groups = All<CSThemeGroupScript>();
		Assert.Equal(new[] { "Sea Park", "Titanic", "Sky Park", "Galaxy" }, groups.Select(g => g.m_ThemeName.text));
		Assert.True(groups[0].m_ThemeButton.isEnabled);
		Assert.False(groups[1].m_ThemeButton.isEnabled);
		Assert.True(groups[1].m_BuyButton.activeInHierarchy);
		Assert.Equal("3000", groups[1].m_Price.text);
		Assert.True(groups[2].m_LockGroup.activeInHierarchy);
		Assert.False(groups[2].m_BuyButton.activeInHierarchy);

		Click("ThemeGroup");
		EngineHost.Run(1.5f);
		Assert.Equal(CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA, CSSelectScript.m_SelectScene.m_SceneType);
		Assert.True(Active("Levels"));
		Assert.False(Active("ThemeLock"));
	}

	[Fact]
	public void BuyingAThemeSpendsCoinsOpensItAndItsFirstLevelAndSavesAndWithoutCoinsAsksForTheCoinStore()
	{
		ToMainMenu(true);
		CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_IsFinishFirst[3] = true;
		CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC].m_IsFinishFirst[3] = true;
		// 3500 covers Titanic's 3000 and leaves 500, which is short of Sky Park's 6000.
		CSSaveDataScript.m_TotalCoins = 3500;
		Click("PlayButton");
		EngineHost.Run(1.5f);
		CSThemeGroupScript[] groups = All<CSThemeGroupScript>();
		// Sent straight to this group's own buy button rather than by name.
		groups[1].m_BuyButton.SendMessage("OnClick");
		EngineHost.Run(0.5f);
		Assert.Equal(500, CSSaveDataScript.m_TotalCoins);
		Assert.True(groups[1].m_ThemeButton.isEnabled);
		Assert.False(groups[1].m_BuyButton.activeInHierarchy);
		// The purchase is saved at once: the theme key, its first level's unlock and the coin
		// total.
		Assert.Equal(1, PlayerPrefs.GetInt("SCENE_TITANIC"));
		Assert.Equal(1, PlayerPrefs.GetInt("SCENE_TITANICLevelUnlock0"));
		Assert.Equal(500, PlayerPrefs.GetInt("Game Coin"));

		// Sky Park costs 6000: nothing is bought
		groups[2].m_BuyButton.SendMessage("OnClick");
		EngineHost.Run(0.2f);
		Assert.Equal(500, CSSaveDataScript.m_TotalCoins);
		Assert.False(CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK].m_IsBuy);
	}

	[Fact]
	public void TheLevelMenuShowsEachThemesLevelsLockedOrOpenWithStarsAndRefereeAndBuysAFinishedLevelsNext()
	{
		ToMainMenu(true);
		CSSaveDataScript.CSThemeSceneSaveData sea = CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA];
		// Level 1 finished with two stars, so only Star1 and Star2 should be active.
		sea.m_IsFinishFirst[0] = true;
		sea.m_BestRank[0] = CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR;
		Click("PlayButton");
		EngineHost.Run(1.5f);
		Click("ThemeGroup");
		EngineHost.Run(1.5f);
		Assert.Equal(new[] { true, true, false }, new[] { "Star1", "Star2", "Star3" }.Select(s => Child("Stars1", s).activeInHierarchy));
		CSDataBaseScript.CSSceneData data = CSDataBaseScript.GetInstance().GetSceneData(CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA);
		Assert.Equal(CSDataBaseScript.GetInstance().GetRefereeData(data.m_LevelDataArray[0].m_RefereeType).m_RefereePhotoName, Play.Find("Referee1").GetComponent<UISprite>().spriteName);
		// Level 2 follows a finished level, so it is locked but buyable; level 3 follows an
		// unfinished one and has no buy button, and a locked level hides its referee.
		Assert.True(Active("Lock2"));
		Assert.True(Active("LevelBuy2"));
		Assert.False(Active("LevelBuy3"));
		Assert.False(Active("Referee2"));

		Click("LevelBuy2");
		EngineHost.Run(1.5f);
		Assert.True(sea.m_LevelUnLock[1]);
		// The bought level's unlock is saved under the theme's key with the level index 1
		// appended.
		Assert.Equal(1, PlayerPrefs.GetInt("SCENE_SEALevelUnlock1"));
		Assert.False(Active("Lock2"));
		Assert.True(Active("Referee2"));

		// the theme tabs: a theme not bought shows its lock and price instead of its levels
		Click("TitanicTab");
		EngineHost.Run(1.5f);
		Assert.Equal(CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC, CSSelectScript.m_SelectScene.m_SceneType);
		Assert.False(Active("Levels"));
		Assert.True(Active("ThemeLock"));
		// Titanic shows its lock without a buy button, because Sea Park's level index 3 is not
		// finished here.
		Assert.False(Active("ThemeLockBuy"));
		Assert.Equal("UISceneTitanicBlur", Child("ThemeLock", "ScenePhoto").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void ChoosingALevelOpensCharacterSelectForThatThemeAndLevelAndALockedLevelIsRefused()
	{
		ToMainMenu(true);
		// Only the third level (index 2) is unlocked, so a tap on Level2 is refused with the
		// panel-close sound.
		CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_LevelUnLock[2] = true;
		Click("PlayButton");
		EngineHost.Run(1.5f);
		Click("ThemeGroup");
		EngineHost.Run(1.5f);
		Click("Level2");
		EngineHost.Run(1.5f);
		Assert.Equal("PANEL_CLOSE", Sound());	// the refused tap
		Assert.Null(GameObject.FindGameObjectWithTag("CharacterSelectMenu"));

		Click("Level3");
		EngineHost.Run(1.5f);
		Assert.NotNull(GameObject.FindGameObjectWithTag("CharacterSelectMenu"));
		Assert.Equal(CSPanelControllerScript.MENU_TYPE.SELECT_MENU, CSPanelControllerScript.MenuType);
		Assert.Equal(CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA, CSSelectScript.m_SelectScene.m_SceneType);
		Assert.Equal(3, CSSelectScript.m_SelectScene.m_SceneLevel);
		// The selected referee follows the chosen level: here, that of level data index 2.
		Assert.Equal(CSDataBaseScript.GetInstance().GetSceneData(CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA).m_LevelDataArray[2].m_RefereeType, CSSelectScript.SelectReferee);
	}

	[Fact]
	public void TheTutorialLevelOpensOnlyAfterViewingTheRefereeAndMovesTheStepsOn()
	{
		ToMainMenu(false);
		Click("PlayButton");
		EngineHost.Run(1.5f);
		Click("ThemeGroup");
		EngineHost.Run(1.5f);
		// In the tutorial Level1 stays disabled until the referee has been viewed.
		Assert.False(Play.Find("Level1").GetComponent<UIButton>().isEnabled);

		Click("Referee1");
		EngineHost.Run(1);
		// Opening the referee is what moves the tutorial step to SELECT_TUTORIAL_SCENELV1.
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_SCENELV1, CSSaveDataScript.m_TutorialStep);
		Click("RefereeClose");
		EngineHost.Run(1);
		Click("Level1");
		EngineHost.Run(1.5f);
		Assert.NotNull(GameObject.FindGameObjectWithTag("CharacterSelectMenu"));
		// Entering character select in the tutorial moves the step to pressing the bikini store,
		// and that tab moves it again.
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_BIKINISTORE, CSSaveDataScript.m_TutorialStep);

		Click("BikiniTab");
		EngineHost.Run(1.5f);
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.RENT_BIKINI, CSSaveDataScript.m_TutorialStep);
	}

	[Fact]
	public void TheRefereePanelShowsTheLevelsRefereeAndCloses()
	{
		ToMainMenu(true);
		Click("PlayButton");
		EngineHost.Run(1.5f);
		Click("ThemeGroup");
		EngineHost.Run(1.5f);
		Click("Referee1");
		EngineHost.Run(1);
		CSDataBaseScript.CSSceneData sea = CSDataBaseScript.GetInstance().GetSceneData(CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA);
		CSDataBaseScript.CSRefereeData referee = CSDataBaseScript.GetInstance().GetRefereeData(sea.m_LevelDataArray[0].m_RefereeType);
		// The name label shows the referee's name field with a colon appended.
		Assert.Equal(referee.m_RefereeNameCHT + ":", Label("RefereeName"));
		Assert.Equal(referee.m_RefereePhotoName, Play.Find("RefereeHead").GetComponent<UISprite>().spriteName);

		Click("RefereeClose");
		EngineHost.Run(1);
		Assert.Null(Play.Find("RefereePanel(Clone)"));
		// Closing clears the panel controller's current panel as well as the object.
		Assert.Null(CSPanelControllerScript.CurrentPanel);
	}

	[Fact]
	public void CharacterSelectTabsSwitchPanelsAndChoosingAnOwnedAngelSwitchesTheModel()
	{
		ToMainMenu(true);
		// A count of -1 marks an angel as owned, the same value the purchase below writes for
		// ANGEL_02.
		CSSaveDataScript.m_AngelSaveArray[(int)CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03].m_Count = -1;
		Click("PlayButton");
		EngineHost.Run(1.5f);
		Click("ThemeGroup");
		EngineHost.Run(1.5f);
		Click("Level1");
		EngineHost.Run(1.5f);
		// Character select opens on Angel01's model playing SELECT.
		Assert.Equal("Angel01(Clone)", Angel.Body.name);
		Assert.Equal("SELECT", AnimationPlaying());

		Click("Angel03");
		EngineHost.Run(1);
		Assert.Equal(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03, CSSelectScript.m_SelectAngel.m_AngelType);
		Assert.Equal("Angel03(Clone)", Angel.Body.name);
		Assert.Equal("BIKINI_01", Angel.Body.renderer.material.mainTexture.name);

		Click("SwimringTab");
		EngineHost.Run(1.5f);
		// Tabs switch by panel alpha, 1 shown and 0 hidden, rather than by activating objects.
		Assert.Equal(1f, Play.Find("SwimringPanel").GetComponent<UIPanel>().alpha);
		Assert.Equal(0f, Play.Find("AngelPanel").GetComponent<UIPanel>().alpha);
		// The ring model is shown on the swimring tab and hidden again on the item tab.
		Assert.True(Angel.Swimring.activeSelf);
		Assert.Equal("SWIM_RING_FORWARD", AnimationPlaying());

		Click("ItemTab");
		EngineHost.Run(1.5f);
		Assert.Equal(1f, Play.Find("ItemPanel").GetComponent<UIPanel>().alpha);
		Assert.Equal(1f, Play.Find("ItemCountPanel").GetComponent<UIPanel>().alpha);
		Assert.False(Angel.Swimring.activeSelf);
	}

	[Fact]
	public void CharacterSelectOpenedAgainShowsTheAngelTabAsTheCurrentOne()
	{
		ToCharacterSelect();
		Click("BikiniTab");
		EngineHost.Run(1.5f);
		Click("BackButton");
		EngineHost.Run(1.5f);
		Click("Level1");
		EngineHost.Run(1.5f);
		Click("AngelTab");	// the panel shown: the tap does nothing
		EngineHost.Run(0.25f);
		// The angel panel is still fully shown after the ignored tap.
		Assert.Equal(1f, Play.Find("AngelPanel").GetComponent<UIPanel>().alpha);
	}

	/// <summary>
	/// Gives the first playing clip in the Animation's own order, or null if none plays; a clip
	/// only queued is not reported until it starts.
	/// </summary>
	static string AnimationPlaying()
	{
		Animation a = Angel.animation;
		foreach (AnimationState s in a)
			if (a.IsPlaying(s.name)) return s.name;
		return null;
	}

	[Fact]
	public void AnAngelNotOwnedShowsHerPriceAndBuyingHerMarksHerOwnedAndGivesHerBikini()
	{
		ToCharacterSelect();
		Click("Angel02");
		EngineHost.Run(1);
		// Tapping an angel not owned shows her buy button but leaves the selection on ANGEL_01.
		Assert.Equal(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01, CSSelectScript.m_SelectAngel.m_AngelType);
		Assert.True(Active("BuyAngel02"));
		Assert.Equal("20", Child("BuyAngel02", "Price").GetComponent<UILabel>().text);

		// Her price is 20 childhood coins; holding 25 leaves 5 after the purchase.
		CSSaveDataScript.m_TotalChildhoodCoins = 25;
		Click("BuyAngel02");
		EngineHost.Run(1);
		Assert.Equal(5, CSSaveDataScript.m_TotalChildhoodCoins);
		// Buying an angel also marks her bikini as owned (-1) and selects both.
		Assert.Equal(-1, PlayerPrefs.GetInt("ANGEL_02"));
		Assert.Equal(-1, PlayerPrefs.GetInt("BIKINI_02"));
		Assert.Equal(5, PlayerPrefs.GetInt("Childhood Coin"));
		Assert.Equal(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSSelectScript.m_SelectAngel.m_AngelType);
		Assert.Equal(CSGlobalDefineScript.BIKINI_TYPE.BIKINI_02, CSSelectScript.m_SelectBikini.m_BikiniType);
		Assert.Equal("Angel02(Clone)", Angel.Body.name);
		Assert.Equal("BIKINI_02", Angel.Body.renderer.material.mainTexture.name);
		Assert.Equal("UIBikini02", Play.Find("BikiniPreview").GetComponent<UISprite>().spriteName);
		Assert.False(Active("BuyAngel02"));

		// with game coins: not enough buys nothing, enough buys her
		CSDataBaseScript.GetInstance().GetAngelData(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03).m_BuyType = CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCOIN_TYPE;
		// 30 is short, so the store opens and nothing changes; 45 leaves 5, which makes her price
		// 40.
		CSSaveDataScript.m_TotalCoins = 30;
		Click("Angel03");
		EngineHost.Run(1);
		Click("BuyAngel03");
		EngineHost.Run(1);
		Assert.Equal(30, CSSaveDataScript.m_TotalCoins);
		Assert.NotNull(Play.Find("IAPCoinStore(Clone)"));	// the coin store opens
		Assert.Equal(0, CSSaveDataScript.m_AngelSaveArray[(int)CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03].m_Count);
		CSSaveDataScript.m_TotalCoins = 45;
		Click("BuyAngel03");
		EngineHost.Run(1);
		Assert.Equal(5, CSSaveDataScript.m_TotalCoins);
		Assert.Equal(-1, CSSaveDataScript.m_AngelSaveArray[(int)CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03].m_Count);
	}

	[Fact]
	public void PlayStartsTheRunWithTheChosenBikiniAndRingAndShowsTheNoticeWhenOneIsUsedUp()
	{
		ToCharacterSelect();
		// SWIMRING_02 is not owned here, so Start shows notice 375 and stays in the main menu
		// module.
		CSSelectScript.m_SelectSwimring.m_SwimringType = CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_02;
		Click("StartButton");
		EngineHost.Run(1);
		Assert.Equal(CSStringTableManagerScript.GetString(375), Label("Message"));
		Assert.Equal((int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE, CSModuleSystemInterface.Instance.CurrentModuleIndex());

		CSSelectScript.m_SelectSwimring.m_SwimringType = CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_01;
		Click("StartButton");
		// Five seconds cover the fade out of the menus and the change to the gameplay module.
		EngineHost.Run(5);
		Assert.Equal((int)CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE, CSModuleSystemInterface.Instance.CurrentModuleIndex());
		Assert.Null(GameObject.FindGameObjectWithTag("CharacterSelectMenu"));
		Assert.Null(GameObject.FindGameObjectWithTag("StageMenu"));
	}

	[Fact]
	public void BackClosesCharacterSelectThenTheLevelMenuThenTheThemeMenu()
	{
		ToCharacterSelect();
		Click("BackButton");
		EngineHost.Run(1.5f);
		Assert.Null(GameObject.FindGameObjectWithTag("CharacterSelectMenu"));
		Assert.Equal(CSPanelControllerScript.MENU_TYPE.LEVEL_MENU, CSPanelControllerScript.MenuType);
		// Going back to the level menu switches the angel to her RUN clip.
		Assert.Equal("RUN", AnimationPlaying());

		Click("BackButton");
		EngineHost.Run(1.5f);
		Assert.Null(GameObject.FindGameObjectWithTag("LevelMenu"));
		Assert.Equal(CSPanelControllerScript.MENU_TYPE.THEME_MENU, CSPanelControllerScript.MenuType);

		Click("BackButton");
		EngineHost.Run(1.5f);
		Assert.Null(GameObject.FindGameObjectWithTag("StageMenu"));
		Assert.Equal(CSPanelControllerScript.MENU_TYPE.MAIN_MENU, CSPanelControllerScript.MenuType);

		// from the level menu itself the menu type is the theme menu's: both go
		Click("PlayButton");
		EngineHost.Run(1.5f);
		Click("ThemeGroup");
		EngineHost.Run(1.5f);
		Click("BackButton");
		EngineHost.Run(1.5f);
		Assert.Null(GameObject.FindGameObjectWithTag("StageMenu"));
		Assert.Null(GameObject.FindGameObjectWithTag("LevelMenu"));
	}

	[Fact]
	public void TheAngelWearsTheSelectedBikiniAndRingOrHerOwnAndTheFirstRingWhenTheyAreNotOwned()
	{
		ToCharacterSelect();
		// A bikini count of 2 and a ring count of -1 both count as owned.
		CSSaveDataScript.m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_07].m_Count = 2;
		CSSaveDataScript.m_SwimringSaveArray[(int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_05].m_Count = -1;
		CSSelectScript.m_SelectBikini.m_BikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_07;
		CSSelectScript.m_SelectSwimring.m_SwimringType = CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_05;
		Angel.SwitchAngel(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_04);
		Assert.Equal("BIKINI_07", Angel.Body.renderer.material.mainTexture.name);
		Assert.Equal("Swimring05(Clone)", Angel.Swimring.name);

		CSSaveDataScript.m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_07].m_Count = 0;
		CSSaveDataScript.m_SwimringSaveArray[(int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_05].m_Count = 0;
		// With both counts at 0, ANGEL_04 falls back to her own bikini, BIKINI_29, and the first
		// ring, while the selection keeps BIKINI_07.
		Angel.CheckWearOnSelect();
		EngineHost.RunFrame();
		Assert.Equal("BIKINI_29", Angel.Body.renderer.material.mainTexture.name);
		Assert.Equal("Swimring01(Clone)", Angel.Swimring.name);
		// Exactly one body and one ring stay under the angel, so a switch replaces the models
		// instead of adding to them.
		Assert.Single(Angel.transform.Cast<Transform>(), t => t.name.StartsWith("Angel0"));
		Assert.Single(Angel.transform.Cast<Transform>(), t => t.name.StartsWith("Swimring"));
		Assert.Equal(CSGlobalDefineScript.BIKINI_TYPE.BIKINI_07, CSSelectScript.m_SelectBikini.m_BikiniType);
	}

	[Fact]
	public void PosesAndSoundsFollowTheAngelAndTheLastShowPose()
	{
		ToCharacterSelect();
		CSAngelScript angel = Angel;
		// Pose 03 gives the SEXY attribute as its pose index and twice ATTRIBUTE_TYPE.MAX as its
		// level index.
		angel.PlaySexyShowPose(CSGlobalDefineScript.SEXYPOSE_TYPE.SEXYPOSE_03);
		Assert.Equal("SEXYPOSE_03", AnimationPlaying());
		Assert.Equal((int)CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY, angel.PoseIndex);
		Assert.Equal(2 * (int)CSGlobalDefineScript.ATTRIBUTE_TYPE.MAX, angel.PoseLevelIndex);

		angel.PlaySlidingPose(CSAngelScript.SLIDING_POSE.HIT_CROCODILE, true);
		// The queued pose starts only once the pose before it has stopped.
		angel.PlayQueuedSlidingPose(CSAngelScript.SLIDING_POSE.HIT_CROCODILE_N);
		Assert.Equal("HIT_CROCODILE", AnimationPlaying());
		angel.animation.Stop("HIT_CROCODILE");
		Assert.Equal("HIT_CROCODILE_N", AnimationPlaying());

		CSSelectScript.m_SelectAngel.m_AngelType = CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03;
		// The sound id is taken as ANGEL01's: ANGEL_03 plays her own ANGEL03_SCREAM, while
		// ANGEL_05 plays ANGEL01_SCREAM unchanged.
		CSAngelScript.PlayAngelSound(CSGlobalDefineScript.SOUND.ANGEL01_SCREAM);
		Assert.Equal("ANGEL03_SCREAM", Sound());
		CSSelectScript.m_SelectAngel.m_AngelType = CSGlobalDefineScript.ANGEL_TYPE.ANGEL_05;
		CSAngelScript.PlayAngelSound(CSGlobalDefineScript.SOUND.ANGEL01_SCREAM);
		Assert.Equal("ANGEL01_SCREAM", Sound());
		CSSelectScript.m_SelectAngel.m_AngelType = CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02;
		CSAngelScript.PlayAngelGoodItemSound();
		// Only the prefix is checked, so any clip named after ANGEL02's good-item sound passes.
		Assert.StartsWith("ANGEL02_GOODITEM", Sound());
	}

	// The shared UI scripts, each on a small object of its own.
	[Fact]
	public void ASoftButtonPulsesAroundItsScale()
	{
		GameObject go = new GameObject("SoftButton");
		go.AddComponent<UIButton>();
		go.AddComponent<CSButtonSoftScript>();
		EngineHost.Run(3);
		// After 3 s the pulse keeps the scale between 1 and 1.021.
		Assert.InRange(go.transform.localScale.x, 1f, 1.021f);
	}

	[Fact]
	public void ATextBreakLabelBreaksItsTextOnceIntoLinesOfTheCount()
	{
		GameObject go = new GameObject("Label");
		UILabel label = go.AddComponent<UILabel>();
		label.text = "abcdef";
		// A count of 2 splits the six characters into three lines; a second pass would break the
		// broken text again, which the exact expected text rules out.
		go.AddComponent<CSTextBreakScript>().m_BreakCount = 2;
		EngineHost.Run(0.2f);
		Assert.Equal("ab\ncd\nef", label.text);
	}
}
