using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using RANK = CSGlobalDefineScript.PHOTORANK_TYPE;

// The collection book: the COLLECT panel from the main menu, its bikini and swim ring pages,
// the bikini view with its photos and rewards, and the previews.
public class CollectTests : GameTest
{
	// A returning player (tutorial over, today's login reward taken) at the main menu, with the buttons in.
	void ToMainMenu()
	{
		PlayerPrefs.SetInt("Tutorial", 1);
		PlayerPrefs.SetString("LoginRewardDate", System.DateTime.Now.Ticks.ToString());
		StartToMainMenu();
		EngineHost.Run(3);
	}

	void OpenBook()
	{
		Click("CollectButton");
		EngineHost.Run(1);
	}

	// A photo kept in the album as the photo shoot keeps it.
	static void Shoot(int angel, int bikini, int pose, RANK rank)
	{
		CSPhotoAlbumDataScript.SavePhoto((CSGlobalDefineScript.ANGEL_TYPE)angel, (CSGlobalDefineScript.BIKINI_TYPE)bikini, pose, new Texture2D(160, 100), rank);
	}

	static List<GameObject> Items() => Play.Find("ItemRoot").transform.Cast<Transform>().Select(t => t.gameObject).ToList();

	static bool Locked(GameObject item) => item.transform.Find("Lock").gameObject.activeInHierarchy;

	// Below the bikini view (or another panel) by path.
	static GameObject In(string panel, string path) => Play.Find(panel).transform.Find(path).gameObject;

	static GameObject View(string path) => In("CollectBikiniView(Clone)", path);

	// Opens the bikini view of the n-th bikini (1-based) as a tap on its icon.
	void OpenBikini(int n)
	{
		Click("CollectItem(Clone)#" + n);
		EngineHost.Run(1);
	}

	[Fact]
	public void TheBookListsThirtyBikinisUnlockedByAlbumPhotosAndFourteenRingsUnlockedWhenOwned()
	{
		ToMainMenu();
		Shoot(1, 4, 2, RANK.GOOD);	// angel 2 in bikini 5
		OpenBook();

		List<GameObject> bikinis = Items();
		Assert.Equal(30, bikinis.Count);
		Assert.Equal(new[] { 4 }, Enumerable.Range(0, 30).Where(i => !Locked(bikinis[i])));
		Assert.Equal("UIBikini05", bikinis[4].transform.Find("Icon").GetComponent<UISprite>().spriteName);
		Assert.False(bikinis[0].transform.Find("Icon").gameObject.activeSelf);

		Click("SwimringTab");
		EngineHost.Run(1);
		List<GameObject> rings = Items();
		Assert.Equal(14, rings.Count);
		Assert.Equal(new[] { 0 }, Enumerable.Range(0, 14).Where(i => !Locked(rings[i])));	// the free ring only
		Assert.Equal("UISwimring01", rings[0].transform.Find("Icon").GetComponent<UISprite>().spriteName);

		Click("BikiniTab");	// a second page switch builds the page anew
		EngineHost.Run(1);
		Assert.Equal(30, Items().Count);

		Click("CollectClose");
		EngineHost.Run(1);
		Assert.Null(Play.Find("CollectPanel(Clone)"));
	}

