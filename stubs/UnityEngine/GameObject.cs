// Stand-in for UnityEngine's GameObject, Component and Behaviour (Unity 4 API, with the obsolete Unity 3
// members the scripts still call): components, activation, tags, lookups and SendMessage by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> e_Components = new List<Component>();
		internal bool e_ActiveSelf = true, e_InWorld, e_DontDestroy;
		readonly Transform e_Transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		// world == false: a prefab (or a copy being built): no lifecycle until Engine.Place.
		internal GameObject(string name, bool world)
		{
			this.name = name;
			e_Transform = (Transform)AddComponentRaw(typeof(Transform));
			if (world) Engine.Place(this);
		}

		public Transform transform => e_Transform;
		public GameObject gameObject => this;

		public bool activeSelf => e_ActiveSelf;
		public bool activeInHierarchy => !e_Destroyed && e_ActiveSelf && (e_Transform.e_Parent == null || e_Transform.e_Parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			if (e_ActiveSelf == value) return;
			e_ActiveSelf = value;
			Engine.Refresh(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in transform.GetComponentsInChildren<Transform>(true)) t.gameObject.e_ActiveSelf = state;
			Engine.Refresh(this);
		}

		internal Component AddComponentRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.e_GameObject = this;
			e_Components.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = AddComponentRaw(type);
			Engine.Refresh(this);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => e_Components.FirstOrDefault(c => Alive(c) && type.IsInstanceOfType(c));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string type) => e_Components.FirstOrDefault(c => Alive(c) && c.GetType().Name == type);
		public Component[] GetComponents(Type type) => e_Components.Where(c => Alive(c) && type.IsInstanceOfType(c)).ToArray();
		public T[] GetComponents<T>() => e_Components.Where(c => Alive(c) && c is T).Cast<T>().ToArray();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.e_Components) if (Alive(c) && c is T t) list.Add(t);
			foreach (Transform child in go.transform) Collect(child.gameObject, includeInactive, list);
		}

		public Camera camera => GetComponent<Camera>();
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();

		static IEnumerable<GameObject> Live => Engine.s_World.Where(g => g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Live.FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Live.Where(g => g.tag == tag).ToArray();
		// A name, or a path of names from a root ("A/B").
		public static GameObject Find(string name)
		{
			if (!name.Contains('/')) return Live.FirstOrDefault(g => g.name == name);
			string[] parts = name.Trim('/').Split('/', 2);
			foreach (GameObject root in Live.Where(g => g.transform.parent == null && g.name == parts[0]))
			{
				Transform t = root.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			// inactive objects get no messages; disabled behaviours do
			foreach (Component c in activeInHierarchy ? e_Components.ToArray() : new Component[0])
			{
				if (!(c is MonoBehaviour mb) || !Alive(c)) continue;
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value);
				if (m == null)
				{
					if (Engine.HasMethod(c.GetType(), methodName)) Debug.LogError("Failed to call function " + methodName + " of class " + c.GetType().Name + ": no overload takes " + value?.GetType().Name);
					continue;
				}
				received = true;
				if (m.GetParameters().Length == 1 && value == null && m.GetParameters()[0].ParameterType.IsValueType)
				{
					Debug.LogError("Failed to call function " + methodName + " of class " + c.GetType().Name + ": calling it with no parameters but the function requires 1.");
					continue;
				}
				object r = Engine.Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (r is System.Collections.IEnumerator e) mb.StartCoroutine(e);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject e_GameObject;

		public GameObject gameObject => e_GameObject;
		public Transform transform => e_GameObject?.transform;
		public override string name { get => e_GameObject?.name; set => e_GameObject.name = value; }
		public string tag { get => e_GameObject.tag; set => e_GameObject.tag = value; }

		public Camera camera => e_GameObject.camera;
		public Renderer renderer => e_GameObject.renderer;
		public Rigidbody rigidbody => e_GameObject.rigidbody;
		public Collider collider => e_GameObject.collider;
		public Animation animation => e_GameObject.animation;
		public AudioSource audio => e_GameObject.audio;

		public Component GetComponent(Type type) => e_GameObject.GetComponent(type);
		public T GetComponent<T>() => e_GameObject.GetComponent<T>();
		public Component GetComponent(string type) => e_GameObject.GetComponent(type);
		public T[] GetComponents<T>() => e_GameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => e_GameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => e_GameObject.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => e_GameObject.GetComponentsInChildren<T>(includeInactive);

		public void SendMessage(string methodName) => e_GameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => e_GameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => e_GameObject.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => e_GameObject.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		internal bool e_Enabled = true;
		public bool enabled
		{
			get => e_Enabled;
			set { if (e_Enabled == value) return; e_Enabled = value; if (e_GameObject != null) Engine.Refresh(e_GameObject); }
		}
	}
}
