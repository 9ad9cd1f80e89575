using UnityEngine;
using Xunit;

// A run down the slide. Times: the count-down takes 3 s, then the angel slides at about
// 10 m/s from z = 2; on each course coins start at z = 8, the first item is at z = 18, the first obstacle at z = 29,
// the finish line at z = 100.
public class GameplayTests : GameTest
{
	bool m_Started;

	// A run as character select's Play starts it: the selection set, then the GAMEPLAY module (again for the next run).
	void StartRun(CSGlobalDefineScript.SCENE_TYPE scene = CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA,
		CSSaveDataScript.TUTORIALSTEP_TYPE step = CSSaveDataScript.TUTORIALSTEP_TYPE.END)
	{
		if (!m_Started) StartToMainMenu();
		m_Started = true;
		CSSaveDataScript.m_TutorialStep = step;
		CSSelectScript.m_SelectScene.m_SceneType = scene;
		CSSelectScript.m_SelectScene.m_SceneLevel = 1;
		CSSelectScript.m_SelectSwimring.m_SwimringType = CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_01;
		CSSaveDataScript.m_BikiniSaveArray[(int)CSSelectScript.m_SelectBikini.m_BikiniType].m_Count = -1;
		CSSaveDataScript.m_SwimringSaveArray[(int)CSSelectScript.m_SelectSwimring.m_SwimringType].m_Count = -1;
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE);
	}

	// A fade still running would be static state the next test finds (CSFadeUIScript.FadeType): let it end.
	public override void Dispose()
	{
		for (int i = 0; i < 300 && CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADE_NONE; i++) EngineHost.RunFrame();
		base.Dispose();
	}

	static GameObject Player => GameObject.FindGameObjectWithTag("GamePlayer");
	static CSSlidingScript Sliding => Player.GetComponent<CSSlidingScript>();
	static CSBuffScript Buff => Player.GetComponent<CSBuffScript>();
	static int Module => CSModuleSystemInterface.Instance.CurrentModuleIndex();
	static bool Shown(string name) => Play.Find(name) != null;

	// Runs frames until the angel is past z.
	static void RunTo(float z)
	{
		for (int i = 0; i < 600 && Player.transform.position.z < z; i++) EngineHost.RunFrame();
	}

	[Fact]
	public void StartingARunShowsTheHudCountsDownAndSlides()
	{
		StartRun();
		EngineHost.RunFrame();

		Assert.Equal(2, Module);
		Assert.Equal("UICountDown3", Play.Find("CountDown").GetComponent<UISprite>().spriteName);
		Assert.False(Sliding.IsStart);
		EngineHost.Run(2);
		Assert.Equal("UICountDown1", Play.Find("CountDown").GetComponent<UISprite>().spriteName);

		EngineHost.Run(2);
		Assert.True(Sliding.IsStart);
		Assert.True(Player.transform.position.z > 5f);
		Assert.True(float.Parse(Label("Time"), System.Globalization.CultureInfo.InvariantCulture) > 0.5f);
		Assert.True(int.Parse(Label("Speed")) >= 9);
	}

	[Fact]
	public void TheArrowButtonsAndTheAccelerometerSteer()
	{
		StartRun();
		EngineHost.Run(3.5f);
		CSSaveDataScript.m_OptionSaveData.m_UseAccelerometer = false;
		Play.Send("RightButton", "OnPress", true);
		EngineHost.Run(0.4f);
		Assert.True(Player.transform.position.x > 0.2f);
		float vx = Player.rigidbody.velocity.x;
		Assert.True(vx > 0f);

		Play.Send("RightButton", "OnPress", false);
		Play.Send("LeftButton", "OnPress", true);
		EngineHost.Run(0.4f);
		Play.Send("LeftButton", "OnPress", false);
		Assert.True(Player.rigidbody.velocity.x < vx);

		// tilting steers when the option says so
		CSSaveDataScript.m_OptionSaveData.m_UseAccelerometer = true;
		vx = Player.rigidbody.velocity.x;
		EngineHost.Acceleration = new Vector3(0f, -0.3f, 0f);
		EngineHost.Run(0.4f);
		Assert.True(Player.rigidbody.velocity.x > vx);
	}

	[Fact]
	public void TheCameraBehindTheAngelRisesOverGroundBetweenThem()
	{
		StartRun();
		EngineHost.Run(4f);
		GameObject rock = new GameObject("Rock");
		rock.layer = 16;
		BoxCollider box = rock.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(4f, 2f, 0.4f);
		rock.transform.position = Player.transform.position - new Vector3(0f, 0f, 0.5f);
		Camera.mainCamera.transform.position = Player.transform.position - new Vector3(0f, 1f, 1f);
		EngineHost.RunFrame();
		Assert.True(Camera.mainCamera.transform.position.y >= Player.transform.position.y - 0.01f);
	}

	[Fact]
	public void CoinsRaiseCoinsComboAndScoreAndTheMagnetPullsThemIn()
	{
		StartRun();
		RunTo(9.8f);
		Assert.Equal(2, CSSaveDataScript.m_GameplayCoins);
		Assert.Equal(2, CSSaveDataScript.m_GameplayCombo);
		Assert.Equal(10 + 20, CSSaveDataScript.m_GameplayScore);
		Assert.Equal("2", Label("Coins"));
		Assert.Equal("2", Label("ComboCount"));

		// the magnet at z = 18; then the angel steers aside and still gets the coins at z = 21..25.5
		RunTo(18.5f);
		Assert.True(Buff.IsBuffExist(CSBuffScript.BUFF_TYPE.MAGNET));
		Play.Send("RightButton", "OnPress", true);
		EngineHost.Run(0.5f);
		Play.Send("RightButton", "OnPress", false);
		RunTo(27f);
		Assert.True(Player.transform.position.x > 1f);
		Assert.Equal(10, CSSaveDataScript.m_GameplayCoins);
	}

	[Fact]
	public void ItemsStartTheirBuffsAndHudItemsSpendOneAndCoolDown()
	{
		StartRun();
		CSSaveDataScript.m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE].m_Count = 2;
		EngineHost.Run(3.5f);
		UIButton bubble = Play.Find("BubbleItem").GetComponent<UIButton>();
		Click("BubbleItem");
		Assert.True(Buff.IsUserBuffExist(CSBuffScript.BUFF_TYPE.BUBBLE));
		Assert.Equal(1, CSSaveDataScript.m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE].m_Count);
		Assert.Equal("1", Play.Find("BubbleItem").transform.Find("Count").GetComponent<UILabel>().text);
		Assert.False(bubble.isEnabled);

		// the magnet on the slide at z = 18 lasts 5 s
		RunTo(18.5f);
		Assert.True(Buff.IsBuffExist(CSBuffScript.BUFF_TYPE.MAGNET));
		EngineHost.Run(5.2f);
		Assert.False(Buff.IsBuffExist(CSBuffScript.BUFF_TYPE.MAGNET));

		// the used bubble cools down for 8 s
		EngineHost.Run(2f);
		Assert.True(bubble.isEnabled);
	}

	[Fact]
	public void HittingAnObstacleBreaksTheComboAndSpraysInk()
	{
		StartRun();
		RunTo(27.5f);
		Assert.True(CSSaveDataScript.m_GameplayCombo > 0);
		Assert.False(Shown("Ink"));
		RunTo(28.5f);
		Assert.Equal(0, CSSaveDataScript.m_GameplayCombo);
		Assert.Equal(1, CSMissionScript.Instance.m_hitObstacleCount);
		Assert.True(Shown("Ink"));
		EngineHost.Run(3.5f);
		Assert.False(Shown("Ink"));
	}

	[Fact]
	public void ObstacleEffectsAndImmunity()
	{
		// jellyfish: steering reversed
		StartRun(CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC);
		RunTo(30f);
		Assert.True(Buff.IsControlReverse());
		Assert.True(Shown("Inverse"));

		// tortoise: slowed down
		StartRun(CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK);
		RunTo(30f);
		Assert.True(Shown("SlowDown"));
		EngineHost.Run(2f);
		Assert.True(Sliding.GetSpeed() < 6f);

		// crocodile: stopped for a while
		StartRun(CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE);
		RunTo(30f);
		Assert.Equal(0f, Buff.GetSpeedFactor());
		float z = Player.transform.position.z;
		EngineHost.Run(1f);
		Assert.True(Player.transform.position.z - z < 6f);

		// a bubble makes the angel immune: the octopus flies off, the combo stays
		StartRun();
		CSSaveDataScript.m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE].m_Count = 1;
		RunTo(26f);
		Click("BubbleItem");
		RunTo(31f);
		Assert.False(Shown("Ink"));
		Assert.True(CSSaveDataScript.m_GameplayCombo > 0);

		// so does the fish-eye swim ring against the octopus
		StartRun();
		CSSelectScript.m_SelectSwimring.m_SwimringType = CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_05;
		RunTo(31f);
		Assert.False(Shown("Ink"));
		Assert.True(CSSaveDataScript.m_GameplayCombo > 0);
	}

	[Fact]
	public void DoubleScoreDoublesACoinsScoreAndTheCoinsFillTheLikeBar()
	{
		StartRun(CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC);
		RunTo(19f);
		Assert.True(Buff.IsBuffExist(CSBuffScript.BUFF_TYPE.DOUBLE_SCORE));
		int score = CSSaveDataScript.m_GameplayScore;
		RunTo(21.5f);
		Assert.Equal(7, CSSaveDataScript.m_GameplayCombo);
		Assert.Equal(score + 2 * 10 * 7, CSSaveDataScript.m_GameplayScore);

		// the jellyfish at z = 29 breaks the combo; the coins after it fill the bar
		RunTo(38.5f);
		Assert.Equal(1000, CSSaveDataScript.m_GameplayFever);
		Assert.False(CSHUDScript.m_GameplayFever);		// a full bar is not the photo shoot
		Assert.Equal(1f, Play.Find("LikeBar").GetComponent<UISprite>().fillAmount);
	}

	[Fact]
	public void PauseResumeHomeAndRetry()
	{
		StartRun();
		EngineHost.Run(4f);
		Click("PauseButton");
		Assert.True(Shown("PausePanel"));
		float z = Player.transform.position.z;
		EngineHost.Run(1f);
		Assert.Equal(z, Player.transform.position.z);

		Click("ReplayButton");
		Assert.False(Shown("PausePanel"));
		EngineHost.Run(0.5f);
		Assert.True(Player.transform.position.z > z + 2f);

		Click("PauseButton");
		Click("RetryButton");
		EngineHost.Run(1.5f);
		Assert.Equal(2, Module);
		Assert.False(Sliding.IsStart);
		Assert.Equal(0f, CSSaveDataScript.m_GameplayTime);
		Assert.Equal("UICountDown3", Play.Find("CountDown").GetComponent<UISprite>().spriteName);

		EngineHost.Run(2f);
		Click("PauseButton");
		Click("HomeButton");
		EngineHost.Run(1.5f);
		Assert.Equal(1, Module);
		Assert.False(Shown("HUD(Clone)"));
	}

	[Fact]
	public void FallingOffTheSlideShowsTheFailPanelWhoseButtonsWork()
	{
		StartRun();
		EngineHost.Run(3.5f);
		Play.Send("LeftButton", "OnPress", true);
		EngineHost.Run(2f);
		Assert.True(Shown("FailPanel(Clone)"));
		Assert.False(Sliding.IsStart);

		Click("FailRetry");
		EngineHost.Run(1.5f);
		Assert.Equal(2, Module);
		Assert.False(Shown("FailPanel(Clone)"));
		EngineHost.Run(3f);
		Assert.True(Sliding.IsStart);

		Play.Send("LeftButton", "OnPress", true);
		EngineHost.Run(2f);
		Click("FailHome");
		EngineHost.Run(1.5f);
		Assert.Equal(1, Module);
	}

	[Fact]
	public void FailPaths()
	{
		// off the right side there is no sliding line: out of bounds after falling 1.6 s
		StartRun();
		EngineHost.Run(3.5f);
		Play.Send("RightButton", "OnPress", true);
		EngineHost.Run(1.5f);
		Assert.True(Sliding.IsStart);
		EngineHost.Run(2f);
		Assert.True(Shown("FailPanel(Clone)"));
		EngineHost.Run(2f);
		Assert.True(Shown("FailPanel(Clone)"));
		// its Retry starts the slide again straight down: the fall's speed is gone
		Play.Send("RightButton", "OnPress", false);
		Click("FailRetry");
		EngineHost.Run(5.5f);
		Assert.True(Sliding.IsStart);
		Assert.True(Mathf.Abs(Player.transform.position.x) < 0.3f);

		// retry with a used-up bikini goes to item-over
		StartRun();
		EngineHost.Run(4f);
		CSSaveDataScript.m_BikiniSaveArray[(int)CSSelectScript.m_SelectBikini.m_BikiniType].m_Count = 0;
		Click("PauseButton");
		Click("RetryButton");
		EngineHost.Run(1.5f);
		Assert.Equal(7, Module);

		// in the tutorial a fall goes to the result instead
		StartRun(CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL, CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV1_RUN);
		EngineHost.Run(3.5f);
		Assert.Equal("Hold the arrows to steer!", Label("Hint"));	// the tutorial's hint at z = 5
		Play.Send("RightButton", "OnPress", true);
		EngineHost.Run(5f);
		Assert.Equal(4, Module);
		Assert.True(Shown("ResultPanel(Clone)"));
		Assert.True(Shown("FallWaterPic"));
		Assert.False(Shown("HUD(Clone)"));
	}

	[Fact]
	public void TheFinishLineEndsTheRunAndFliesOn()
	{
		StartRun();
		RunTo(98f);
		Assert.True(Sliding.IsStart);
		EngineHost.Run(0.5f);

		CSGamePlayModule module = CSModuleSystemInterface.Instance.CurrentModule().GetComponent<CSGamePlayModule>();
		Assert.Equal(CSGamePlayModule.PLAY_TYPE.SLIDING_FINISH, module.PlayType);
		Assert.False(Sliding.IsStart);
		float time = CSSaveDataScript.m_GameplayTime;
		Assert.InRange(time, 9000f, 11000f);
		Assert.Equal(19, CSSaveDataScript.m_GameplayCoins);
		Assert.Equal(10, CSSaveDataScript.m_GameplayMaxCombo);
		Assert.Equal(9, CSSaveDataScript.m_GameplayCombo);
		Assert.Equal(10 * 55 + 10 * 45, CSSaveDataScript.m_GameplayScore);

		// the angel flies up and on, the time stays
		Assert.True(Player.transform.position.y > 1f);
		EngineHost.Run(1f);
		Assert.Equal(time, CSSaveDataScript.m_GameplayTime);
	}
}
