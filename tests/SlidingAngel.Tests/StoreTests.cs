using System.Linq;
using UnityEngine;
using Xunit;
using BIKINI = CSGlobalDefineScript.BIKINI_TYPE;
using RING = CSGlobalDefineScript.SWIMRING_TYPE;
using PANEL = CSGlobalDefineScript.PANEL_TYPE;
using STEP = CSSaveDataScript.TUTORIALSTEP_TYPE;

public class StoreTests : GameTest
{
	// A returning player (tutorial over) at the main menu with these coins: offline, or online with the server
	// stand-in (Not now to Facebook).
	void StartReturning(int coins, int childhoodCoins, bool online = false)
	{
		PlayerPrefs.SetInt("Tutorial", 1);
		if (online)
		{
			StartServer();
			StartGame();
			RunUntil(() => Play.Find("NotFacebook") != null);	// the socket answers in real time
			Click("NotFacebook");
		}
		else StartToMainMenu();
		EngineHost.Run(5);
		CSSaveDataScript.m_TotalCoins = coins;
		CSSaveDataScript.m_TotalChildhoodCoins = childhoodCoins;
	}

	// Character select as a player reaches it (Play, the first theme, Level1), nothing chosen yet.
	void ToCharacterSelect(int coins, int childhoodCoins)
	{
		CSSelectScript.m_SelectAngel = new CSSelectScript.CSSelectAngel();
		CSSelectScript.m_SelectBikini = new CSSelectScript.CSSelectBikini();
		CSSelectScript.m_SelectSwimring = new CSSelectScript.CSSelectSwimring();
		CSCharacterSelectMenuControlScript.m_CurrentButtonType = CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.ANGEL;
		StartReturning(coins, childhoodCoins);
		foreach (string button in new[] { "PlayButton", "ThemeGroup", "Level1" })
		{
			Click(button);
			EngineHost.Run(1.5f);
		}
	}

	static CSAngelScript Angel => GameObject.FindGameObjectWithTag("Angel").GetComponent<CSAngelScript>();

	void OpenStore(PANEL panel)
	{
		CSPanelControllerScript.ShowSubPanel(panel);
		EngineHost.Run(2);
	}

