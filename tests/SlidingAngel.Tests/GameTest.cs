using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine: no objects, its own PlayerPrefs file and data folders.
public abstract class GameTest : IDisposable
{
	protected static readonly string Root = FindRoot();
	protected readonly string Temp = Path.Combine(Path.GetTempPath(), "SlidingAngelTest", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Directory.CreateDirectory(Temp);
		EngineHost.DataFolder = Path.Combine(Root, "src");
		EngineHost.PlayerPrefsPath = Path.Combine(Temp, "PlayerPrefs.json");
		EngineHost.PersistentDataPath = Temp;
		EngineHost.GalleryPath = Path.Combine(Temp, "Gallery");
		EngineHost.Reset();
	}

	public virtual void Dispose()
	{
		EngineHost.Reset();
		try { Directory.Delete(Temp, true); } catch (IOException) { }
	}

	static string FindRoot()
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			if (File.Exists(Path.Combine(d.FullName, "SlidingAngel.sln"))) return d.FullName;
		throw new DirectoryNotFoundException("SlidingAngel.sln");
	}
}
