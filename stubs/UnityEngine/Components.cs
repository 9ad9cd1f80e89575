// Stand-in for UnityEngine's built-in components and assets that are data here (Unity 4 API): Camera,
// Renderer, Material, Shader, Animation/AnimationState/AnimationClip, AudioSource/AudioClip, TextAsset, colliders,
// MeshFilter, Rigidbody, Physics/RaycastHit (a plain physics of axis-aligned boxes), and the plain AndroidJavaClass/AndroidJavaObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float fov { get => fieldOfView; set => fieldOfView = value; }
		/// <summary>
		/// This is set once when the camera is made, while Unity's aspect is a property that
		/// follows the screen or target size.
		/// </summary>
		public float aspect = (float)Screen.width / Screen.height;
		public float depth;
		public RenderTexture targetTexture;

		// The first enabled camera tagged MainCamera.
		public static Camera main => Engine.s_World.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		public static Camera mainCamera => main;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Material material
		{
			// This gives the shared material itself, making a default one if there is none;
			// Unity's material hands out a copy owned by this renderer, so a change here reaches
			// every user of the shared material.
			get { if (sharedMaterial == null) sharedMaterial = new Material((Shader)null) { name = "Default-Material" }; return sharedMaterial; }
			set => sharedMaterial = value;
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			// A name never loaded still gives a new Shader here; Unity's Shader.Find gives null
			// for an unknown shader.
			if (!s_Shaders.TryGetValue(name, out Shader s) || !s) s_Shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		public Shader shader;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; name = source.name; m_Textures = new Dictionary<string, Texture>(source.m_Textures); m_Floats = new Dictionary<string, float>(source.m_Floats); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Texture GetTexture(string propertyName) => m_Textures.TryGetValue(propertyName, out Texture t) ? t : null;
		public void SetTexture(string propertyName, Texture texture) => m_Textures[propertyName] = texture;
		public float GetFloat(string propertyName) => m_Floats.TryGetValue(propertyName, out float f) ? f : 0f;
		public void SetFloat(string propertyName, float value) => m_Floats[propertyName] = value;
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
	}

	// Records which clip plays; nothing moves.
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		readonly List<AnimationState> m_States = new List<AnimationState>();
		string m_Playing;

		/// <summary>
		/// An unknown name adds a placeholder state here; Unity's indexer gives null.
		/// </summary>
		public AnimationState this[string name] => State(name, true);
		AnimationState State(string name, bool create)
		{
			if (clip != null && !m_States.Any(s => s.name == clip.name)) m_States.Insert(0, new AnimationState { name = clip.name, clip = clip });
			AnimationState st = m_States.FirstOrDefault(s => s.name == name);
			if (st == null && create && name != null) m_States.Add(st = new AnimationState { name = name, clip = new AnimationClip { name = name } });
			return st;
		}
		public IEnumerator GetEnumerator() { State(null, false); return m_States.ToList().GetEnumerator(); }

		public bool isPlaying => m_Playing != null;
		public bool IsPlaying(string name) => m_Playing == name;
		public bool Play() => clip != null && Play(clip.name);
		/// <summary>
		/// This always returns true, even for a name with no clip; Unity returns false when no such
		/// animation exists.
		/// </summary>
		public bool Play(string animation) { State(animation, true); m_Playing = animation; m_Queued = null; return true; }
		// A placeholder clip ends only when stopped by name: the queued clip plays then.
		public AnimationState PlayQueued(string animation) { if (m_Playing == null) Play(animation); else m_Queued = animation; return State(animation, true); }
		public void Stop() { m_Playing = null; m_Queued = null; }
		public void Stop(string name) { if (m_Playing == name) { m_Playing = null; Next(); } }
		void Next() { if (m_Queued != null) Play(m_Queued); }
		string m_Queued;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	// Records what plays; no sound.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute, loop, playOnAwake = true;
		bool m_Playing;
		public bool isPlaying => m_Playing && enabled && gameObject.activeInHierarchy;
		public void Play() { m_Playing = clip != null; }
		public void Stop() { m_Playing = false; }
	}

	public class MeshFilter : Component { }

	// Colliders are axis-aligned boxes around their shape (rotation and scale included); Physics.Step, which the
	// frame loop calls after FixedUpdate, moves the rigidbodies, rests them on solid colliders and sends the triggers.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		// The world box; false when the shape has no extent here (a MeshCollider).
		internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
		internal bool Live => enabled && !e_Destroyed && gameObject.activeInHierarchy && gameObject.e_InWorld;
		// The rigidbody on this object or the nearest above it.
		internal Rigidbody Body { get { for (Transform t = transform; t != null; t = t.parent) if (t.rigidbody) return t.rigidbody; return null; } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override bool Box(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue); max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
			return true;
		}
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override bool Box(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			min = c - Vector3.one * r; max = c + Vector3.one * r;
			return true;
		}
	}
	public class MeshCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag, mass = 1f;
		public bool freezeRotation, useGravity = true;
		bool m_IsKinematic;
		// made kinematic, the body stops: its velocity and gathered forces go (PhysX clears them)
		public bool isKinematic { get => m_IsKinematic; set { m_IsKinematic = value; if (value) { velocity = Vector3.zero; m_Force = m_Torque = Vector3.zero; } } }
		// forces and torques gathered for the next physics step
		internal Vector3 m_Force, m_Torque;

		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(Vector3 force, ForceMode mode) => m_Force += Physics.ToAcceleration(force, mode, mass);
		public void AddRelativeForce(float x, float y, float z, ForceMode mode) => AddForce(transform.TransformDirection(new Vector3(x, y, z)), mode);
		/// <summary>
		/// Torque is gathered, but Physics.Step clears it without turning the body, so neither
		/// torque nor freezeRotation has any effect, unlike Unity.
		/// </summary>
		public void AddTorque(float x, float y, float z) => m_Torque += new Vector3(x, y, z);
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		static readonly Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);
		// trigger pairs touching after the last step
		static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

		// Per second change of velocity a force gives over one step (Impulse/VelocityChange are spread over the step).
		internal static Vector3 ToAcceleration(Vector3 f, ForceMode mode, float mass)
		{
			float dt = Time.deltaTime > 0f ? Time.deltaTime : EngineHost.FrameTime;
			switch (mode)
			{
				case ForceMode.Acceleration: return f;
				case ForceMode.Impulse: return f / (mass * dt);
				case ForceMode.VelocityChange: return f / dt;
				default: return f / mass;
			}
		}

		static List<Collider> Colliders() => Engine.s_World.SelectMany(g => g.e_Components.OfType<Collider>()).Where(c => c.Live).ToList();

		// The nearest collider of the layers in layerMask along the ray (a ray starting inside a box does not hit it).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			float best = distance;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Box(out Vector3 min, out Vector3 max)) continue;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = -1;
				for (int i = 0; i < 3; i++)
				{
					float o = Get(origin, i), v = Get(d, i), lo = Get(min, i), hi = Get(max, i);
					if (Math.Abs(v) < 1e-8f) { if (o < lo || o > hi) { far = -1f; break; } continue; }
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > near) { near = t1; axis = i; }
					far = Math.Min(far, t2);
				}
				if (axis < 0 || near < 0f || near > far || near > best) continue;
				best = near;
				Vector3 n = Vector3.zero;
				Set(ref n, axis, Get(d, axis) > 0f ? -1f : 1f);
				hitInfo = new RaycastHit { point = origin + d * near, normal = n, distance = near, collider = c };
			}
			return hitInfo.collider != null;
		}

		static float Get(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
		static void Set(ref Vector3 v, int i, float f) { if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f; }
		static bool Overlap(Collider a, Collider b, out Vector3 amin, out Vector3 amax, out Vector3 bmin, out Vector3 bmax)
		{
			bmin = bmax = Vector3.zero;
			return a.Box(out amin, out amax) & b.Box(out bmin, out bmax)
				&& amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		// One physics step after FixedUpdate: rigidbodies fall, take their forces and drag, move and rest on solid
		// colliders (pushed out the shortest way); then trigger enter/exit between colliders one of which has a rigidbody.
		internal static void Step(float dt)
		{
			List<Collider> cols = Colliders();
			foreach (Rigidbody rb in Engine.s_World.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
			{
				Vector3 f = rb.m_Force;
				rb.m_Force = rb.m_Torque = Vector3.zero;
				if (rb.isKinematic || dt <= 0f) continue;
				rb.velocity = (rb.velocity + (f + (rb.useGravity ? s_Gravity : Vector3.zero)) * dt) * Mathf.Clamp01(1f - rb.drag * dt);
				rb.transform.position += rb.velocity * dt;
				foreach (Collider own in cols.Where(c => !c.isTrigger && c.Body == rb))
					foreach (Collider other in cols.Where(c => !c.isTrigger && c.Body != rb))
					{
						if (!Overlap(own, other, out Vector3 amin, out Vector3 amax, out Vector3 bmin, out Vector3 bmax)) continue;
						Vector3 push = Vector3.zero;
						float least = float.MaxValue;
						for (int i = 0; i < 3; i++)
						{
							float up = Get(bmax, i) - Get(amin, i), down = Get(bmin, i) - Get(amax, i);
							float p = up < -down ? up : down;
							if (Math.Abs(p) < least) { least = Math.Abs(p); push = Vector3.zero; Set(ref push, i, p); }
						}
						rb.transform.position += push;
						Vector3 n = push.normalized;
						float into = Vector3.Dot(rb.velocity, n);
						if (into < 0f) rb.velocity -= n * into;
					}
			}

			var touching = new HashSet<(Collider, Collider)>();
			var boxes = cols.Select(c => (c, ok: c.Box(out Vector3 min, out Vector3 max), min, max, body: c.Body)).Where(x => x.ok).ToList();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var a = boxes[i]; var b = boxes[j];
					if ((a.c.isTrigger || b.c.isTrigger) && (a.body != null || b.body != null) && a.body != b.body
						&& a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z)
						touching.Add((a.c, b.c));
				}
			// Only enter and exit are sent; Unity also sends OnTriggerStay each step and
			// OnCollision messages for solid contacts, which this stub never does.
			foreach (var pair in touching.Where(p => !s_Touching.Contains(p) && !s_Touching.Contains((p.Item2, p.Item1))).ToList())
				Send("OnTriggerEnter", pair);
			foreach (var pair in s_Touching.Where(p => !touching.Contains(p) && p.Item1.Live && p.Item2.Live).ToList())
				Send("OnTriggerExit", pair);
			s_Touching = touching;
		}

		// To each collider's object (and its rigidbody's object), the other collider; stops when one side is gone.
		static void Send(string message, (Collider, Collider) pair)
		{
			foreach (var (self, other) in new[] { (pair.Item1, pair.Item2), (pair.Item2, pair.Item1) })
			{
				if (!self.Live || !other.Live) return;
				self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
				Rigidbody rb = self.Body;
				if (rb != null && rb.gameObject != self.gameObject) rb.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		// A Java object field (UnityPlayer.currentActivity) is a plain object whose calls report nothing back.
		public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T);
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
