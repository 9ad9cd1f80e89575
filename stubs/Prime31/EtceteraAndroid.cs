// Stand-in for Prime31's Etcetera Android plug-in (native alerts, web view, mail): records and prints each call.
// An alert stays pending (EtceteraAndroid.PendingAlert) until the host or a test answers it with AnswerAlert.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroidManager
{
	public static Action<string> alertButtonClickedEvent;
}

public static class EtceteraAndroid
{
	public static readonly List<string> Log = new List<string>();
	public static string[] PendingAlert;	// title, message, positive button, negative button; null when none shows

	static EtceteraAndroid() { EngineHost.OnReset += () => { Log.Clear(); PendingAlert = null; }; }

	static void Record(string call)
	{
		Log.Add(call);
		Console.WriteLine("Etcetera: " + call);
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		PendingAlert = new string[] { title, message, positiveButton, negativeButton };
		Record("showAlert " + title + " | " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}

	// For the host and tests: taps a button of the pending alert; false when no alert shows that button.
	public static bool AnswerAlert(string buttonText)
	{
		if (PendingAlert == null || (buttonText != PendingAlert[2] && buttonText != PendingAlert[3]))
			return false;
		PendingAlert = null;
		Record("alert answered [" + buttonText + "]");
		EtceteraAndroidManager.alertButtonClickedEvent?.Invoke(buttonText);
		return true;
	}

	public static void showWebView(string url) { Record("showWebView " + url); }

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Record("showEmailComposer " + toAddress + " | " + subject + " | " + text);
	}
}
