// Stand-in for UnityEngine's built-in components and assets that are data here (Unity 4 API): Camera,
// Renderer, Material, Shader, Animation/AnimationState/AnimationClip, AudioSource/AudioClip, colliders,
// MeshFilter, Rigidbody, Physics/RaycastHit, and the plain AndroidJavaClass/AndroidJavaObject.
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
			get { if (sharedMaterial == null) sharedMaterial = new Material((Shader)null) { name = "Default-Material" }; return sharedMaterial; }
			set => sharedMaterial = value;
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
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

	// Colliders and Rigidbody keep their values; the plain physics (trigger enter/exit, resting on solids)
	// belongs in Physics.Step, which the frame loop calls after FixedUpdate.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}
	public class MeshCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag, mass = 1f;
		public bool isKinematic, freezeRotation, useGravity = true;
		// forces and torques gathered for the next physics step
		internal Vector3 m_Force, m_Torque;

		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(Vector3 force, ForceMode mode) => m_Force += Physics.ToAcceleration(force, mode, mass);
		public void AddRelativeForce(float x, float y, float z, ForceMode mode) => AddForce(transform.TransformDirection(new Vector3(x, y, z)), mode);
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

		// Not written yet: no collider is hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			return false;
		}

		// One physics step after FixedUpdate: rigidbodies, trigger enter/exit. Not written yet.
		internal static void Step(float dt) { }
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
