// The start: stands in for the Unity player. It sets the engine stand-in's settings, loads scene 0,
// runs frames at 30 per second and reads one command a line from standard input, echoing each:
//   click <object or alert button> | press <object> [down|up] | wait <seconds> | show | key escape | tilt <x> <y> <z> | quit
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Play
{
	public static int Main(string[] args)
	{
		string home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".slidingangel");
		var settings = new Dictionary<string, string> {
			["data"] = FindData(), ["prefs"] = Path.Combine(home, "PlayerPrefs.json"),
			["persistent"] = home, ["gallery"] = Path.Combine(home, "Gallery") };
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] != "--set") { settings[args[i].TrimStart('-')] = args[i + 1]; continue; }
			string[] kv = args[i + 1].Split('=', 2);   // --set Type.m_Field=<json value>
			EngineHost.FieldSettings[kv[0]] = kv[1];
		}
		Directory.CreateDirectory(settings["persistent"]);
		EngineHost.DataFolder = settings["data"];
		EngineHost.PlayerPrefsPath = settings["prefs"];
		EngineHost.PersistentDataPath = settings["persistent"];
		EngineHost.GalleryPath = settings["gallery"];
		EngineHost.Reset();
		Application.LoadLevel(0);
		EngineHost.RunFrame();

		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			Console.WriteLine("> " + line);
			string[] words = line.Split(' ', 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "quit": PlayerPrefs.Save(); return 0;
				case "wait": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
				case "show": Show(); break;
				case "key":
					if (arg != "escape") { Console.WriteLine("unknown key: " + arg); break; }
					EngineHost.PressKey(KeyCode.Escape); EngineHost.RunFrame(); break;
				case "click": Send(arg, "OnClick", null); break;
				case "drag":
					string[] d = arg.Split(' ');
					EngineHost.Drag(new Vector2(float.Parse(d[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(d[1], System.Globalization.CultureInfo.InvariantCulture)));
					EngineHost.RunFrame(); break;
				case "tilt":   // what Input.acceleration answers from now on
					float[] v = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(w => float.Parse(w, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
					EngineHost.Acceleration = new Vector3(v[0], v[1], v[2]); break;
				case "press":
					string[] p = arg.Split(' ');
					if (p.Length == 1 || p[1] == "down") Send(p[0], "OnPress", true);
					if (p.Length == 1 || p[1] == "up") Send(p[0], "OnPress", false);
					break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
		PlayerPrefs.Save();   // as the player does when the application quits
		return 0;
	}

	// Frames at 30 per second of real time, so that the server's replies come while the game runs.
	static void Wait(float seconds)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		for (int frame = 1; frame <= (int)Math.Round(seconds / EngineHost.FrameTime); frame++)
		{
			EngineHost.RunFrame();
			int ahead = (int)(frame * EngineHost.FrameTime * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0) System.Threading.Thread.Sleep(ahead);
		}
	}

	// src/ of the repository: beside the current folder or above the program.
	static string FindData()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "src", "Scenes"))) return Path.Combine(d.FullName, "src");
		return "src";
	}

	// An active object: a path from a root ("Root/Panel/Button"), a unique name, or "Name#n" (the n-th of that name).
	public static GameObject Find(string what)
	{
		List<GameObject> live = EngineHost.AllObjects().Where(g => g.activeInHierarchy).ToList();
		if (what.Contains('/'))
		{
			string[] parts = what.Split('/', 2);
			foreach (GameObject root in live.Where(g => g.transform.parent == null && g.name == parts[0]))
			{
				Transform t = root.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		int hash = what.LastIndexOf('#');   // "Name#3": the third active object of that name, in the order they were placed
		if (hash > 0 && int.TryParse(what.Substring(hash + 1), out int nth))
			return live.Where(g => g.name == what.Substring(0, hash)).Skip(nth - 1).FirstOrDefault();
		List<GameObject> named = live.Where(g => g.name == what).ToList();
		if (named.Count > 1) Console.WriteLine(what + " is not unique: give its path or Name#n");
		return named.Count == 1 ? named[0] : null;
	}

	public static void Send(string what, string message, object value)
	{
		GameObject go = Find(what);
		if (go == null && message == "OnClick" && EtceteraAndroid.AnswerAlert(what)) { EngineHost.RunFrame(); return; }
		if (go == null) { Console.WriteLine("no active object " + what); return; }
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) { Console.WriteLine(what + " is disabled"); return; }
		go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		EngineHost.RunFrame();
	}

	static void Show()
	{
		foreach (GameObject root in EngineHost.AllObjects().Where(g => g.transform.parent == null && g.activeInHierarchy).ToList())
			Show(root.transform, 0);
		if (EtceteraAndroid.PendingAlert != null)
			Console.WriteLine("alert: " + string.Join(" | ", EtceteraAndroid.PendingAlert.Take(2)) + " [" + EtceteraAndroid.PendingAlert[2] + "] [" + EtceteraAndroid.PendingAlert[3] + "]");
	}

	static void Show(Transform t, int depth)
	{
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy) return;
		var parts = new List<string>();
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		UIButton button = go.GetComponent<UIButton>();
		if (label != null && label.enabled) parts.Add("label \"" + label.text + "\"");
		if (sprite != null && sprite.enabled) parts.Add("sprite " + sprite.spriteName);
		if (button != null) parts.Add(button.isEnabled ? "button" : "button (disabled)");
		if (parts.Count > 0) { Console.WriteLine(new string(' ', depth * 2) + go.name + ": " + string.Join(", ", parts)); depth++; }
		foreach (Transform child in t) Show(child, depth);
	}
}
