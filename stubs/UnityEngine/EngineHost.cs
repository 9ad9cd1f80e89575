// Stand-in for the Unity player itself: the host's settings and frame loop (EngineHost), and the lifecycle
// (Awake, OnEnable, Start, FixedUpdate, Update, coroutines, LateUpdate, OnDisable, OnDestroy) by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static string DataFolder;            // holds Scenes/ and Resources/
		public static string PlayerPrefsPath;       // null: PlayerPrefs kept in memory only
		public static string PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SlidingAngel");
		public static string DataPath;              // what Application.dataPath answers (null: PersistentDataPath)
		public static string GalleryPath;
		public static SystemLanguage Language = SystemLanguage.English;
		public static float FrameTime = 1f / 30f;
		public static bool QuitRequested;
		public static Vector3 Acceleration;
		public static event Action OnReset;
		// "Type.m_Field" -> a JSON value given to that field of every such component that scene or prefab data builds
		public static readonly Dictionary<string, string> FieldSettings = new Dictionary<string, string>();

		public static void RunFrame() => RunFrame(FrameTime);
		public static void RunFrame(float dt) => Engine.Frame(dt);
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) RunFrame(FrameTime);
		}

		// Input.GetKeyDown(key) is true during the next frame only.
		public static void PressKey(KeyCode key) => Input.s_Pressed.Add(key);

		public static IEnumerable<GameObject> AllObjects() => Engine.s_World.Where(g => !g.e_Destroyed).ToList();

		public static void Reset()
		{
			foreach (GameObject g in Engine.s_World.ToArray()) if (g.transform.parent == null) Engine.DestroyNow(g);
			Engine.s_World.Clear(); Engine.s_Behaviours.Clear(); Engine.s_Coroutines.Clear();
			Engine.s_PendingStart.Clear(); Engine.s_Doomed.Clear();
			Time.Reset();
			Input.s_Pressed.Clear(); Input.s_Down.Clear(); Acceleration = Vector3.zero;
			Application.s_PendingLevel = -1; Application.loadedLevel = -1;
			PlayerPrefs.Reset();
			Resources.Reset();
			QuitRequested = false;
			OnReset?.Invoke();
		}
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> s_World = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<Object, float>> s_Doomed = new List<KeyValuePair<Object, float>>();
		internal static bool s_InFrame;

		internal static void Frame(float dt)
		{
			s_InFrame = true;
			try
			{
				Time.Advance(dt);
				Input.s_Down.Clear(); Input.s_Down.UnionWith(Input.s_Pressed); Input.s_Pressed.Clear();

				RunStarts();
				Broadcast("FixedUpdate");
				Physics.Step(Time.deltaTime);
				Broadcast("Update");
				foreach (Coroutine co in s_Coroutines.ToArray())
					if (!co.e_Done && co.e_Frame != Time.frameCount && Running(co) && co.Ready) co.Step();
				s_Coroutines.RemoveAll(co => co.e_Done || !Running(co));
				Broadcast("LateUpdate");

				foreach (var d in s_Doomed.ToArray())
					if (d.Value <= Time.time) { s_Doomed.Remove(d); if (Object.Alive(d.Key)) DestroyNow(d.Key); }
				LoadPendingLevel();
				PlayerPrefs.Flush();
			}
			finally { s_InFrame = false; Input.s_Down.Clear(); }
		}

		// Coroutines live while their behaviour's object is active (disabling the behaviour does not stop them).
		static bool Running(Coroutine co) => Object.Alive(co.e_Owner) && co.e_Owner.gameObject.activeInHierarchy;

		static void RunStarts()
		{
			while (s_PendingStart.Count > 0)
			{
				MonoBehaviour[] list = s_PendingStart.ToArray();
				s_PendingStart.Clear();
				foreach (MonoBehaviour mb in list)
					if (mb.e_Running && !mb.e_Started) { mb.e_Started = true; Call(mb, "Start"); }
			}
		}

		static void Broadcast(string method)
		{
			s_Behaviours.RemoveAll(mb => mb.e_Destroyed);
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.e_Running && mb.e_Started && !mb.e_Destroyed) Call(mb, method);
		}

		internal static void LoadPendingLevel()
		{
			int level = Application.s_PendingLevel;
			if (level < 0) return;
			Application.s_PendingLevel = -1;
			foreach (GameObject g in s_World.ToArray())
				if (g.transform.parent == null && !g.e_DontDestroy && !g.e_Destroyed) DestroyNow(g);
			Application.loadedLevel = level;
			Resources.LoadScene(level);
		}

		// Puts a built (dormant) tree into the world and runs Awake/OnEnable where it is active.
		internal static void Place(GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
			{
				if (t.gameObject.e_InWorld) continue;
				t.gameObject.e_InWorld = true;
				s_World.Add(t.gameObject);
			}
			Refresh(root);
		}

		// Brings every behaviour under go in line with its object's activation and its enabled flag.
		internal static void Refresh(GameObject go)
		{
			if (!go.e_InWorld || go.e_Destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.e_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.e_Destroyed) continue;
				if (active && !mb.e_Awoken && go.activeInHierarchy)
				{
					mb.e_Awoken = true;
					s_Behaviours.Add(mb);
					Call(mb, "Awake");
				}
				bool run = mb.e_Awoken && mb.e_Enabled && go.activeInHierarchy && !mb.e_Destroyed;
				if (run == mb.e_Running) continue;
				mb.e_Running = run;
				if (run) { if (!mb.e_Started) s_PendingStart.Add(mb); Call(mb, "OnEnable"); }
				else Call(mb, "OnDisable");
			}
			foreach (Transform child in go.transform) Refresh(child.gameObject);
		}

		internal static void DestroyLater(Object obj, float t)
		{
			if (!s_Doomed.Any(d => ReferenceEquals(d.Key, obj))) s_Doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.e_Destroyed) return;
			if (obj is GameObject go)
			{
				Transform[] tree = go.GetComponentsInChildren<Transform>(true);
				foreach (Transform t in tree)
					foreach (Component c in t.gameObject.e_Components.ToArray())
						if (c is MonoBehaviour mb && mb.e_Running) { mb.e_Running = false; Call(mb, "OnDisable"); }
				foreach (Transform t in tree)
					foreach (Component c in t.gameObject.e_Components.ToArray())
						if (c is MonoBehaviour mb && mb.e_Awoken && !mb.e_Destroyed) Call(mb, "OnDestroy");
				go.transform.e_Parent?.e_Children.Remove(go.transform);
				go.transform.e_Parent = null;
				foreach (Transform t in tree)
				{
					t.gameObject.e_Destroyed = true;
					foreach (Component c in t.gameObject.e_Components) c.e_Destroyed = true;
					s_World.Remove(t.gameObject);
				}
			}
			else if (obj is Transform tr) Debug.LogError("Destroying the Transform of '" + tr.name + "' is not allowed; destroy the GameObject instead.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.e_Running) { mb.e_Running = false; Call(mb, "OnDisable"); }
					if (mb.e_Awoken) Call(mb, "OnDestroy");
				}
				c.e_Destroyed = true;
				c.gameObject.e_Components.Remove(c);
			}
			else obj.e_Destroyed = true;
		}

		// --- reflection: script messages found once per type, private ones and those of base classes included
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			if (!s_Methods.TryGetValue((type, name), out MethodInfo[] ms))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
							&& !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition() || SameSignature(o, m)))
							list.Add(m);
				s_Methods[(type, name)] = ms = list.ToArray();
			}
			return ms;
		}
		static bool SameSignature(MethodInfo a, MethodInfo b) =>
			a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));

		// The receiver for a message: one taking the value if there is a value it accepts, else one without parameters.
		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			MethodInfo[] ms = Methods(type, name);
			MethodInfo one = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
			MethodInfo none = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
			return value != null ? one ?? none : none ?? one;
		}

		internal static bool HasMethod(Type type, string name) => Methods(type, name).Length > 0;

		internal static object Invoke(Component target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m != null && Invoke(mb, m, null) is System.Collections.IEnumerator e) mb.StartCoroutine(e);
		}
	}
}
