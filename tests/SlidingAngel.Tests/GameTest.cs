using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine: no objects, its own PlayerPrefs file and data folders.
public abstract class GameTest : IDisposable
{
	protected static readonly string Root = FindRoot();
	protected readonly string Temp = Path.Combine(Path.GetTempPath(), "SlidingAngelTest", Guid.NewGuid().ToString("N"));

	// Each Reset is a new program: the game's statics a start counts on go back to their first values (a fade cut
	// short by the last test's Reset would otherwise keep refusing the next test's module change).
	static GameTest()
	{
		EngineHost.OnReset += () =>
		{
			typeof(CSConnectServerControlScript).GetField("m_callCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
			CSMainMenuControlScript.m_directOpenStageMenu = false;
			typeof(CSFadeUIScript).GetField("m_FadeType", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, CSFadeUIScript.FADE_TYPE.FADE_NONE);
		};
	}

	protected GameTest()
	{
		Directory.CreateDirectory(Temp);
		EngineHost.DataFolder = Path.Combine(Root, "src");
		EngineHost.PlayerPrefsPath = Path.Combine(Temp, "PlayerPrefs.json");
		EngineHost.PersistentDataPath = Temp;
		EngineHost.GalleryPath = Path.Combine(Temp, "Gallery");
		EngineHost.Reset();
	}

	// The start as play does it: the splash, scene 1 and its first module.
	protected void StartGame()
	{
		Application.LoadLevel(0);
		EngineHost.Run(5);
	}

	// Without a server (a port that refuses): the connect screen fails, Cancel leads on to the main menu.
	protected void StartToMainMenu()
	{
		EngineHost.FieldSettings["CSSocketClient.m_Port"] = RefusingPort().ToString();
		StartGame();
		RunUntil(() => Play.Find("Cancel") != null);	// the refusal comes from a real socket
		Click("Cancel");
		EngineHost.Run(2);
	}

	// A free port of 127.0.0.1 that nothing listens on: connecting to it is refused.
	protected static int RefusingPort()
	{
		System.Net.Sockets.TcpListener closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		closed.Start();
		int port = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		return port;
	}

	// The game server stand-in on free ports of 127.0.0.1, and the scene data pointed at it.
	protected void StartServer()
	{
		GameServer.Server.Start(0, 0, Path.Combine(Temp, "server"));
		EngineHost.FieldSettings["CSSocketClient.m_Port"] = GameServer.Server.Port.ToString();
		EngineHost.FieldSettings["CSDataBaseScript.m_ServerUrl"] = "\"http://127.0.0.1:" + GameServer.Server.HttpPort + "\"";
		m_Server = true;
	}
	bool m_Server;

	// The server stand-in's record of that uid (null while its thread writes the file).
	protected System.Text.Json.Nodes.JsonObject ServerRecord(string uid)
	{
		try { return (System.Text.Json.Nodes.JsonObject)System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(Temp, "server", "records.json")))[uid]; }
		catch (Exception e) when (e is IOException || e is System.Text.Json.JsonException) { return null; }
	}

	// Frames until done, at play's pace (30 a second of real time) while real sockets and HTTP answer, so that the
	// game's own time limits (the connect screen gives up after 10 s) are real seconds, as on a device; at most 30 s.
	protected static void RunUntil(Func<bool> done)
	{
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		for (int frame = 1; !done(); frame++)
		{
			Assert.True(clock.Elapsed.TotalSeconds < 30, "timed out");
			EngineHost.RunFrame();
			int ahead = (int)(frame * EngineHost.FrameTime * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0) System.Threading.Thread.Sleep(ahead);
		}
	}

	// What a tap does (play's click): OnClick to the active object of that path or unique name.
	protected static void Click(string what)
	{
		Assert.NotNull(Play.Find(what));
		Play.Send(what, "OnClick", null);
	}

	protected static string Label(string what) => Play.Find(what).GetComponent<UILabel>().text;

	// The sound effect playing: the clip on the audio manager's sound source (null: none).
	protected static string Sound()
	{
		AudioSource source = GameObject.Find("CSAudioManager")?.GetComponent<AudioSource>();
		return source != null && source.isPlaying ? source.clip.name : null;
	}

	public virtual void Dispose()
	{
		EngineHost.Reset();
		EngineHost.FieldSettings.Clear();
		if (m_Server) GameServer.Server.Stop();
		try { Directory.Delete(Temp, true); } catch (IOException) { }
	}

	static string FindRoot()
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			if (File.Exists(Path.Combine(d.FullName, "SlidingAngel.sln"))) return d.FullName;
		throw new DirectoryNotFoundException("SlidingAngel.sln");
	}
}