	[Fact]
	public void TheBikiniViewShowsTheChosenAngelsFivePosesWithRanksAndTheArrowsSwitchAngels()
	{
		ToMainMenu();
		Shoot(0, 0, 0, RANK.EXCELLENT);
		Shoot(0, 0, 1, RANK.GOOD);
		Shoot(1, 0, 4, RANK.GREAT);
		OpenBook();
		OpenBikini(1);

		Assert.Equal("UIRank_1", View("Photos/Photo1/Rank").GetComponent<UISprite>().spriteName);
		Assert.Equal("UIRank_3", View("Photos/Photo2/Rank").GetComponent<UISprite>().spriteName);
		Texture small = View("Photos/Photo1/Picture").GetComponent<UITexture>().mainTexture;
		Assert.Equal(new[] { 40, 25 }, new[] { small.width, small.height });	// the album's small copy
		for (int i = 3; i <= 5; i++)
		{
			Assert.True(View("Photos/Photo" + i + "/Lock").activeInHierarchy);
			Assert.False(View("Photos/Photo" + i + "/Rank").activeInHierarchy);
			Assert.False(View("Photos/Photo" + i).GetComponent<UIButton>().isEnabled);
		}

		Click("AngelNext");
		EngineHost.Run(1);
		Assert.Equal("UIAngel02", View("Rewards/Angel").GetComponent<UISprite>().spriteName);
		Assert.True(View("Photos/Photo1/Lock").activeInHierarchy);
		Assert.Equal("UIRank_2", View("Photos/Photo5/Rank").GetComponent<UISprite>().spriteName);

		Click("AngelBefore");
		EngineHost.Run(1);
		Click("AngelBefore");	// from the first angel round to the last
		EngineHost.Run(1);
		Assert.Equal("UIAngel05", View("Rewards/Angel").GetComponent<UISprite>().spriteName);

		Click("BikiniClose");
		EngineHost.Run(1);
		Assert.Null(Play.Find("CollectBikiniView(Clone)"));
	}

	// The fifth pose from the shoot (the last three of bikini 1's five poses photographed, the third chosen), the others from the album.
	[Fact]
	public void ClaimingTheSilverRewardAddsItShowsThePopupSavesAndMarksItReceived()
	{
		StartToMainMenu();
		CSSelectScript.m_SelectAngel.m_AngelType = CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01;
		CSSelectScript.m_SelectBikini.m_BikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01;
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.SCREENSHOT_MODULE);
		PhotoTests.Panel.ShowUI();
		for (int i = 0; i < 900 && (PhotoTests.Panel.m_ChangePoseCount == 0 || CSCapturePanelControlScript.s_PoseIndex != 4); i++) EngineHost.RunFrame();
		for (int i = 0; i < 3; i++) { PhotoTests.ShootExcellent(); EngineHost.Run(2); }
		EngineHost.Run(2);
		Assert.Equal(4, Play.Find("Pick1").GetComponent<CSSelectPhotoScript>().m_PoseIndex);
		Click("Pick1");	// kept in the album
		EngineHost.Reset();
		ToMainMenu();
		for (int pose = 0; pose < 4; pose++) Shoot(0, 0, pose, RANK.GREAT);
		int coins = CSSaveDataScript.m_TotalCoins;
		OpenBook();
		OpenBikini(1);

		Assert.True(View("Rewards/SilverReward").GetComponent<UIButton>().isEnabled);
		Assert.Equal("200", View("Rewards/SilverReward/CanGet/Count").GetComponent<UILabel>().text);
		Assert.Equal("UICOIN", View("Rewards/SilverReward/CanGet/Icon").GetComponent<UISprite>().spriteName);
		Assert.False(View("Rewards/GoldReward").GetComponent<UIButton>().isEnabled);	// not all excellent
		Assert.True(View("Rewards/GoldReward/Info").activeInHierarchy);

