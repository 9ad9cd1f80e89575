// Stand-in for Holoville HOTween 1.x's HOTween class: To(target, duration, TweenParms), Kill(target), IsLinkedTo(target).
// Tweens run from a hidden runner object's Update, made on demand (EngineHost.Reset destroys it; OnReset clears the list).
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public static class HOTween
	{
		static readonly List<Tweener> s_Tweens = new List<Tweener>();
		static HOTweenRunner s_Runner;
		static bool s_Hooked;

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			if (!s_Hooked) { s_Hooked = true; EngineHost.OnReset += () => { s_Tweens.Clear(); s_Runner = null; }; }	// a runner made while Reset destroyed the world is out of it
			if (s_Runner == null)
			{
				GameObject go = new GameObject("HOTween");
				s_Runner = go.AddComponent<HOTweenRunner>();
				Object.DontDestroyOnLoad(go);
			}
			Tweener t = new Tweener(target, duration, parms);
			s_Tweens.Add(t);
			return t;
		}

		// Kills every tween of the target without calling its callbacks; returns how many.
		public static int Kill(object target)
		{
			int n = 0;
			foreach (Tweener t in s_Tweens) if (!t.killed && ReferenceEquals(t.target, target)) { t.killed = true; n++; }
			s_Tweens.RemoveAll(t => t.killed);
			return n;
		}

		public static bool IsLinkedTo(object target) => s_Tweens.Exists(t => !t.killed && ReferenceEquals(t.target, target));

		internal static void Step()
		{
			foreach (Tweener t in s_Tweens.ToArray())
			{
				if (t.killed) continue;
				if (t.target is Object o && o == null) { t.killed = true; continue; }
				float dt = t.parms.updateType == UpdateType.TimeScaleIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
				if (!t.Update(dt)) continue;
				if (t.parms.autoKill) t.killed = true;
				t.Complete();
			}
			s_Tweens.RemoveAll(t => t.killed);
		}
	}

	// The per-frame runner on the hidden "HOTween" object.
	internal class HOTweenRunner : MonoBehaviour
	{
		void Update() { HOTween.Step(); }
	}
}
