// Stand-in for UnityEngine's static services (Unity 4 API): Time, Debug, Input, Screen, SystemInfo,
// Application and PlayerPrefs, answered from the frame loop and the EngineHost settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	// Advances with the host's frames, not the wall clock.
	public static class Time
	{
		static double s_Time, s_Real;   // summed in double so many frames of 1/30 s stay exact enough
		public static float time => (float)s_Time;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup => (float)s_Real;
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			s_Time += deltaTime; s_Real += dt;
			frameCount++;
		}
		internal static void Reset() { s_Time = s_Real = 0; deltaTime = unscaledDeltaTime = 0f; frameCount = 0; timeScale = 1f; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message);
		public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
		public static Vector3 acceleration => EngineHost.Acceleration;
	}

	public static class Screen
	{
		public static int width => 960;
		public static int height => 640;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SystemInfo
	{
		const string Key = "UnityEngine.SystemInfo.deviceUniqueIdentifier";
		// A GUID made once and kept in PlayerPrefs, so it stays the same for one prefs file.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (!PlayerPrefs.HasKey(Key)) PlayerPrefs.SetString(Key, Guid.NewGuid().ToString("N"));
				return PlayerPrefs.GetString(Key);
			}
		}
	}

	public static class Application
	{
		internal static int s_PendingLevel = -1;
		public static string dataPath => EngineHost.DataPath ?? EngineHost.PersistentDataPath;
		public static string persistentDataPath => EngineHost.PersistentDataPath;
		public static bool isEditor => false;
		public static SystemLanguage systemLanguage => EngineHost.Language;
		public static int loadedLevel { get; internal set; } = -1;
		public static void Quit() => EngineHost.QuitRequested = true;

		// Unity loads at the end of the frame; outside a frame (the host starting up) it loads at once.
		public static void LoadLevel(int index)
		{
			s_PendingLevel = index;
			if (!Engine.s_InFrame) Engine.LoadPendingLevel();
		}

		// Nothing is drawn, so the shot is a blank screen-sized PNG.
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG());
		}
	}

	// Kept in EngineHost.PlayerPrefsPath as JSON {"key": ["i"|"f"|"s", "value"]}, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> s_Prefs;
		static bool s_Dirty;	// written to the file at the end of the frame (and on Save and Reset)

		static Dictionary<string, string[]> Prefs
		{
			get
			{
				if (s_Prefs == null)
				{
					string p = EngineHost.PlayerPrefsPath;
					s_Prefs = p != null && File.Exists(p) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(p)) : new Dictionary<string, string[]>();
				}
				return s_Prefs;
			}
		}
		internal static void Reset() { Flush(); s_Prefs = null; }
		internal static void Flush() { if (s_Dirty) Save(); }

		static string Get(string key, string kind) => Prefs.TryGetValue(key, out string[] v) && v[0] == kind ? v[1] : null;
		static void Set(string key, string kind, string value) { Prefs[key] = new[] { kind, value }; s_Dirty = true; }

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Get(key, "i") is string s ? int.Parse(s) : defaultValue;
		public static void SetInt(string key, int value) => Set(key, "i", value.ToString());
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Get(key, "f") is string s ? float.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		public static void SetFloat(string key, float value) => Set(key, "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Get(key, "s") ?? defaultValue;
		public static void SetString(string key, string value) => Set(key, "s", value);
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteKey(string key) { if (Prefs.Remove(key)) s_Dirty = true; }

		public static void Save()
		{
			string p = EngineHost.PlayerPrefsPath;
			s_Dirty = false;
			if (p == null) return;
			string dir = Path.GetDirectoryName(Path.GetFullPath(p));
			Directory.CreateDirectory(dir);
			File.WriteAllText(p, JsonSerializer.Serialize(s_Prefs ?? Prefs));
		}
	}
}