	static GameObject Panel(string name) => EngineHost.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name + "(Clone)");

	static CSBikiniStoreItemScript Bikini(BIKINI type) => CSBikiniStoreScript.m_Instance.GetComponentsInChildren<CSBikiniStoreItemScript>().Single(i => i.m_BikiniType == type);
	static CSSwimringStoreItemScript Ring(RING type) => CSSwimringStoreScript.m_Instance.GetComponentsInChildren<CSSwimringStoreItemScript>().Single(i => i.m_SwimringType == type);

	// A tap on an enabled, active button.
	static void Tap(Component button)
	{
		Assert.True(button.gameObject.activeInHierarchy && button.GetComponent<UIButton>().isEnabled, button.name);
		button.gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		EngineHost.RunFrame();
	}

	static string Notification() => EngineHost.AllObjects().Where(g => g.GetComponent<CSNotificationPanelScript>() != null).Select(g => g.transform.Find("Message").GetComponent<UILabel>().text).LastOrDefault();

	[Fact]
	public void BikiniStoreListsRentsAndBuysAndSaves()
	{
		StartReturning(1000, 1000);
		OpenStore(PANEL.BIKINISTORE_PANEL);

		// the defaults first (BIKINI_01 owned for good), then the rest; 25-28 hidden while not owned nor enabled
		BIKINI[] listed = CSBikiniStoreScript.m_Instance.GetComponentsInChildren<CSBikiniStoreItemScript>().Select(i => i.m_BikiniType).ToArray();
		Assert.Equal(new[] { BIKINI.BIKINI_01, BIKINI.BIKINI_02, BIKINI.BIKINI_03, BIKINI.BIKINI_29, BIKINI.BIKINI_30, BIKINI.BIKINI_04 }, listed.Take(6));
		Assert.Equal(26, listed.Length);
		Assert.DoesNotContain(BIKINI.BIKINI_25, listed);

		CSBikiniStoreItemScript item = Bikini(BIKINI.BIKINI_02);
		Assert.Equal("60", item.m_RentPrice.text);
		Assert.Equal("600", item.m_BuyPrice.text);
		Tap(item.m_RentButton);
		Assert.Equal(940, CSSaveDataScript.m_TotalCoins);
		Assert.Equal("1", item.m_RentCount.text);
		Assert.Equal(1, PlayerPrefs.GetInt("BIKINI_02"));
		Assert.Equal(940, PlayerPrefs.GetInt("Game Coin"));

		Tap(item.m_BuyButton);
		Assert.Equal(400, CSSaveDataScript.m_TotalChildhoodCoins);
		Assert.Equal(-1, PlayerPrefs.GetInt("BIKINI_02"));
		Assert.True(item.m_GetCircle.activeInHierarchy);
		Assert.False(item.m_BuyButton.gameObject.activeInHierarchy);
	}

	// Character select's bikini list (the bikini store players reach): Select dresses the angel, the preview follows.
	[Fact]
	public void SelectingABikiniInCharacterSelectDressesTheAngelAndThePreview()
	{
		ToCharacterSelect(1000, 0);
		Click("BikiniTab");
		EngineHost.Run(1.5f);
		CSBikiniStoreItemScript item = Bikini(BIKINI.BIKINI_02);
		Assert.True(Bikini(BIKINI.BIKINI_01).m_SelectIcon.activeSelf);
		Tap(item.m_RentButton);
		Tap(item.m_SelectButton);
		EngineHost.Run(1);

		Assert.Equal(BIKINI.BIKINI_02, CSSelectScript.m_SelectBikini.m_BikiniType);
		Assert.Equal("BIKINI_02", Angel.Body.renderer.material.mainTexture.name);
		Assert.Equal("UIBikini02", Play.Find("BikiniPreview").GetComponent<UISprite>().spriteName);
		Assert.False(Play.Find("BikiniPreview").transform.Find("BikiniTry").gameObject.activeSelf);	// rented: no "try"
		Assert.True(item.m_SelectIcon.activeSelf);
		Assert.False(Bikini(BIKINI.BIKINI_01).m_SelectIcon.activeSelf);
	}

	// Buying an angel gives her bikini: the list is filled again with it owned and selected.
	[Fact]
	public void BuyingAnAngelShowsHerBikiniOwnedAndSelectedInTheList()
	{
		ToCharacterSelect(0, 25);
		Click("Angel02");
		EngineHost.Run(1);
		Click("BuyAngel02");
		EngineHost.Run(2);

		CSBikiniStoreItemScript item = Bikini(BIKINI.BIKINI_02);
		Assert.True(item.m_GetCircle.activeSelf);
		Assert.False(item.m_BuyButton.gameObject.activeSelf);
		Assert.True(item.m_SelectIcon.activeSelf);
		Assert.False(Bikini(BIKINI.BIKINI_01).m_SelectIcon.activeSelf);
	}

	[Fact]
	public void SwimringStoreRentsAndBuysAndSaves()
	{
		StartReturning(1000, 1000);
		OpenStore(PANEL.SWIMRINGSTORE_PANEL);
		Assert.Equal(8, CSSwimringStoreScript.m_Instance.GetComponentsInChildren<CSSwimringStoreItemScript>().Length);

		CSSwimringStoreItemScript item = Ring(RING.SWIMRING_02);
		Tap(item.m_RentButton);
		Assert.Equal(940, CSSaveDataScript.m_TotalCoins);
		Assert.Equal("1", item.m_RentCount.text);
		Assert.Equal(1, PlayerPrefs.GetInt("SWIMRING_02"));

		Tap(item.m_BuyButton);
		Assert.Equal(400, CSSaveDataScript.m_TotalChildhoodCoins);
		Assert.Equal(-1, PlayerPrefs.GetInt("SWIMRING_02"));
		Assert.True(item.m_GetCircle.activeInHierarchy);
	}

	// Character select's swim ring list: Select puts the ring on the angel, the preview follows.
	[Fact]
	public void SelectingASwimRingInCharacterSelectPutsItOnTheAngelAndThePreview()
	{
		ToCharacterSelect(1000, 0);
		Click("SwimringTab");
		EngineHost.Run(1.5f);
		CSSwimringStoreItemScript item = Ring(RING.SWIMRING_02);
		Tap(item.m_RentButton);
		Tap(item.m_SelectButton);
		EngineHost.Run(1);

		Assert.Equal(RING.SWIMRING_02, CSSelectScript.m_SelectSwimring.m_SwimringType);
		Assert.Equal("Swimring02(Clone)", Angel.Swimring.name);
		Assert.True(Angel.Swimring.activeSelf);
		Assert.Equal("UISwimring02", Play.Find("SwimringPreview").GetComponent<UISprite>().spriteName);
		Assert.True(item.m_SelectIcon.activeSelf);
	}

	// Character select's item list, the ten packs in order: Buy spends the pack's childhood coins and adds its count
	// (the new-player pack to each item), shown and saved; the wing pack moves the tutorial on; too few coins open
	// the childhood coin store and change nothing.
	[Fact]
	public void ItemStoreBuysPacksWithChildhoodCoinsShowsTheCountsAndSaves()
	{
		ToCharacterSelect(1000, 16);
		Click("ItemTab");
		EngineHost.Run(1.5f);
		Assert.Equal(1f, Play.Find("ItemCountPanel").GetComponent<UIPanel>().alpha);
		CSItemStoreItemScript[] packs = Play.Find("ItemPanel").GetComponentsInChildren<CSItemStoreItemScript>();
		Assert.Equal(Enumerable.Range(0, 10), packs.Select(p => (int)p.m_ItemType));
		Assert.Equal("Speed wing x12", packs[1].m_ItemName.text);
		Assert.Equal("10", packs[1].m_BuyPrice.text);

		Tap(packs[9].transform.Find("BuyButton"));
		CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.BUY_SPEEDWING;
		Tap(packs[1].transform.Find("BuyButton"));
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.PLAY_LV2, CSSaveDataScript.m_TutorialStep);
		Assert.Equal(new[] { "15", "3", "3" }, new[] { "WingCount", "BubbleCount", "MagnetCount" }.Select(Label));
		Assert.Equal(15, PlayerPrefs.GetInt("ITEM_WING"));
		Assert.Equal(3, PlayerPrefs.GetInt("ITEM_MAGNETE"));
		Assert.Equal(1, PlayerPrefs.GetInt("Childhood Coin"));

		Tap(packs[4].transform.Find("BuyButton"));
		EngineHost.Run(1);
		Assert.NotNull(Panel("IAPStore"));
		Assert.Equal(1, CSSaveDataScript.m_TotalChildhoodCoins);
		Assert.Equal(3, CSSaveDataScript.m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE].m_Count);
	}

	// The tutorial's second half, each step by the view its hint points at: buy and choose level 2, put on the mission's
	// bikini, buy a speed wing, play, and Home on the result ends the tutorial.
	[Fact]
	public void TheTutorialsSecondHalfBuysLevelTwoAndASpeedWingThenPlaysToTheEnd()
	{
		PlayerPrefs.SetInt("TutorialStep", (int)STEP.SELECT_TUTORIAL_THEME2);
		CSSelectScript.m_SelectBikini = new CSSelectScript.CSSelectBikini();
		CSCharacterSelectMenuControlScript.m_CurrentButtonType = CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.ANGEL;
		StartToMainMenu();
		EngineHost.Run(5);
		CSSaveDataScript.m_TotalCoins = 300;
		CSSaveDataScript.m_TotalChildhoodCoins = 10;
		CSSaveDataScript.m_BikiniSaveArray[(int)BIKINI.BIKINI_03].m_Count = 3;	// the tutorial mission's reward
		foreach ((string button, STEP step) in new[] { ("PlayButton", STEP.SELECT_TUTORIAL_THEME2), ("ThemeGroup", STEP.BUY_TUTORIALSCENELV2),
			("LevelBuy2", STEP.SELECT_TUTORIALSCENELV2), ("Level2", STEP.PRESS_BIKINISTORE2), ("BikiniTab", STEP.SELECT_BIKINIFROMTASK) })
		{
			Click(button);
			EngineHost.Run(1.5f);
			Assert.Equal(step, CSSaveDataScript.m_TutorialStep);
		}
		Assert.Equal(200, CSSaveDataScript.m_TotalCoins);
		Assert.True(CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_LevelUnLock[1]);
		Tap(Bikini(BIKINI.BIKINI_03).m_SelectButton);
		Click("ItemTab");
		EngineHost.Run(1.5f);
		Assert.Equal(STEP.BUY_SPEEDWING, CSSaveDataScript.m_TutorialStep);
		Tap(Play.Find("ItemPanel").transform.Find("ITEMSTORE_WING1/BuyButton"));
		Assert.Equal("Tap PLAY to slide!", Label("PLAY_LV2"));
		EngineHost.Run(1);

		Click("StartButton");
		Assert.Equal(STEP.TUTORIAL_OVER, CSSaveDataScript.m_TutorialStep);
		RunUntil(() => Play.Find("CameraButton") != null);
		for (int i = 0; i < 3; i++)
		{
			EngineHost.Run(2);
			Click("CameraButton");
		}
		EngineHost.Run(5);
		Click("Pick1");
		EngineHost.Run(8);
		Assert.Equal("Well done! Tap HOME to finish the tutorial.", Label("TUTORIAL_OVER"));
		Click("HomeButton");
		Assert.Equal((int)STEP.END, PlayerPrefs.GetInt("TutorialStep"));
	}

	[Fact]
	public void TopBarFollowsTheCoinsAndOpensAndClosesPanels()
	{
		StartReturning(1234, 56);
		EngineHost.RunFrame();
		Assert.Equal("1234", Label("CoinLabel"));
		Assert.Equal("56", Label("DiamondLabel"));

		// each button opens its panel in place of the one before; Back closes it
		string before = null;
		foreach (string[] opens in new[] { new[] { "CoinButton", "IAPCoinStore" }, new[] { "DiamondButton", "IAPStore" }, new[] { "SettingButton", "SettingPanel" } })
		{
			Click(opens[0]);
			EngineHost.Run(1);
			Assert.NotNull(Panel(opens[1]));
			if (before != null) Assert.Null(Panel(before));
			before = opens[1];
		}
		Click("BackButton");
		EngineHost.Run(1);
		Assert.Null(Panel("SettingPanel"));
		Assert.Null(CSPanelControllerScript.CurrentPanel);
	}

	[Fact]
	public void CoinStoreListsFivePacksAndAnUnpaidPurchaseAddsNothing()
	{
		StartReturning(100, 1, true);
		Click("CoinButton");
		EngineHost.Run(1);

		CSIAPStoreItemScript[] packs = Panel("IAPCoinStore").GetComponentsInChildren<CSIAPStoreItemScript>();
		Assert.Equal(new[] { "x5000", "x27500", "x57500", "x150000", "x320000" }, packs.Select(p => p.m_CountLabel.text));
		Assert.Equal(new[] { "NT$30", "NT$150", "NT$300", "NT$750", "NT$1490" }, packs.Select(p => p.m_PriceLabel.text));

		Tap(packs[0].m_BuyButton);
		EngineHost.Run(0.5f);
		Assert.Equal("The purchase failed.", EtceteraAndroid.PendingAlert[0]);
		Assert.Equal(100, CSSaveDataScript.m_TotalCoins);
	}

	// Offline, Buy asks to reconnect first: Cancel closes it and the store, nothing bought; a retry that fails asks
	// again; once the server answers a retry, the purchase goes on to billing (unpaid).
	[Fact]
	public void BuyWhenOfflineOpensTheReconnectPanelFirst()
	{
		StartReturning(100, 1);
		Click("CoinButton");
		EngineHost.Run(1);
		CSIAPStoreItemScript pack = Panel("IAPCoinStore").GetComponentsInChildren<CSIAPStoreItemScript>()[0];
		Tap(pack.m_BuyButton);
		EngineHost.Run(1);
		Assert.Equal("Cannot connect to the server. Try again?", Label("ReConnectMessage"));
		Click("ReConnectCancel");
		EngineHost.Run(1);
		Assert.Null(Panel("ReConnectServerPanel"));
		Assert.Null(Panel("IAPCoinStore"));
		Assert.Null(EtceteraAndroid.PendingAlert);

		Click("CoinButton");
		EngineHost.Run(1);
		Tap(Panel("IAPCoinStore").GetComponentsInChildren<CSIAPStoreItemScript>()[0].m_BuyButton);
		EngineHost.Run(1);
		Click("ReConnectRetry");	// no server yet
		RunUntil(() => Label("ConnectingText") == "Connection failed.");
		EngineHost.Run(2.5f);
		StartServer();
		CSSocketClient.Instance.m_Port = GameServer.Server.Port;
		Click("ReConnectRetry");
		RunUntil(() => EtceteraAndroid.PendingAlert != null);
		Assert.Equal("The purchase failed.", EtceteraAndroid.PendingAlert[0]);
		Assert.Null(Panel("ReConnectServerPanel"));
		Assert.Equal(100, CSSaveDataScript.m_TotalCoins);
	}

	// Google billing (the scene's default): a paid purchase adds the pack's coins and saves them; Restore credits
	// only what the plug-in reports (nothing is owned).
	[Fact]
	public void GooglePaidPurchaseAddsThePacksCoinsAndSaves()
	{
		StartReturning(100, 1, true);
		GoogleIAB.TestSetPaid(true);
		OpenStore(PANEL.IAP_PANEL);
		Tap(Panel("IAPStore").GetComponentsInChildren<CSIAPStoreItemScript>()[1].m_BuyButton);
		EngineHost.Run(0.5f);
		Assert.Equal(166, CSSaveDataScript.m_TotalChildhoodCoins);
		Assert.Equal(166, PlayerPrefs.GetInt("Childhood Coin"));
		Assert.Equal("Purchase complete. Your coins have been added.", EtceteraAndroid.PendingAlert[0]);

		CSIAP.RestoreCompletedTransactions();
		EngineHost.Run(0.5f);
		Assert.Equal(166, CSSaveDataScript.m_TotalChildhoodCoins);
		Assert.Equal(100, CSSaveDataScript.m_TotalCoins);
	}

	// CSIAP's scene field chooses Hami billing: cancelled while unpaid, the coins added once paid; Restore finishes with nothing.
	[Fact]
	public void HamiBillingAddsCoinsOnlyWhenPaid()
	{
		EngineHost.FieldSettings["CSIAP.m_IAPType"] = CSGlobalDefineScript.IAP_HAMI.ToString();
		StartReturning(100, 1, true);
		Assert.Contains(EngineHost.AllObjects(), g => g.GetComponent<CSIAP_Hami>() != null);
		Assert.DoesNotContain(EngineHost.AllObjects(), g => g.GetComponent<CSIAP_GoogleIAB>() != null);

		OpenStore(PANEL.IAPCOIN_PANEL);
		CSIAPStoreItemScript pack = Panel("IAPCoinStore").GetComponentsInChildren<CSIAPStoreItemScript>()[0];
		Tap(pack.m_BuyButton);
		EngineHost.Run(0.5f);
		Assert.Equal("The purchase was canceled.", EtceteraAndroid.PendingAlert[0]);
		Assert.Equal(100, CSSaveDataScript.m_TotalCoins);

		HamiIAP.TestSetPaid(true);
		Tap(pack.m_BuyButton);
		EngineHost.Run(0.5f);
		Assert.Equal(5100, CSSaveDataScript.m_TotalCoins);
		Assert.Equal(5100, PlayerPrefs.GetInt("Game Coin"));

		CSIAP.RestoreCompletedTransactions();
		EngineHost.Run(0.5f);
		Assert.Equal(5100, CSSaveDataScript.m_TotalCoins);
	}

	// Not enough coins: game coins open the coin store, childhood coins the childhood coin store; nothing is spent.
	[Fact]
	public void NotEnoughCoinsOpensTheMatchingCoinStore()
	{
		StartReturning(10, 1);
		OpenStore(PANEL.BIKINISTORE_PANEL);
		Tap(Bikini(BIKINI.BIKINI_03).m_RentButton);
		EngineHost.Run(1);
		Assert.NotNull(Panel("IAPCoinStore"));
		Assert.Equal("Not enough coins. Get more in the store!", Notification());
		Assert.Equal(0, CSSaveDataScript.m_BikiniSaveArray[(int)BIKINI.BIKINI_03].m_Count);

		OpenStore(PANEL.BIKINISTORE_PANEL);
		Tap(Bikini(BIKINI.BIKINI_03).m_BuyButton);
		EngineHost.Run(1);
		Assert.NotNull(Panel("IAPStore"));
		Assert.Equal("Not enough childhood coins. Get more in the store!", Notification());

		OpenStore(PANEL.SWIMRINGSTORE_PANEL);
		Tap(Ring(RING.SWIMRING_05).m_BuyButton);
		EngineHost.Run(1);
		Assert.NotNull(Panel("IAPStore"));
		Assert.Equal(1, CSSaveDataScript.m_TotalChildhoodCoins);
		Assert.Equal(0, CSSaveDataScript.m_SwimringSaveArray[(int)RING.SWIMRING_05].m_Count);
	}

	// The buy type says the coin: RENTBUYBYCOIN and BUYBYCOIN take game coins, BOTH and BUYBYCHCOIN childhood coins.
	[Fact]
	public void BuyTypeChoosesGameOrChildhoodCoins()
	{
		StartReturning(5000, 5000);
		OpenStore(PANEL.BIKINISTORE_PANEL);
		Assert.Equal("UICOIN", Bikini(BIKINI.BIKINI_04).m_BuyCoinIcon.spriteName);
		Assert.Equal("UICHCoin", Bikini(BIKINI.BIKINI_06).m_BuyCoinIcon.spriteName);
		Assert.False(Bikini(BIKINI.BIKINI_05).m_RentButton.gameObject.activeInHierarchy);

		Tap(Bikini(BIKINI.BIKINI_04).m_BuyButton);
		Tap(Bikini(BIKINI.BIKINI_05).m_BuyButton);
		Assert.Equal(5000 - 800 - 900, CSSaveDataScript.m_TotalCoins);
		Assert.Equal(5000, CSSaveDataScript.m_TotalChildhoodCoins);
		Tap(Bikini(BIKINI.BIKINI_06).m_BuyButton);
		Assert.Equal(4000, CSSaveDataScript.m_TotalChildhoodCoins);

		OpenStore(PANEL.SWIMRINGSTORE_PANEL);
		Tap(Ring(RING.SWIMRING_04).m_BuyButton);
		Assert.Equal(3300 - 800, CSSaveDataScript.m_TotalCoins);
		Tap(Ring(RING.SWIMRING_05).m_BuyButton);
		Assert.Equal(4000 - 900, CSSaveDataScript.m_TotalChildhoodCoins);
		Assert.Equal(-1, PlayerPrefs.GetInt("SWIMRING_05"));
	}

	// BIKINI_02 rented once and a run played with it (the owned SWIMRING_01): the run's Retry opens the item-over screen.
	Transform OpenItemOver()
	{
		ToCharacterSelect(1000, 1000);
		Click("BikiniTab");
		EngineHost.Run(1.5f);
		Tap(Bikini(BIKINI.BIKINI_02).m_RentButton);
		Tap(Bikini(BIKINI.BIKINI_02).m_SelectButton);
		Click("StartButton");
		EngineHost.Run(5);
		Assert.Equal(0, PlayerPrefs.GetInt("BIKINI_02"));
		Click("PauseButton");
		Click("RetryButton");
		EngineHost.Run(3);
		return Panel("ItemOverPanel").transform;
	}

	[Fact]
	public void ItemOverShowsWhatRanOutAndPlaysOnceBothAreThere()
	{
		Transform panel = OpenItemOver();
		Assert.Equal("Bikini 2 has run out.", panel.Find("OverNotification/Message").GetComponent<UILabel>().text);
		Assert.True(panel.Find("BikiniItem").gameObject.activeSelf);
		Assert.False(panel.Find("SwimringItem").gameObject.activeSelf);
		UIButton play = panel.Find("ItemOverPlay").GetComponent<UIButton>();
		Assert.False(play.isEnabled);

		Tap(panel.Find("BikiniItem").GetComponent<CSBikiniStoreItemScript>().m_RentButton);
		Assert.Equal(1, CSSaveDataScript.m_BikiniSaveArray[(int)BIKINI.BIKINI_02].m_Count);
		Assert.True(play.isEnabled);
		Tap(play);
		EngineHost.Run(3);
		Assert.Equal((int)CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE, CSModuleSystemInterface.Instance.CurrentModuleIndex());
		Assert.Null(Panel("ItemOverPanel"));
		Assert.Equal(0, CSSaveDataScript.m_BikiniSaveArray[(int)BIKINI.BIKINI_02].m_Count);
		Assert.Equal(-1, CSSaveDataScript.m_SwimringSaveArray[(int)RING.SWIMRING_01].m_Count);	// owned: never runs out
	}

	[Fact]
	public void ItemOverMainGoesToTheMainMenu()
	{
		OpenItemOver();
		Click("ItemOverMain");
		EngineHost.Run(3);
		Assert.Equal((int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE, CSModuleSystemInterface.Instance.CurrentModuleIndex());
		Assert.Null(Panel("ItemOverPanel"));
	}
}
