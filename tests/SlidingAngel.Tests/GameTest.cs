using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine: no objects, its own PlayerPrefs file and data folders.
public abstract class GameTest : IDisposable
{
	protected static readonly string Root = FindRoot();
	protected readonly string Temp = Path.Combine(Path.GetTempPath(), "SlidingAngelTest", Guid.NewGuid().ToString("N"));

	// The game's statics as a new run of the game has them (numbers, flags, strings, unset references): put back at each
	// EngineHost.Reset, so that no test depends on what ran before it.
	static GameTest()
	{
		List<(FieldInfo, object)> statics = typeof(CSSaveDataScript).Assembly.GetTypes()
			.Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null)))
			.Where(p => p.Item2 == null || p.Item2 is string || p.Item2.GetType().IsValueType).ToList();
		EngineHost.OnReset += () => { foreach ((FieldInfo field, object value) in statics) field.SetValue(null, value); };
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
		System.Net.Sockets.TcpListener closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		closed.Start();
		EngineHost.FieldSettings["CSSocketClient.m_Port"] = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port.ToString();
		closed.Stop();
		StartGame();
		for (int i = 0; i < 100 && Play.Find("Cancel") == null; i++) EngineHost.Run(0.1f);	// the refusal comes from a real socket
		Click("Cancel");
		EngineHost.Run(2);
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

	// Frames until done, waiting a little for real sockets and HTTP.
	protected static void RunUntil(Func<bool> done)
	{
		for (var clock = System.Diagnostics.Stopwatch.StartNew(); clock.ElapsedMilliseconds < 10000 && !done(); )
		{
			System.Threading.Thread.Sleep(3);
			EngineHost.RunFrame();
		}
		Assert.True(done());
	}

	// What a tap does (play's click): OnClick to the active object of that path or unique name.
	protected static void Click(string what)
	{
		Assert.NotNull(Play.Find(what));
		Play.Send(what, "OnClick", null);
	}

	protected static string Label(string what) => Play.Find(what).GetComponent<UILabel>().text;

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
