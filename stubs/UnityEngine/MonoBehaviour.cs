// Stand-in for UnityEngine's MonoBehaviour and coroutines (Unity 4 API): StartCoroutine, WaitForSeconds,
// Coroutine, CustomYieldInstruction. The frame loop (Engine) steps the coroutines after Update.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// lifecycle state kept by Engine
		internal bool e_Awoken, e_Running, e_Started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(this, routine);
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				co.e_Done = true;
				return co;
			}
			co.Step();
			if (!co.e_Done) Engine.s_Coroutines.Add(co);
			return co;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float e_Seconds;
		public WaitForSeconds(float seconds) { e_Seconds = seconds; }
	}

	// A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour e_Owner;
		readonly Stack<IEnumerator> e_Stack = new Stack<IEnumerator>();
		internal bool e_Done;
		internal int e_Frame;
		float e_ResumeAt = float.MinValue;
		Coroutine e_WaitFor;
		readonly List<Coroutine> e_Waiters = new List<Coroutine>();

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { e_Owner = owner; e_Stack.Push(routine); e_Frame = Time.frameCount; }

		internal bool Ready => Time.time >= e_ResumeAt && (e_WaitFor == null || e_WaitFor.e_Done);

		internal void Step()
		{
			e_ResumeAt = float.MinValue; e_WaitFor = null;
			while (e_Stack.Count > 0)
			{
				IEnumerator top = e_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e) { Debug.LogError(e.ToString()); break; }
				if (!more) { e_Stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { e_Stack.Push(nested); continue; }
				if (y is WaitForSeconds w) e_ResumeAt = Time.time + w.e_Seconds;
				else if (y is Coroutine c) { if (c.e_Done) continue; e_WaitFor = c; c.e_Waiters.Add(this); }
				return;
			}
			e_Done = true;
			// what waited for this one goes on in the same frame
			foreach (Coroutine w in e_Waiters) if (!w.e_Done && w.e_WaitFor == this && w.e_Owner.gameObject.activeInHierarchy) w.Step();
		}
	}

	// Yield one to wait while keepWaiting is true.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
}