		Click("SilverReward");
		EngineHost.Run(1);
		Assert.Equal(coins + 200, CSSaveDataScript.m_TotalCoins);
		Assert.Equal(coins + 200, PlayerPrefs.GetInt("Game Coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("ANGEL_01BIKINI_01CollectSilverReward"));
		Assert.EndsWith("x200", Label("Desc"));
		Assert.Equal("UICOIN", Play.Find("RewardNotification(Clone)").transform.Find("Root/Icon").GetComponent<UISprite>().spriteName);
		Assert.True(View("Rewards/SilverReward/Received").activeInHierarchy);
		Assert.False(View("Rewards/SilverReward").GetComponent<UIButton>().isEnabled);
		Assert.Equal("UIbuttonno", View("Rewards/SilverReward").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void APhotoOpensFullSizeFromTheAlbumAndCloses()
	{
		ToMainMenu();
		Texture2D photo = new Texture2D(160, 100);
		Color[] pixels = photo.GetPixels();
		pixels[0] = Color.red;
		photo.SetPixels(pixels);
		CSPhotoAlbumDataScript.SavePhoto(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01, 2, photo, RANK.GREAT);
		OpenBook();
		OpenBikini(1);

		Click("Photo3");
		EngineHost.RunFrame();
		Assert.False(Play.Find("PreviewClose").GetComponent<UIButton>().isEnabled);	// while it grows
		EngineHost.Run(1);
		Texture2D shown = (Texture2D)In("CollectPreview(Clone)", "Photo").GetComponent<UITexture>().mainTexture;
		Assert.Equal(new[] { 160, 100 }, new[] { shown.width, shown.height });
		Assert.Equal(Color.red, shown.GetPixels()[0]);
		Assert.Equal(new Vector3(260, 200, 0), In("CollectPreview(Clone)", "BG").transform.localScale);

		Click("PreviewClose");
		EngineHost.Run(1);
		Assert.Null(Play.Find("CollectPreview(Clone)"));
		Assert.NotNull(Play.Find("CollectBikiniView(Clone)"));
	}

	[Fact]
	public void ASwimRingTurnsInThePreviewAndCloses()
	{
		PlayerPrefs.SetInt("SWIMRING_03", 1);
		ToMainMenu();
		OpenBook();
		Click("SwimringTab");
		EngineHost.Run(1);
		Click("CollectItem(Clone)#3");
		EngineHost.Run(1);

		GameObject ring = GameObject.FindGameObjectWithTag("AngelViewCamera").transform.Find("Dummy4/Swimring03(Clone)").gameObject;
		Assert.True(GameObject.FindGameObjectWithTag("AngelViewCamera").camera.enabled);
		Assert.Equal(Vector3.one, ring.transform.localScale);
		Quaternion before = ring.transform.localRotation;
		EngineHost.Run(1);
		Assert.NotEqual(before, ring.transform.localRotation);	// it turns

		Click("PreviewClose");
		EngineHost.Run(1);
		Assert.Null(Play.Find("CollectPreview(Clone)"));
		Assert.True(ring == null);
		Assert.False(GameObject.FindGameObjectWithTag("AngelViewCamera").camera.enabled);
		Assert.Equal(Camera.mainCamera.transform, GameObject.FindGameObjectWithTag("MainLight").transform.parent);
	}

	// Silver needs all five great or better, gold all five excellent; a missing photo counts as bad.
	[Fact]
	public void RewardThresholds()
	{
		ToMainMenu();
		for (int pose = 0; pose < 5; pose++)
		{
			Shoot(0, 0, pose, pose < 4 ? RANK.GREAT : RANK.GOOD);	// bikini 1: one good photo
			Shoot(0, 1, pose, RANK.EXCELLENT);	// bikini 2: all excellent
			if (pose < 4) Shoot(0, 2, pose, RANK.EXCELLENT);	// bikini 3: one pose missing
		}
		OpenBook();
		bool[][] claimable = new bool[3][];
		for (int n = 1; n <= 3; n++)
		{
			OpenBikini(n);
			claimable[n - 1] = new[] { View("Rewards/SilverReward").GetComponent<UIButton>().isEnabled, View("Rewards/GoldReward").GetComponent<UIButton>().isEnabled };
			Assert.Equal(!claimable[n - 1][0], View("Rewards/SilverReward/Info").activeInHierarchy);
			Click("BikiniClose");
			EngineHost.Run(1);
		}
		Assert.Equal(new[] { new[] { false, false }, new[] { true, true }, new[] { false, false } }, claimable);
	}

	// Each reward is claimed once per angel and bikini, kept over a restart; items, rings and bikinis are added to the saved counts.
	[Fact]
	public void RewardsAreClaimedOncePerAngelAndAddItemsRingsAndBikinis()
	{
		ToMainMenu();
		for (int pose = 0; pose < 5; pose++) { Shoot(0, 1, pose, RANK.EXCELLENT); Shoot(0, 2, pose, RANK.GREAT); }
		OpenBook();
		OpenBikini(2);
		Click("SilverReward");	// 3 wings
		EngineHost.Run(1);
		Assert.Equal("UIItemWing", Play.Find("RewardNotification(Clone)").transform.Find("Root/Icon").GetComponent<UISprite>().spriteName);
		Click("RewardOK");
		EngineHost.Run(1);
		Click("GoldReward");	// swim ring 3
		EngineHost.Run(1);
		Assert.Equal(3, PlayerPrefs.GetInt("ITEM_WING"));
		Assert.Equal(1, PlayerPrefs.GetInt("SWIMRING_03"));
		Assert.Equal("UISwimring03", View("Rewards/GoldReward/CanGet/Icon").GetComponent<UISprite>().spriteName);
		Assert.True(View("Rewards/GoldReward/Received").activeInHierarchy);
		Click("GoldReward");	// received: the button no longer takes taps
		EngineHost.Run(1);
		Assert.Equal(1, PlayerPrefs.GetInt("SWIMRING_03"));

		Click("AngelNext");	// the rewards are the angel's own
		EngineHost.Run(1);
		Assert.False(View("Rewards/SilverReward/Received").activeInHierarchy);
		Assert.False(View("Rewards/SilverReward").GetComponent<UIButton>().isEnabled);
		Click("BikiniClose");
		EngineHost.Run(1);
		OpenBikini(3);
		Click("SilverReward");	// bikini 4, one more
		EngineHost.Run(1);
		Assert.Equal(1, PlayerPrefs.GetInt("BIKINI_04"));

		EngineHost.Reset();	// the next start
		ToMainMenu();
		OpenBook();
		OpenBikini(2);
		Assert.True(View("Rewards/SilverReward/Received").activeInHierarchy);
		Assert.True(View("Rewards/GoldReward/Received").activeInHierarchy);
		Assert.False(View("Rewards/GoldReward").GetComponent<UIButton>().isEnabled);
		Assert.Equal(3, CSSaveDataScript.m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_WING].m_Count);
	}

	// Rings: owned (bought, or rented and not used up) unlocked, used up locked, and only unlocked ones preview.
	// A locked bikini still opens its view, all five poses locked. The view opens again at the first angel.
	[Fact]
	public void LockedAndUnlockedItems()
	{
		PlayerPrefs.SetInt("SWIMRING_06", 2);
		PlayerPrefs.SetInt("SWIMRING_07", 0);
		ToMainMenu();
		OpenBook();
		Click("SwimringTab");
		EngineHost.Run(1);
		List<GameObject> rings = Items();
		Assert.Equal(new[] { 0, 5 }, Enumerable.Range(0, 14).Where(i => !Locked(rings[i])));
		Click("CollectItem(Clone)#7");
		EngineHost.Run(1);
		Assert.Null(Play.Find("CollectPreview(Clone)"));

		Click("BikiniTab");
		EngineHost.Run(1);
		OpenBikini(9);
		for (int i = 1; i <= 5; i++) Assert.True(View("Photos/Photo" + i + "/Lock").activeInHierarchy);
		Assert.False(View("Rewards/SilverReward").GetComponent<UIButton>().isEnabled);
		Click("AngelNext");
		EngineHost.Run(1);
		Click("BikiniClose");
		EngineHost.Run(1);
		OpenBikini(9);
		Click("AngelNext");
		EngineHost.Run(1);
		Assert.Equal("UIAngel02", View("Rewards/Angel").GetComponent<UISprite>().spriteName);
	}
}
