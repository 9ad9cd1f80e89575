// Stand-in for Prime31's Flurry Android analytics plug-in (FlurryAndroid, FlurryAndroidManager): records and prints
// each call. FlurryAndroid.Log holds the calls made since the last EngineHost.Reset.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAndroidManager
{
	public static Action<string> onApplicationExitEvent, onRenderFailedEvent;
}

public static class FlurryAndroid
{
	public static readonly List<string> Log = new List<string>();

	static FlurryAndroid() { EngineHost.OnReset += () => Log.Clear(); }

	static void Record(string call)
	{
		Log.Add(call);
		Console.WriteLine("Flurry: " + call);
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		Record("logEvent " + eventName + (isTimed ? " timed" : ""));
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		Record("logEvent " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}" + (isTimed ? " timed" : ""));
	}

	public static void endTimedEvent(string eventName) { Record("endTimedEvent " + eventName); }

	public static void setUserID(string userId) { Record("setUserID " + userId); }

	/// <summary>
	/// Records only the key and ignores both flags, and no Flurry session is started, unlike the
	/// plug-in.
	/// </summary>
	public static void onStartSession(string apiKey, bool first, bool second) { Record("onStartSession " + apiKey); }

	public static void onEndSession() { Record("onEndSession"); }
}
