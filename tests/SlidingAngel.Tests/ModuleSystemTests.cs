/*
 * Checks how the module switcher moves between modules, one frame at a time. A system object is
 * built inactive with two recording modules and a first index, and then it is activated. Each
 * RecordingModule appends its name and hook to a shared static log. The test can then assert the
 * exact order in which the outgoing module runs and closes and the incoming one opens.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ModuleSystemTests : GameTest
{
	public class RecordingModule : CSModuleBaseScript
	{
		/// <summary>
		/// The log is static, so it outlives each test and must be cleared before it is read.
		/// </summary>
		public static List<string> s_Log = new List<string>();
		public override void DoFirstRun() { s_Log.Add(name + " first"); }
		public override void DoLastRun() { s_Log.Add(name + " last"); }
		public override void DoRun() { s_Log.Add(name + " run"); }
	}

	static GameObject Module(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<RecordingModule>();
		go.SetActive(false);
		return go;
	}

	[Fact]
	public void TheFirstModuleOpensAndReadyChangeSwitchesOnTheNextFrame()
	{
		RecordingModule.s_Log.Clear();
		GameObject system = new GameObject("ModuleSystem");
		// The object stays inactive while the array and index are set. Unity defers the new
		// component's Awake until activation, so that code sees the filled fields.
		system.SetActive(false);
		CSModuleSystemScript script = system.AddComponent<CSModuleSystemScript>();
		script.m_ModuleArray = new[] { Module("Menu"), Module("Game") };
		script.m_FirstModuleIndex = 1;
		system.SetActive(true);
		EngineHost.RunFrame();

		Assert.Equal(1, CSModuleSystemInterface.Instance.CurrentModuleIndex());
		Assert.True(CSModuleSystemInterface.Instance.CurrentModule().activeSelf);
		RecordingModule.s_Log.Clear();

		CSModuleSystemInterface.Instance.ReadyChange(0);
		Assert.Equal(1, CSModuleSystemInterface.Instance.CurrentModuleIndex());
		EngineHost.RunFrame();

		Assert.Equal(0, CSModuleSystemInterface.Instance.CurrentModuleIndex());
		// The "(Clone)" names show that the system instantiates copies of the array's objects. The
		// copies are parented under the system, as the next assertion checks.
		Assert.Equal(new[] { "Game(Clone) run", "Game(Clone) last", "Menu(Clone) first" }, RecordingModule.s_Log);
		Assert.Equal(system.transform, CSModuleSystemInterface.Instance.CurrentModule().transform.parent);
	}
}
