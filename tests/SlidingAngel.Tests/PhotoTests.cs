/*
 * Drives the photo shoot through the engine host. A run of the first sea level goes to its finish,
 * the flight carries the angel to the end stage, and camera clicks are timed against the shrinking
 * ring. ShootExcellent polls frames until the ring's scale falls below 0.65 and then clicks. Three
 * shots fill the films and open the choose-photo screen. Picking a photo stores its texture,
 * attribute and rank in static selections and writes the album files, which a restart reads back.
 * The album test also checks that a worse rank leaves the saved photo in place.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The photo shoot: capture panel, camera button, choose-photo screen, album.
public class PhotoTests : GameTest
{
	/// <summary>
	/// Resolved on each access, so it follows whichever capture panel instance the controller holds
	/// at that moment.
	/// </summary>
	internal static CSCapturePanelControlScript Panel => CSPanelControllerScript.GetPanel(CSGlobalDefineScript.PANEL_TYPE.CAPTURE_PANEL).GetComponent<CSCapturePanelControlScript>();
	/// <summary>
	/// ShootExcellent watches this ring's x scale. The rating test sets the scale by hand instead.
	/// </summary>
	static Transform Ring => Play.Find("CapturePanel(Clone)").transform.Find("TimingCircleRoot");

	// As CSCaptureModeScript opens the shoot after the flight: the SCREENSHOT module, then the capture panel's poses.
	void OpenPhotoShoot(bool showUI = true)
	{
		StartToMainMenu();
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.SCREENSHOT_MODULE);
		// With showUI false the panel is left as the module opens it. The ring test then sets the
		// scale itself and calls CameraShot directly.
		if (showUI) Panel.ShowUI();
		EngineHost.Run(0.1f);
	}

	// Frames until the shrinking ring is just below the excellent size, then the camera button.
	internal static void ShootExcellent()
	{
		// Waits at most 200 frames and stops once the ring is active and its x scale is under
		// 0.65. The rating table puts 0.55 and 0.6 in EXCELLENT but 0.65 in GREAT. If the limit
		// runs out, the click still happens at whatever size the ring has.
		for (int i = 0; i < 200 && !(Ring.gameObject.activeInHierarchy && Ring.localScale.x < 0.65f); i++) EngineHost.RunFrame();
		Click("CameraButton");
	}

	// A run of the first sea level (tutorial over) to its finish line, then the flight to the stage;
	// aside: a tap right then left at the start takes the angel past the coins and the magnet, a low score.
	void FinishARun(bool aside = false)
	{
		StartToMainMenu();
		// Setting the step to END makes the sea level play as a normal run, not a tutorial one.
		CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.END;
		CSSelectScript.m_SelectScene.m_SceneType = CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA;
		CSSelectScript.m_SelectScene.m_SceneLevel = 1;
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE);
		EngineHost.Run(3.1f);
		// When aside is false the array is empty, so no taps are sent and the run goes straight to
		// the polling loop.
		foreach (string arrow in aside ? new[] { "RightButton", "LeftButton" } : new string[0])
		{
			Play.Send(arrow, "OnPress", true);
			EngineHost.Run(arrow == "RightButton" ? 0.47f : 0.4f);	// the left tap shorter: its steering eases back after the release
			Play.Send(arrow, "OnPress", false);
		}
		// Polls up to 1500 frames until the capture panel exists, which marks the end of the
		// flight to the stage.
		for (int i = 0; i < 1500 && CSPanelControllerScript.GetPanel(CSGlobalDefineScript.PANEL_TYPE.CAPTURE_PANEL) == null; i++) EngineHost.RunFrame();
	}

	/// <summary>
	/// Mode and LockCamera on this component tell whether the fixed shoot shot or the free orbit is
	/// in use.
	/// </summary>
	static CSFollowCameraScript FollowCamera => Camera.mainCamera.GetComponent<CSFollowCameraScript>();

	// OK tapped once the fade is over, or as soon as the hint shows: the three shots open the choose-photo panel all the same.
	[Theory]
	[InlineData(3f)]
	[InlineData(0f)]
	public void TheTutorialRunShowsHowToTakePicturesThenFliesToTheStageForThePhotoStep(float readHint)
	{
		StartToMainMenu();
		CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV1_RUN;
		CSSelectScript.m_SelectScene.m_SceneType = CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL;
		CSSelectScript.m_SelectScene.m_SceneLevel = 1;
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE);
		// Waits up to 1500 frames for the TakePictureOK hint. readHint then waits 0 or 3 seconds
		// before the tap, one value for each InlineData case.
		for (int i = 0; i < 1500 && Play.Find("TakePictureOK") == null; i++) EngineHost.RunFrame();
		EngineHost.Run(readHint);
		// While the hint is up, the capture panel must not open yet.
		Assert.Null(CSPanelControllerScript.GetPanel(CSGlobalDefineScript.PANEL_TYPE.CAPTURE_PANEL));

		Click("TakePictureOK");
		for (int i = 0; i < 300 && CSPanelControllerScript.GetPanel(CSGlobalDefineScript.PANEL_TYPE.CAPTURE_PANEL) == null; i++) EngineHost.RunFrame();
		Assert.Null(Play.Find("TakePictureTutorialPanel(Clone)"));
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_PHOTO, CSSaveDataScript.m_TutorialStep);
		Assert.Equal((int)CSGlobalDefineScript.GAMEMODULE_TYPE.SCREENSHOT_MODULE, CSModuleSystemInterface.Instance.CurrentModuleIndex());

		// Each shot gets 2 seconds for its rating and film. The extra 2 seconds after the third
		// shot let the choose-photo panel appear.
		for (int i = 0; i < 3; i++) { ShootExcellent(); EngineHost.Run(2); }
		EngineHost.Run(2);
		Assert.NotNull(Play.Find("Pick1"));
	}

	[Fact]
	public void AfterTheFinishTheAngelFliesToTheStageAndPlaysItsFivePosesInTheFourFamilies()
	{
		FinishARun();
		Transform angel = GameObject.FindGameObjectWithTag("Angel").transform;
		Transform stage = CSSceneManagerScript.Instance.GetCapturePoint();
		Assert.NotNull(stage);								// the end stage stays for the shoot
		Assert.Equal(stage.position, angel.position);		// placed at the capture point
		Assert.Equal(CSFollowCameraScript.MODE.CAMERASHOT, FollowCamera.Mode);
		Assert.Equal((int)CSGlobalDefineScript.GAMEMODULE_TYPE.SCREENSHOT_MODULE, CSModuleSystemInterface.Instance.CurrentModuleIndex());
		Assert.NotNull(GameObject.FindGameObjectWithTag("MainLight"));
		EngineHost.Run(1);
		Assert.Equal(1f, Play.Find("CapturePanel(Clone)").GetComponent<UIPanel>().alpha);
		Assert.True(Play.Find("CameraButton").GetComponent<UIButton>().isEnabled);
		// One second after the finish, the camera must already be within 1 unit of the end stage's
		// stand point.
		Assert.True((Camera.mainCamera.transform.position - CSSceneManagerScript.Instance.GetEndStageCameraStandPoint().position).magnitude < 1f);

		var families = new System.Collections.Generic.List<CSGlobalDefineScript.ATTRIBUTE_TYPE>();
		var poses = new System.Collections.Generic.List<int>();
		// Takes five samples 4 seconds apart. Each sample reads the family and pose the panel
		// shows, and the angel's PoseIndex must equal the family's integer value.
		for (int i = 0; i < 5; i++)
		{
			families.Add(CSCapturePanelControlScript.m_AttributeType);
			poses.Add(CSCapturePanelControlScript.s_PoseIndex);
			Assert.True(angel.animation.isPlaying);
			Assert.Equal((int)CSCapturePanelControlScript.m_AttributeType, angel.GetComponent<CSAngelScript>().PoseIndex);
			EngineHost.Run(4);
		}
		Assert.Equal(4, families.Distinct().Count());		// bikini 1: each family
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, poses.OrderBy(p => p));	// and each of its five poses once
	}

	[Fact]
	public void TheFreeCameraSwitchTogglesTheOrbitCamera()
	{
		FinishARun();
		Transform angel = GameObject.FindGameObjectWithTag("Angel").transform;
		EngineHost.Run(2);
		Click("FreeCamera");
		Assert.False(FollowCamera.LockCamera);
		Vector3 before = Camera.mainCamera.transform.position;
		float distance = (before - angel.position).magnitude;
		// A 20-pixel horizontal drag with the camera unlocked orbits the camera round the angel.
		// The distance check below allows 3 decimal places.
		EngineHost.Drag(new Vector2(20, 0));
		EngineHost.RunFrame();
		Vector3 after = Camera.mainCamera.transform.position;
		Assert.True((after - before).magnitude > 1f);									// it turned round the angel
		Assert.Equal(distance, (after - angel.position).magnitude, 3);				// at the same distance
		Assert.Equal(after, Camera.mainCamera.transform.position);					// no drag, no move

		Click("FreeCamera");
		Assert.True(FollowCamera.LockCamera);
		// After relocking, 3 seconds give the camera time to return within 1 unit of its stand
		// point.
		EngineHost.Run(3);
		Assert.True((Camera.mainCamera.transform.position - CSSceneManagerScript.Instance.GetEndStageCameraStandPoint().position).magnitude < 1f);	// back to its stand point
	}

	[Fact]
	public void TakingAPhotoRatesItByTheRingFillsAFilmAndThreeOpenTheChoice()
	{
		OpenPhotoShoot();
		ShootExcellent();
		Assert.Equal(CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT, CSCapturePanelControlScript.m_PhotoRank);
		EngineHost.Run(0.5f);
		Assert.True(Play.Find("Excellent").GetComponent<UILabel>().color.a > 0.5f);		// the rating shows
		Assert.Equal(0f, Play.Find("Great").GetComponent<UILabel>().color.a);
		Assert.Equal(10, Play.Find("Sparks").GetComponentsInChildren<UISprite>().Length);	// the bonus 40: 10 sparks
		Texture2D film = (Texture2D)Play.Find("CapturePanel(Clone)").transform.Find("Films/Film1/FilmPhoto").GetComponent<UITexture>().mainTexture;
		Assert.Equal(Screen.width / 2, film.width);				// the photo camera's picture
		// After one shot only the first film slot is filled, so the second film's photo stays
		// hidden.
		Assert.False(Play.Find("CapturePanel(Clone)").transform.Find("Films/Film2/FilmPhoto").gameObject.activeSelf);

		EngineHost.Run(2);
		ShootExcellent();
		EngineHost.Run(2);
		ShootExcellent();
		// Three captures are kept in TextureList before the choose-photo panel opens.
		Assert.Equal(3, CSScreenShotDataInterface.Instance.TextureList.Count);
		EngineHost.Run(3);
		Assert.NotNull(Play.Find("SelectPhoto2(Clone)"));
		// Pick1 shows the very Texture2D object of the first film, not a copy. UIRank_1 is the
		// sprite for EXCELLENT, as on the result panel in the next test.
		Assert.Same(film, Play.Find("Pick1").GetComponent<UITexture>().mainTexture);
		Assert.Equal("UIRank_1", Play.Find("Pick1").transform.parent.Find("Rank").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void ChoosingAPhotoKeepsItSavesItInTheAlbumAndTheResultShowsIt()
	{
		CSSelectScript.m_SelectAngel.m_AngelType = CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01;		// the selection outlives a test
		CSSelectScript.m_SelectBikini.m_BikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01;
		FinishARun(aside: true);
		Assert.Equal(10, CSSaveDataScript.m_GameplayScore);		// a coin: the like bar far from full
		for (int i = 0; i < 3; i++) { ShootExcellent(); EngineHost.Run(2); }
		EngineHost.Run(2);
		// Pick2 is the second shot. Its script carries the pose index and attribute that the
		// selection and the album name use.
		CSSelectPhotoScript pick = Play.Find("Pick2").GetComponent<CSSelectPhotoScript>();
		Texture2D photo = (Texture2D)pick.m_Photo.mainTexture;

		// The click copies the pick's texture, attribute and rank into the static selections that
		// the result module reads.
		Click("Pick2");
		Assert.Same(photo, CSScreenShotDataScript.m_SelectTexture);
		Assert.Equal(pick.m_AttributeType, CSSelectScript.m_SelectPhotoAttribute);
		Assert.Equal(CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT, CSSelectScript.m_SelectPhotoRank);
		EngineHost.Run(1.5f);
		Assert.Equal((int)CSGlobalDefineScript.GAMEMODULE_TYPE.RESULT_MODULE, CSModuleSystemInterface.Instance.CurrentModuleIndex());
		Assert.Null(Play.Find("CapturePanel(Clone)"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("MainLight"));
		Transform result = Play.Find("ResultPanel(Clone)").transform;		// the chosen photo, its rank, Save and Upload
		Assert.Same(photo, result.Find("Photo").GetComponent<UITexture>().mainTexture);
		Assert.Equal("UIRank_1", result.Find("Photo/PhotoRank").GetComponent<UISprite>().spriteName);
		// FallWaterPic stands in the photo's place when the result has no photo widget. It stays
		// hidden here because a photo was chosen.
		Assert.False(result.Find("FallWaterPic").gameObject.activeSelf);
		Assert.True(Play.Find("SaveButton").GetComponent<UIButton>().isEnabled && Play.Find("UploadButton").GetComponent<UIButton>().isEnabled);

		// the album: the PNG, its small copy and the list, under the persistent data path
		string name = "SA_0_0_" + pick.m_PoseIndex;
		string album = Path.Combine(Temp, "PhotoAlbum");
		Texture2D saved = new Texture2D(2, 2);
		Assert.True(saved.LoadImage(File.ReadAllBytes(Path.Combine(album, name + ".png"))));
		Assert.Equal(photo.width, saved.width);
		Assert.True(saved.LoadImage(File.ReadAllBytes(Path.Combine(album, name + "_small.png"))));
		// The small copy is saved at a quarter of the photo's width.
		Assert.Equal(photo.width / 4, saved.width);
		// Each list row holds angel, bikini, pose, file name and rank, separated by tabs. The last
		// 0 is EXCELLENT, as 1 is GREAT and 2 is GOOD in the album test.
		Assert.Contains("0\t0\t" + pick.m_PoseIndex + "\t" + name + "\t0", File.ReadAllLines(Path.Combine(album, "PhotoAlbumData.txt")));

		// a restart loads the album
		EngineHost.Reset();
		// The in-memory state is dropped but the files under Temp remain, so rank and path can
		// only come from reading the album back from disk.
		StartGame();
		Assert.Equal(CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT, CSPhotoAlbumDataScript.GetImageRank(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01, pick.m_PoseIndex));
		Assert.Equal(Path.Combine(album, name + ".png"), CSPhotoAlbumDataScript.GetImagePath(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01, pick.m_PoseIndex));
	}

	[Fact]
	public void TheRingsSizeAtTheClickGivesTheRatingAndItsBonus()
	{
		OpenPhotoShoot(showUI: false);
		var cases = new (float scale, CSGlobalDefineScript.PHOTORANK_TYPE rank, int sparks)[]
		{
			(0.6f, CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT, 10), (0.55f, CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT, 10),
			(0.65f, CSGlobalDefineScript.PHOTORANK_TYPE.GREAT, 7), (0.5f, CSGlobalDefineScript.PHOTORANK_TYPE.GREAT, 7),
			(0.8f, CSGlobalDefineScript.PHOTORANK_TYPE.GOOD, 5), (0.35f, CSGlobalDefineScript.PHOTORANK_TYPE.GOOD, 5),
			(0.85f, CSGlobalDefineScript.PHOTORANK_TYPE.BAD, 0), (0.3f, CSGlobalDefineScript.PHOTORANK_TYPE.BAD, 0),
		};
		foreach (var c in cases)
		{
			// Setting the scale and calling CameraShot directly tests each band edge without frame
			// timing. EXCELLENT covers 0.55 to 0.6, GREAT takes 0.5 and 0.65, GOOD takes 0.35 and
			// 0.8, and BAD takes 0.3 and 0.85.
			Ring.localScale = Vector3.one * c.scale;
			Panel.CameraShot();
			Assert.Equal(c.rank, CSCapturePanelControlScript.m_PhotoRank);
			Assert.Equal(c.sparks, Play.Find("Sparks").GetComponentsInChildren<UISprite>().Length);
			EngineHost.Run(3);		// the sparks fade and go back to the pool
		}
	}

	[Fact]
	public void TheAlbumKeepsOnlyABetterRank()
	{
		StartToMainMenu();
		string list = Path.Combine(Temp, "PhotoAlbum", "PhotoAlbumData.txt");
		// The widths 8, 4 and 12 tell the three textures apart once they are read back from the
		// saved PNG.
		Texture2D good = new Texture2D(8, 8), bad = new Texture2D(4, 4), great = new Texture2D(12, 12);
		CSPhotoAlbumDataScript.SavePhoto(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, 1, good, CSGlobalDefineScript.PHOTORANK_TYPE.GOOD);
		// A BAD photo saved over a GOOD one is refused: the file and the row keep the 8-pixel GOOD
		// photo.
		CSPhotoAlbumDataScript.SavePhoto(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, 1, bad, CSGlobalDefineScript.PHOTORANK_TYPE.BAD);
		Assert.Equal(CSGlobalDefineScript.PHOTORANK_TYPE.GOOD, CSPhotoAlbumDataScript.GetImageRank(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, 1));
		Texture2D kept = new Texture2D(2, 2);
		kept.LoadImage(File.ReadAllBytes(CSPhotoAlbumDataScript.GetImagePath(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, 1)));
		Assert.Equal(8, kept.width);
		// The list starts with a version row. The pose's single row ends in its rank, 2 for GOOD.
		Assert.Equal(new[] { "version\t1", "1\t2\t1\tSA_1_2_1\t2" }, File.ReadAllLines(list));

		// GREAT beats GOOD, so it overwrites the same file name, and the row's rank becomes 1
		// without a second row being added.
		CSPhotoAlbumDataScript.SavePhoto(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, 1, great, CSGlobalDefineScript.PHOTORANK_TYPE.GREAT);
		kept.LoadImage(File.ReadAllBytes(CSPhotoAlbumDataScript.GetImagePath(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, 1)));
		Assert.Equal(12, kept.width);
		Assert.Equal(new[] { "version\t1", "1\t2\t1\tSA_1_2_1\t1" }, File.ReadAllLines(list));
		// A pose that was never saved gives an empty path.
		Assert.Equal(string.Empty, CSPhotoAlbumDataScript.GetImagePath(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, 2));
	}
}
