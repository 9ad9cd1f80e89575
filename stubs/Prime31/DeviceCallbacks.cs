// Stand-in helper, no vendor counterpart: delivers the billing plug-ins' answers (GoogleIAB, Hami) on the next frame,
// as a device's native callbacks reach Unity. A runner object is made on demand (Reset destroys it).
using System;
using System.Collections.Generic;
using UnityEngine;

internal class DeviceCallbacks : MonoBehaviour
{
	static DeviceCallbacks s_runner;
	static readonly List<KeyValuePair<int, Action>> s_queue = new List<KeyValuePair<int, Action>>();

	static DeviceCallbacks() { EngineHost.OnReset += () => s_queue.Clear(); }

	public static void Post(Action callback)
	{
		if (s_runner == null)
		{
			GameObject go = new GameObject("DeviceCallbacks");
			DontDestroyOnLoad(go);
			s_runner = go.AddComponent<DeviceCallbacks>();
		}
		s_queue.Add(new KeyValuePair<int, Action>(Time.frameCount, callback));
	}

	void Update()
	{
		// only what was posted before this frame; answers posted now wait for the next one
		List<KeyValuePair<int, Action>> due = s_queue.FindAll(c => c.Key < Time.frameCount);
		s_queue.RemoveAll(c => c.Key < Time.frameCount);
		foreach (KeyValuePair<int, Action> c in due)
			c.Value();
	}
}
